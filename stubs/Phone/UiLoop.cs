// Stand-in for the phone's UI thread: one loop that runs posted work, async continuations and timers.
using System.Collections.Concurrent;

namespace Phone
{
    public sealed class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly List<(DateTime due, TimeSpan every, Func<bool> tick)> timers = new List<(DateTime, TimeSpan, Func<bool>)>();
        public int ThreadId { get; private set; } = -1;
        /// <summary>Errors thrown by work on the loop (the phone prints them; a real app would crash).</summary>
        public readonly List<Exception> Errors = new List<Exception>();

        public bool IsLoopThread => Environment.CurrentManagedThreadId == ThreadId;

        public void Attach()
        {
            ThreadId = Environment.CurrentManagedThreadId;
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsLoopThread) { d(state); return; }
            using var done = new ManualResetEventSlim();
            queue.Add(() => { try { d(state); } finally { done.Set(); } });
            done.Wait();
        }

        public void BeginInvoke(Action a) => queue.Add(a);

        public void StartTimer(TimeSpan every, Func<bool> tick)
        {
            lock (timers) timers.Add((DateTime.UtcNow + every, every, tick));
        }

        void Run(Action a)
        {
            try { a(); }
            catch (Exception e) { Errors.Add(e); Console.WriteLine("[error] " + e.GetType().Name + ": " + e.Message); }
        }

        /// <summary>Runs due timers; true when one ran.</summary>
        bool RunTimers()
        {
            List<(DateTime, TimeSpan, Func<bool>)> due;
            lock (timers)
            {
                var now = DateTime.UtcNow;
                due = timers.Where(t => t.due <= now).ToList();
                timers.RemoveAll(t => t.due <= now);
            }
            foreach (var t in due)
            {
                bool again = false;
                Run(() => again = t.Item3());
                if (again) lock (timers) timers.Add((DateTime.UtcNow + t.Item2, t.Item2, t.Item3));
            }
            return due.Count > 0;
        }

        /// <summary>
        /// Runs work until nothing but timers has run for `quiet` (async work off the loop gets that
        /// long to post back), or until `until` holds, or `timeout` passes.
        /// </summary>
        public void Pump(TimeSpan quiet, TimeSpan timeout, Func<bool> until = null)
        {
            var end = DateTime.UtcNow + timeout;
            var lastWork = DateTime.UtcNow;
            while (DateTime.UtcNow < end)
            {
                if (until != null && until()) return;
                RunTimers();
                if (queue.TryTake(out var a, 20)) { Run(a); lastWork = DateTime.UtcNow; continue; }
                if (until == null && DateTime.UtcNow - lastWork >= quiet) return;
            }
        }
    }
}
