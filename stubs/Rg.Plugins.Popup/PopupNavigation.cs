// Stand-in for Rg.Plugins.Popup's popup stack (PopupNavigation, IPopupNavigation, events): a real stack, no animation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Rg.Plugins.Popup.Events
{
    public class PopupNavigationEventArgs : EventArgs
    {
        public PopupNavigationEventArgs(PopupPage page, bool isAnimated) { Page = page; IsAnimated = isAnimated; }
        public PopupPage Page { get; }
        public bool IsAnimated { get; }
    }
}

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        event EventHandler<PopupNavigationEventArgs> Pushed;
        event EventHandler<PopupNavigationEventArgs> Popped;
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }

    // Both call forms the app uses: PopupNavigation.Instance.X(...) and the static PopupNavigation.X(...).
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();
        public static IReadOnlyList<PopupPage> PopupStack => Instance.PopupStack;
        public static Task PushAsync(PopupPage page, bool animate = true) => Instance.PushAsync(page, animate);
        public static Task PopAllAsync(bool animate = true) => Instance.PopAllAsync(animate);
    }

    class PopupNavigationImpl : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        /// <summary>
        /// Only the after-events exist here; the plugin also raises Pushing and Popping before the
        /// stack changes.
        /// </summary>
        public event EventHandler<PopupNavigationEventArgs> Pushed;
        public event EventHandler<PopupNavigationEventArgs> Popped;

        public IReadOnlyList<PopupPage> PopupStack => stack.AsReadOnly();

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (stack.Contains(page))
                throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
            // Parented to the app (its resources), and its Navigation is that of the page shown under
            // it, so a popup's Navigation.PushAsync/PushModalAsync reach the app's pages.
            var app = Application.Current;
            page.Parent = app;
            if (app?.MainPage != null && page.Navigation is NavigationProxy proxy)
            {
                var top = app.MainPage.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;
                // over a side menu, the page shown under the popup is the menu's detail page
                proxy.Inner = (top is FlyoutPage f && f.Detail != null ? f.Detail : top).Navigation;
            }
            stack.Add(page);
            page.SendAppearing();
            Pushed?.Invoke(this, new PopupNavigationEventArgs(page, animate));
            // Completes before returning, with no animation, unlike the plugin, whose task ends
            // only when the appearing animation does.
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (stack.Count == 0)
                throw new IndexOutOfRangeException("No Page in PopupStack");
            return RemovePageAsync(stack[stack.Count - 1], animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            if (stack.Count == 0)
                throw new IndexOutOfRangeException("No Page in PopupStack");
            while (stack.Count > 0)
                await RemovePageAsync(stack[stack.Count - 1], animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (!stack.Remove(page))
                throw new InvalidOperationException("The page has not been pushed yet or has been removed already");
            page.SendDisappearing();
            page.Parent = null;
            // Also done at once; the plugin's removal waits for the disappearing animation first.
            Popped?.Invoke(this, new PopupNavigationEventArgs(page, animate));
            return Task.CompletedTask;
        }
    }
}
