using torsaTro.Database;
using torsaTro.Events;
using torsaTro.Logic;
using torsaTro.Pages;
using torsaTro.Pages.pData;
using torsaTro.TableObjects;
using Newtonsoft.Json;
using Plugin.Media;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Supremes.Dom;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace torsaTro.ContentViews
{
    public partial class viewYogniDasha : ContentView
    {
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
