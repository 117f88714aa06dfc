// Stand-in for the Android SDK's Android.Content.ActivityNotFoundException (thrown when no app can open an intent).
using System;

namespace Android.Content
{
    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }
}
