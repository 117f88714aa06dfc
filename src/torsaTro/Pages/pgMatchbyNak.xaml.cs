/*
 * Builds two searchable name lists from clsPredictions.lstNakByNames, one for gender "m" and one
 * for "f", replacing the numeric nakshatrano and rashino with display names from the clsAstroCalc
 * lookup arrays. Typing filters a list by name prefix. Picking an entry hides that list and
 * converts the names back into 1-based numbers for person1 or person2. The button then posts both
 * pairs to the API off the UI thread and opens tabpageMatchbyname with the returned dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Gen_Classes;
using torsaTro.AstroClasses;
using System.Threading.Tasks;
using Newtonsoft.Json;


namespace torsaTro.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgMatchbyNak : ContentPage
	{
		string[] nakname;
		string[] rashinames;
		/// <summary>
		/// Only rashino and nakshatrano are filled here, as 1-based number strings set by the
		/// item-selected handlers; GetResult sends whatever they hold when the button is clicked.
		/// </summary>
		nakbyname person1 = new nakbyname();
		nakbyname person2 = new nakbyname();
		ObservableCollection<nakbyname> obMalename = new ObservableCollection<nakbyname>();
		ObservableCollection<nakbyname> obFemalename = new ObservableCollection<nakbyname>();
		public pgMatchbyNak()
		{
			nakname = clsAstroCalc.getNakNames();
			rashinames = clsAstroCalc.getRashiNames();
			InitializeComponent();
			// Numbers map to names by 1-based index: nakshatrano "1" becomes nakname[0], and a
			// value of 0 or above the array length throws. The JSON round trip turns the projected
			// list into an ObservableCollection.
			obMalename = JsonConvert.DeserializeObject<ObservableCollection<nakbyname>>(JsonConvert.SerializeObject((from x in clsPredictions.lstNakByNames where x.gender == "m"
																													   select new nakbyname
																													   {
																														   ID = x.ID,
																														   engcharacter = x.engcharacter,
																														   nakshatrano = nakname[Convert.ToInt32(x.nakshatrano) - 1],
																														   rashino = rashinames[Convert.ToInt32(x.rashino) - 1]
																													   }).ToList()));
			obFemalename = JsonConvert.DeserializeObject<ObservableCollection<nakbyname>>(JsonConvert.SerializeObject((from x in clsPredictions.lstNakByNames where x.gender == "f"
																														select new nakbyname
																														{
																															ID = x.ID,
																															engcharacter = x.engcharacter,
																															nakshatrano = nakname[Convert.ToInt32(x.nakshatrano) - 1],
																															rashino = rashinames[Convert.ToInt32(x.rashino) - 1]
																														}).ToList()));
			// These full collections are the sources the text filters fall back to when the entry
			// is empty.
			listViewm.ItemsSource = obMalename;
			listViewf.ItemsSource = obFemalename;
			clsGen.CurrentPage = "pgMatchbyNak";
		}

		/// <summary>
		/// Contains no await, so awaiting it simply sets the indicator properties synchronously
		/// before the background call starts.
		/// </summary>
		async Task startindicator()
		{
			activity.IsRunning = true;
			activity.IsEnabled = true;
			activity.IsVisible = true;
		}

		void stopindicator()
		{
			activity.IsEnabled = false;
			activity.IsVisible = false;
			activity.IsRunning = false;
		}

		void ent1_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
		{
			// Reshows the list that a selection hid, so the user can search again.
			listViewm.IsVisible = true;
			if (!String.IsNullOrEmpty(ent1.Text))
			{
				// Case-insensitive prefix match, for example "ra" matches "Ram". Each keystroke
				// builds a new List.
				listViewm.ItemsSource = (from x in obMalename where x.engcharacter.ToUpper().StartsWith(ent1.Text.ToUpper())
										 select x).ToList();
			}
			else
				listViewm.ItemsSource = obMalename;
		}

		void ent2_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
		{
			listViewf.IsVisible = true;
			if (!String.IsNullOrEmpty(ent2.Text))
			{
				listViewf.ItemsSource = (from x in obFemalename where x.engcharacter.ToUpper().StartsWith(ent2.Text.ToUpper())
										 select x).ToList();
			}
			else
				listViewf.ItemsSource = obFemalename;
		}

		void listViewm_ItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
		{
			// Skips selection events that carry no item.
			if (listViewm.SelectedItem != null)
			{
				listViewm.IsVisible = false;
				var itm = (nakbyname)((ListView)sender).SelectedItem;
				// Reverses the constructor mapping: a name at array index 3 gives "4". A name not
				// found gives IndexOf -1, so "0"; duplicate names resolve to the first match.
				person1.rashino = (Array.IndexOf(rashinames, itm.rashino) + 1).ToString();
				person1.nakshatrano = (Array.IndexOf(nakname, itm.nakshatrano) + 1).ToString();
			}
		}

		void listViewf_ItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
		{
			if (listViewf.SelectedItem != null)
			{
				listViewf.IsVisible = false;
				var itm = (nakbyname)((ListView)sender).SelectedItem;
				person2.rashino = (Array.IndexOf(rashinames, itm.rashino) + 1).ToString();
				person2.nakshatrano = (Array.IndexOf(nakname, itm.nakshatrano) + 1).ToString();
			}
		}

		void btngetResult_Clicked(System.Object sender, System.EventArgs e)
		{
			this.GetResult();
		}

		async void GetResult()
		{
			// An API or parse failure is swallowed by the empty catch, leaving resultsuccess
			// false, so no navigation happens.
			Dictionary<string, string> dictres = null;
			bool resultsuccess = false;
			try
			{
				await startindicator();

				await Task.Run(() =>
				{
					string res = clsApi.PostApijson("match/getMatchbyName?rashino1=" + person1.rashino + "&rashino2=" + person2.rashino + "&nakno1=" + person1.nakshatrano + "&nakno2=" + person2.nakshatrano +
					"&lang=" + clsGen.getselectLangIndex().ToString(), "", "https://astro.fenvoza.example/");
					dictres = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
					resultsuccess = true;
				});



			}
			catch (Exception)
			{

			}
			finally
			{
				// DeserializeObject returns null for a "null" body, hence the extra check.
				if (resultsuccess && dictres != null)
				{
					// PushAsync is not awaited, so the indicator stops right away, and it also
					// stops after a failure.
					this.Navigation.PushAsync(new tabpageMatchbyname(dictres));
				}
				stopindicator();
			}
		}

	}
}
