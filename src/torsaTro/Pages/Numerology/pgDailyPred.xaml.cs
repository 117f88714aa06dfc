/*
 * Shows today's and tomorrow's predictions from a JSON string array stored in application
 * properties under "DailyPrediction". When the page appears with the flag unset and the network
 * connected, appearPage fills four labels and sets the flag so later appearances skip reloading.
 */
using torsaTro.Gen_Classes;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Numerology
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgDailyPred : ContentPage
	{
		/// <summary>
		/// Set only after the labels are filled, so a failed load is retried on the next
		/// appearance.
		/// </summary>
		bool appear = false;
		/// <summary>
		/// Label texts in display order: today heading, today result, tomorrow heading, tomorrow
		/// result.
		/// </summary>
		public string[] text =>new string[]{ lbltoday.Text, lbltodayres.Text, lblnextday.Text,lblnextdayres.Text };
		public pgDailyPred()
		{
			InitializeComponent();
		}
		protected override void OnAppearing()
		{
			if (appear == false)
			{
				if (clsGen.NetConnected == false)
				{
					DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok");
				}
				else
				{
					appearPage();
				}
			}
		}
		public void appearPage()
		{
			DateTime dtNow = DateTime.Now;
			string json = "";
			try
			{
				json = Application.Current.Properties["DailyPrediction"].ToString();
			}catch(Exception)
			{

			}
			try
			{
				string[] Text = JsonConvert.DeserializeObject<string[]>(json);
				// Entry 0 feeds today and entry 3 feeds tomorrow, so the array needs at least four
				// entries. Each '.'-separated piece goes on its own line.
				string[] today = Text[0].Split('.');
				string[] tomorrow = Text[3].Split('.');
				string[] yesterday = Text[1].Split('.');

				lbltoday.Text = clsLanguage.getLanguageString("Today") + " " + dtNow.ToString("dd-MM-yyyy") +" "+ clsLanguage.getLanguageString("for You");
				lbltodayres.Text = string.Join("\n", today);

				lblnextday.Text = clsLanguage.getLanguageString("Tomorrow") + " " + dtNow.AddDays(1).ToString("dd-MM-yyyy") + " " + clsLanguage.getLanguageString("for You"); 
				lblnextdayres.Text = string.Join("\n", tomorrow);
				appear = true;
			}catch(Exception)
			{

			}
		}
	}
}
