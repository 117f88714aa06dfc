/*
 * A loading overlay that can take an optional custom page, be shown with text, have its text
 * changed, and be hidden.
 */
using Xamarin.Forms;

namespace torsaTro.Interfaces
{
    public interface IActivityIndicator
    {
        void InitLoadingPage(ContentPage loadingIndicatorPage = null);

        void ShowLoadingPage(string Text = "Loading...");

        void HideLoadingPage();

        void UpdateText(string text);
    }
}
