/*
 * Shows a compass page whose sensor lifecycle runs through the MyCompassVM in BindingContext:
 * appearing executes its start command, and disappearing executes its stop command and then pops
 * navigation back to the root page.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    public partial class Compass : ContentPage
    {
        public Compass()
        {
            InitializeComponent();
            // Marks this page as current in clsGen's shared state.
            clsGen.CurrentPage = "Compass";
            Title = clsLanguage.getLanguageString("Vastu Compass");
        }
        public void Start()
        {
            // Skips starting when monitoring is already active.
            if (Xamarin.Essentials.Compass.IsMonitoring)
                return;

            try
            {
                Xamarin.Essentials.Compass.Start(SensorSpeed.UI);
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Feature not supported on device
                System.Console.WriteLine(fnsEx.Message);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (DesignMode.IsDesignModeEnabled)
                return;
            ((MyCompassVM)BindingContext).StartCommand.Execute(null);
        }

        protected override async void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                if (!DesignMode.IsDesignModeEnabled)
                    ((MyCompassVM)BindingContext).StopCommand.Execute(null);
                // The empty catch swallows failures from stopping or popping, so leaving the page
                // never throws.
                await Navigation.PopToRootAsync();
            }
            catch (Exception)
            {

            }
        }
        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            // The task is not awaited, so the handler returns before navigation completes.
            Navigation.PopToRootAsync();
        }
    }
}
