/*
 * Keeps one tapped label highlighted at a time: each tap paints the tapped label light sea green,
 * turns the earlier one white, and stores the new label for the next tap.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class dateTime : ContentView
    {
        private Label previouslbl;
        private Label nextlbl;
        public dateTime()
        {
            InitializeComponent();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Label lbl = (Label)sender;
            // previouslbl is null only before the first tap, so there is nothing to reset.
            if (previouslbl == null)
            {
                nextlbl = previouslbl = lbl;
                previouslbl.Background = Brush.LightSeaGreen;
            }
            else
            {
                nextlbl = lbl;
                nextlbl.Background = Brush.LightSeaGreen;
                previouslbl.Background = Brush.White;
                previouslbl = lbl;
            }
            // If the same label is tapped twice, the line above has just turned it white, so this
            // sets it green again.
            nextlbl.Background = Brush.LightSeaGreen;
        }
    }
}
