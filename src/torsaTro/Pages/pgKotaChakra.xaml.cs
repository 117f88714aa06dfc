/*
 * The page shows planet positions and one of two chakra chart designs. On its first appearance it
 * checks rbtn1 and loads the "bd" chart input, or a default built from the current time. It passes
 * that input to vbasic and adds a PlanetPositions list built from clsAstroCalc.lstPP. The two
 * radio buttons choose what load() puts in stkkotchakra: kotaChakra1 or kotaChakra2. Checking a
 * button, whether by tapping it or in code, raises its CheckedChanged handler, and that handler
 * calls load.
 */
using System;
using torsaTro;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.ContentViews;
using torsaTro.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using GARVOZA.ContentViews;

namespace torsaTro.Pages;

[Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
public partial class pgKotaChakra : ContentPage
{
    /// <summary>
    /// Public flag that lets the first-appearance setup run once per page instance.
    /// </summary>
    public bool appear;

		private kotaChakra1 kot1;
    public pgKotaChakra()
    {
        InitializeComponent();
    }

		protected override void OnAppearing()
		{
			if (!appear)
			{
				// Checking rbtn1 here raises rbtn1_CheckedChanged, which calls load(true) before
				// vbasic receives the data below.
				this.rbtn1.IsChecked = true;
				// Clearing first keeps the stack to exactly one planet list.
				this.stkpp.Children.Clear();

				var bd = (torsatro)null;
				if (clsGen.CheckPropertiesContains("bd"))
				{
					bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
				}

				if (bd == null)
				{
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

				vbasic.SetValues(bd);

				// Reads clsAstroCalc.lstPP at this moment, after vbasic has been given the data.
				this.stkpp.Children.Add(
					new PlanetPositions(clsAstroCalc.lstPP, clsLanguage.getLanguageString("Planet Positions"), true)
				);
				this.appear = true;
			}
		}

    /// <summary>
    /// Replaces the chart in stkkotchakra: true shows the design 1 chart for the Moon's mansion,
    /// false shows design 2 built from the whole pp array.
    /// </summary>
    public void load(bool addkotchakra1)
    {
			// Clearing first means switching designs swaps the chart instead of stacking a second
			// one.
			stkkotchakra.Children.Clear();
			if (addkotchakra1)
			{
				// Only the design 1 chart is kept in a field; design 2 is held by the stack alone.
				// The colours kotaChakra1 reads: white behind the chakra, black lines, the marked cell yellow.
				Application.Current.Properties["kotTheme"] = new Styling.kotTheme { background = Color.White, chakra = Color.Black, Isis = Color.LightYellow };
				// Marks the Moon's mansion (pp[3], as kotaChakra2 anchors on it), fills the space (dim 0), lines 1 wide.
				this.kot1 = new kotaChakra1(clsAstroCalc.GetNakNumSBC(clsAstroCalc.pp[3], true), false, 0, 1);
				this.stkkotchakra.Children.Add(kot1);
			}
			else
			{
				var kot2 = new kotaChakra2(clsAstroCalc.pp);
				this.stkkotchakra.Children.Add(kot2);
			}
		}

    /// <summary>
    /// Tapping only checks the button; the chart itself is loaded by the CheckedChanged handler.
    /// </summary>
    private void rbtn1_tapped(System.Object sender, System.EventArgs e){
			this.rbtn1.IsChecked = true;
		}

    private void rbtn2_tapped(System.Object sender, System.EventArgs e){
			this.rbtn2.IsChecked = true;
		}

    /// <summary>
    /// CheckedChanged fires on unchecking as well, so this test makes only the newly checked button
    /// load, giving one load per switch.
    /// </summary>
    private void rbtn1_CheckedChanged(System.Object sender, Xamarin.Forms.CheckedChangedEventArgs e){
			if (rbtn1.IsChecked){
				this.load(true);
			}
		}

    private void rbtn2_CheckedChanged(System.Object sender, Xamarin.Forms.CheckedChangedEventArgs e){
			if (rbtn2.IsChecked){
				this.load(false);
			}
		}
}
