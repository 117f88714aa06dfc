/*
 * Fills a prediction page from the chart data in clsAstroCalc. On first appearance, setData gets a
 * result dictionary from clsPredictions for clsAstroCalc.pp and fills the dosh labels. It then
 * draws the lagna chart in the style set in clsAppSettings and fills a nine-row planet table. A
 * button sends logged-in users to AskQuestions and others to loginuser.
 */
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Predictions
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgKaalsarp : ContentPage
	{
		private NorthChart1 lagnachart;
		/// <summary>
		/// Set true at the end of setData, even when it threw, so OnAppearing fills the page only
		/// once per instance.
		/// </summary>
		public bool appear = false;

		public pgKaalsarp()
		{
			InitializeComponent();

			clsGen.CurrentPage = "pgKaalsarp";
		}

        protected override void OnAppearing()
        {
			if (!appear)
			{
				setData();
			}
		}

        public void setData()
		{
			var planets = clsAstroCalc.getPlanetNames();
			var rashi = clsAstroCalc.getRashiNames();

			clsGen.startindicator();
			try
			{
				clsPredictions pre = new clsPredictions();
				Dictionary<string, string> dict = pre.getKaalSarp(clsAstroCalc.pp);

				// Each row holds a rashi index, a planet index, a dms text and a value; the loop
				// below reads only rows 0 to 8.
				var list = JsonConvert.DeserializeObject<string[,]>(dict["PlanetPosition"]);

				if (dict.ContainsKey("Prediction"))
				{
					var pred = JsonConvert.DeserializeObject<string[]>(dict["Prediction"]);
					// Only the second element of the Prediction array is shown; without that key
					// the label is hidden instead.
					lblPrediction.Text = pred[1];
				}
				else
					lblPrediction.IsVisible = false;



				lbldosh.Text = dict["Dosh"];
				tbKaalSarpgrid.Text = dict["DoshGridHeading"];

				var text = clsLanguage.getLanguageString("Lagna Chart");

				gridLagnaChart.Children.Clear();
				if (clsAppSettings.ChartStyle == Models.chartstyle.Northern)
				{
					// The rashi index of entry 0 is passed plus one, so index 0 becomes 1.
					lagnachart = new NorthChart1(clsAstroCalc.lagnachart, Convert.ToInt32(clsAstroCalc.lagnachart[0]["Rashi"]) + 1, text);
					gridLagnaChart.Children.Add(lagnachart);
				}
				else if (clsAppSettings.ChartStyle == Models.chartstyle.South)
				{
					gridLagnaChart.Children.Add(new SouthChart(clsAstroCalc.lagnachart, text, Tooltype.lagnachart));
				}
				else if (clsAppSettings.ChartStyle == Models.chartstyle.Bangla)
				{
					gridLagnaChart.Children.Add(new BanglaChart(clsAstroCalc.lagnachart, text));
				}



				// Labels are looked up by name, so pos 0 fills tbrashi1, tbPl1, tbdms1 and
				// tbvalue1.
				for (int pos = 0; pos < 9; pos++)
				{

					string sno = (pos + 1).ToString();

					((Label)this.FindByName("tbrashi" + sno)).Text = rashi[Convert.ToInt32(list[pos, 0])];
					((Label)this.FindByName("tbPl" + sno)).Text = planets[Convert.ToInt32(list[pos, 1])];
					((Label)this.FindByName("tbdms" + sno)).Text = list[pos, 2];
					((Label)this.FindByName("tbvalue" + sno)).Text = list[pos, 3];
				}
			}
			catch (Exception)
			{
			}

			// Reached even after an exception, so the indicator always stops.
			appear = true;
			clsGen.stopindicator();
		}

        private async void btnAsknow_Clicked(object sender, EventArgs e)
        {
			if (clsGen.isUserLogin)
			{
				await Application.Current.MainPage.Navigation.PushAsync(new AskQuestions());
			}
			else
			{
				_ = Application.Current.MainPage.Navigation.PushAsync(new loginuser(false));
			}
		}
    }
}
