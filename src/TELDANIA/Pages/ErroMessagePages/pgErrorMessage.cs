/*
 * Builds a full-screen notice from one message string: a fixed title label, the message label and
 * a row holding two buttons of which the constructor makes at most one visible. The message text
 * alone decides which button shows and, for OK, which page replaces the app's main page; Exit ends
 * the process.
 */
using System;
using Xamarin.Forms;

namespace TELDANIA.Pages.ErroMessagePages
{
    /// <summary>
    /// A page with what popErrorMsg shows: the title, the message, and OK (or Exit when the
    /// message speaks of a block). OK opens registration for a message that mentions "register",
    /// otherwise login.
    /// </summary>
    public class pgErrorMessage : ContentPage
    {
        /// <summary>
        /// Kept so the OK handler can test the same text again when clicked.
        /// </summary>
        string message;
        Label lbltitle;
        Label lblContent;
        Button btnCancel;
        Button btnExit;

        public pgErrorMessage(string Message)
        {
            message = Message;
            Title = "Kundli Chakra 2023";
            lbltitle = new Label { Text = "Kundli Chakra 2023", HorizontalTextAlignment = TextAlignment.Center, BackgroundColor = Color.WhiteSmoke, Padding = 3, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            lblContent = new Label { Text = Message, HorizontalTextAlignment = TextAlignment.Center, Padding = 2, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)) };
            btnCancel = new Button { Text = "OK", IsVisible = false, CornerRadius = 10, BackgroundColor = Color.DarkGray, TextColor = Color.White };
            btnExit = new Button { Text = "Exit", IsVisible = false, CornerRadius = 10, BackgroundColor = Color.DarkGray, TextColor = Color.White };
            btnCancel.Clicked += btnCancel_Clicked;
            btnExit.Clicked += btnExit_Clicked;
            // With a null message both buttons stay hidden, so the page offers no way to leave it.
            if (message != null)
            {
                // The test ignores case, and "block" outranks "register": "Blocked, please
                // register" shows only Exit.
                if (message.ToLower().Contains("block"))
                    btnExit.IsVisible = true;
                else
                    btnCancel.IsVisible = true;
            }
            Content = new StackLayout
            {
                Margin = 10,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.LightGray,
                Children =
                {
                    lbltitle,
                    lblContent,
                    new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End, Padding = 5, Children = { btnCancel, btnExit } }
                }
            };
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // OK is visible only for a non-null message, so this runs with text set; assigning
            // MainPage drops the whole navigation stack instead of pushing.
            if (message.ToLower().Contains("register"))
                Application.Current.MainPage = new NavigationPage(new torsaTro.Pages.registeruser());
            else
                Application.Current.MainPage = new NavigationPage(new torsaTro.Pages.loginuser(false));
        }

        private void btnExit_Clicked(object sender, EventArgs e)
        {
            // Ends the process at once with exit code 0, without going through any page
            // navigation.
            Environment.Exit(0);
        }
    }
}
