/*
 * Shows a viewDrishayGrah built from clsAstroCalc.lagnachart, for the chart data saved under "bd"
 * or for the current moment when nothing is saved. setData runs once on first appearance and again
 * from Quickshow_ChangeData. Each time it loads the data, passes it to vbasic and rebuilds
 * gridPos.
 */
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class pgDrashayGrah : ContentPage
{
    public bool appear = false;

    public pgDrashayGrah()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Unlike pgDasha, setData runs synchronously here with no busy indicator.
    /// </summary>
    protected override void OnAppearing()
    {
        if (!appear)
        {
            setData();
           
            appear=true;
        }
           
    }
    public void setData()
    {
        torsatro bd = null;
        if (clsGen.CheckPropertiesContains("bd"))
        {
            bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
        }
        // Covers both a missing key and a value that deserializes to null. Birth and transit
        // fields then share one DateTime.Now snapshot and fixed default location strings.
        if (bd == null)
        {
            bd = new torsatro();
            var dt = DateTime.Now;
            bd.Date = dt.Day.ToString();
            bd.Month = dt.Month.ToString();
            bd.Year = dt.Year.ToString();
            bd.Hour = dt.Hour.ToString();
            bd.Minutes = dt.Minute.ToString();
            bd.Seconds = dt.Second.ToString();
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
        // The new view takes clsAstroCalc.lagnachart, a shared static, rather than bd itself.
        vbasic.SetValues(bd);
        // Cleared first so repeated calls replace the chart instead of stacking views.
        gridPos.Children.Clear();
        // Any exception while building the view is swallowed, which leaves gridPos empty.
        try
        {
            gridPos.Children.Add(new viewDrishayGrah(clsAstroCalc.lagnachart));
        }
        catch (Exception)
        {


        }
    }
    /// <summary>
    /// Rebuilds the page from the saved property each time this event fires.
    /// </summary>
    private void Quickshow_ChangeData(object sender, EventArgs e)
    {
        setData();
    }
}
