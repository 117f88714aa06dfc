using System;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// The side page of HomeCarouselPage, next to the home page. Back on this page raises
    /// backpress, and the carousel then swipes back to the home page.
    /// </summary>
    public class SwipePageDetail : ContentPage
    {
        public event EventHandler backpress;

        public SwipePageDetail()
        {
            Title = "Kundli Chakra 2023";
            Content = new StackLayout
            {
                Padding = 20,
                Children =
                {
                    new Label { Text = "Kundli Chakra 2023", FontSize = 22, HorizontalTextAlignment = TextAlignment.Center },
                    new Label { Text = "Swipe to the home page", HorizontalTextAlignment = TextAlignment.Center }
                }
            };
        }

        protected override bool OnBackButtonPressed()
        {
            backpress?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }
}
