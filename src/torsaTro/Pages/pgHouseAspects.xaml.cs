/*
 * On its first appearance, the page reads the chart input stored as JSON under the application
 * property "bd". If there is none, it builds one from the current local time with fixed
 * coordinates and a fixed time zone. It passes that input to vbasic and replaces everything in
 * mainstk with a new viewAspectsHouse that fills the space. The appear flag limits this to once
 * per page instance, so returning to the page keeps the view it already built.
 */
namespace torsaTro.Pages;

using System;
using torsaTro;
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

using GARVOZA.ContentViews;

[Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
public partial class pgHouseAspects : ContentPage
{
    /// <summary>
    /// Set once setData has run, so later OnAppearing calls leave the existing view in place.
    /// </summary>
    private bool appear;

    public pgHouseAspects()
    {
        this.InitializeComponent();
    }

    protected override void OnAppearing()
    {
        if (!this.appear)
        {
            this.setData();
            this.appear = true;
        }
    }

    private void setData()
    {
        var bd = (torsatro)null;
        if (clsGen.CheckPropertiesContains("bd"))
        {
            bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
        }

        // Deserializing can still give null, for instance when the stored text is "null", so this
        // check covers an empty value as well as a missing key.
        if (bd == null)
        {
            // The fallback sets the birth moment and the transit moment to the same "now", as
            // unpadded strings, so 9:05:07 gives Hour "9", Minutes "5" and Seconds "7", and it
            // sets a zero war-time offset.
            bd = new torsatro();
            var now = DateTime.Now;
            bd.Date = now.Day.ToString();
            bd.Month = now.Month.ToString();
            bd.Year = now.Year.ToString();
            bd.Hour = now.Hour.ToString();
            bd.Minutes = now.Minute.ToString();
            bd.Seconds = now.Second.ToString();
            bd.Lattitude = "28.40N";
            bd.Longitude = "77.13E";
            bd.TimeZone = "5.30";
            bd.ayanmasa = clsAppSettings.Ayanamsha;
            bd.rahuketu = clsAppSettings.rahuketu;
            bd.WarTimeHour = 0;
            bd.WarTimeMin = 0;
            bd.WartimeSign = "0";
            bd.TransitDate = now.Day.ToString();
            bd.TransitMonth = now.Month.ToString();
            bd.TransitYear = now.Year.ToString();
            bd.TransitHour = now.Hour.ToString();
            bd.TransitMinutes = now.Minute.ToString();
            bd.TransitSeconds = now.Second.ToString();
            bd.TransitLattitude = "28.40N";
            bd.TransitLongitude = "77.13E";
            bd.TransitTimeZone = "5.30";
        }

        this.vbasic.SetValues(bd);
        // Clearing first means the stack holds exactly one aspects view.
        this.mainstk.Children.Clear();
        this.mainstk.Children.Add(
            new viewAspectsHouse()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
            }
        );
    }
}
