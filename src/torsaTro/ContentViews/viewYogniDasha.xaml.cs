using torsaTro.Pages;
using Newtonsoft.Json;
using SkiaSharp;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace torsaTro.ContentViews
{
    public partial class viewYogniDasha : ContentView
    {
        public viewYogniDasha()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the given marker and detaches it from mainGrid; x must be a child of mainGrid, or
        /// the removal does nothing.
        /// </summary>
        private void dnd(BoxView x)
        {

            // Cleared first so the marker shows nothing even if another layout still holds it.
            x.Color = Color.Transparent;
            mainGrid.Children.Remove(x);

        }


    }
}
