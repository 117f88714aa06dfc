/*
 * Picks the app's first real page when this page appears. If torsaTro.App.blnAppExpried is true,
 * the root becomes a login page built with false; otherwise it becomes the home carousel, swapped
 * in between the indicator start and stop calls.
 */
using System;
using torsaTro.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVOZA.Pages.CustomPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgMainLoadingPage : ContentPage
    {
        public pgMainLoadingPage()
        {
            InitializeComponent();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            if (torsaTro.App.blnAppExpried)
            {
                Application.Current.MainPage = new NavigationPage(new torsaTro.Pages.loginuser(false));
            }
            else
            {

                // The indicator start is awaited before the root is replaced and is stopped only
                // afterwards, so it covers the swap to the carousel.
                await torsaTro.Gen_Classes.clsGen.startindicator();
                Application.Current.MainPage = new NavigationPage(new torsaTro.Pages.HomeCarouselPage());
                torsaTro.Gen_Classes.clsGen.stopindicator();
            }

        }
    }
}
