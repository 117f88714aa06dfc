/*
 * Code-behind for a XAML page whose button handler pushes a new bdnew page onto the navigation
 * stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro;
namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class birth : ContentPage
    {
        public birth()
        {
            InitializeComponent();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns before navigation completes.
            Navigation.PushAsync(new bdnew());
        }
    }
}
