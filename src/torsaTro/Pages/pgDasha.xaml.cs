/*
 * Shows a DashaView for the chart data saved under the "bd" application property, or for the
 * current moment when nothing is saved. On first appearance it shows the busy indicator, then
 * queues setData onto the main thread. setData loads the data, passes it to vbasic and rebuilds
 * the scroll view's content.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using torsaTro.Models;
using torsaTro.AstroClasses;
using Newtonsoft.Json;
using torsaTro.Gen_Classes;
using torsaTro.ContentViews;
using GARVOZA.ContentViews;

namespace torsaTro.Pages;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class pgDasha : ContentPage
{

    /// <summary>
    /// Set after the first appearance, so returning to the page does not reload the data.
    /// </summary>
    public bool appear = false;
    public pgDasha()
    {
        InitializeComponent();
        // Records this page's name in the shared clsGen state.
        clsGen.CurrentPage = "pgDasha";
    }
    protected async override void OnAppearing()
    {
        if (!appear)
        {
            // Awaited so the indicator is shown for 200 ms before the work is queued.
            await startindicator();
            // setData touches UI controls, so the background task only hands it back to the main
            // thread through the Dispatcher.
            Task.Run(() =>
            {
                Dispatcher.BeginInvokeOnMainThread(() =>
                {
                    setData();
                });
            });
            stopindicator();
            appear = true;
        }

    }
    public void setData()
    {
        torsatro bd = null;
        // The key is checked before the Properties lookup. A missing key leaves bd null, and the
        // defaults below are used.
        if (clsGen.CheckPropertiesContains("bd"))
        {
            bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
        }
        // Also covers a stored value that deserializes to null.
        if (bd == null)
        {
            bd = new torsatro();
            // One DateTime.Now snapshot feeds both the birth and the transit fields, so both
            // describe the same instant. Each part is stored as an unpadded string, e.g. 5 March
            // gives Date "5" and Month "3".
            var dt = DateTime.Now;
            bd.Date = dt.Day.ToString();
            bd.Month = dt.Month.ToString();
            bd.Year = dt.Year.ToString();
            bd.Hour = dt.Hour.ToString();
            bd.Minutes = dt.Minute.ToString();
            bd.Seconds = dt.Second.ToString();
            // Fixed default coordinates and time zone, repeated below for the transit location.
            bd.Lattitude = "28.40N";
            bd.Longitude = "77.13E";
            bd.TimeZone = "5.30";
            bd.ayanmasa = clsAppSettings.Ayanamsha;
            bd.rahuketu = clsAppSettings.rahuketu;
            bd.WarTimeHour = 0;
            bd.WarTimeMin = 0;
            bd.WartimeSign = "0";

            bd.TransitDate = dt.Day.ToString();
            bd.TransitMonth = dt.Month.ToString();
            bd.TransitYear = dt.Year.ToString();
            bd.TransitHour = dt.Hour.ToString();
            bd.TransitMinutes = dt.Minute.ToString();
            bd.TransitSeconds = dt.Second.ToString();
            bd.TransitLattitude = "28.40N";
            bd.TransitLongitude = "77.13E";
            bd.TransitTimeZone = "5.30";
        }
        // vbasic receives the data before the new DashaView is created.
        vbasic.SetValues(bd);
        scrlvwr.Content = null;
        scrlvwr.Content = new DashaView() { Margin = new Thickness(10) };
    }
    async Task startindicator()
    {
        activity.IsRunning = true;
        activity.IsEnabled = true;
        activity.IsVisible = true;
        await Task.Delay(200);

    }
    void stopindicator()
    {

        activity.IsEnabled = false;
        activity.IsVisible = false;
        activity.IsRunning = false;
    }
    /// <summary>
    /// Reloads from the saved property each time this event fires.
    /// </summary>
    private void Quickshow_ChangeData(object sender, EventArgs e)
    {
        setData();
    }
}
