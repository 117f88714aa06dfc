/*
 * Collects two people's names, birth dates and genders and compares their Loshu grids. The first
 * person is pre-filled from the "NumerologyInput" application property, the second person's date
 * from today. Date parts sit on buttons that open a DatePkr popup and receive the chosen values
 * back. Show Report rebuilds two Loshugrid views with a frame between them; when the second grid
 * raises generated, its handler compares both grids' nos lists and shows, in the middle frame and
 * in the page-level frame, which numbers each partner supplies for the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Rg.Plugins.Popup.Services;
using torsaTro.DateTimePicker;

namespace torsaTro.Pages.Numerology {
    [XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class pgCompatibilityPArtner {
		bdshort numero = new bdshort();
		clsDateTime dt = new clsDateTime();
		clsDateTime dt1 = new clsDateTime();
		Button btnPrevious, btnCurrent,btnPrevious1,btnCurrent1;
		/// <summary>
		/// Shared with the frame built in btnShowReport_Clicked; its text is set by
		/// Loshugridgenerated.
		/// </summary>
		Label lbl = new Label{ HorizontalOptions=LayoutOptions.CenterAndExpand,HorizontalTextAlignment=TextAlignment.Center};
		torsaTro.ContentViews.Loshugrid loshu1,loshu2;
		Frame frm;

		public pgCompatibilityPArtner()
		{
			InitializeComponent ();
			this.Title = clsLanguage.getLanguageString ("Compatibility With Partner");
			lblhdate.Text = clsLanguage.getLanguageString ("Date");
			lblhmonth.Text = clsLanguage.getLanguageString ("Month");
			lblhyear.Text = clsLanguage.getLanguageString ("Year");
			lblhname.Text = clsLanguage.getLanguageString ("Name");
			lblhmale.Text = clsLanguage.getLanguageString ("Male");
			lblhfemale.Text = clsLanguage.getLanguageString ("Female");
			lblhfirst.Text = clsLanguage.getLanguageString ("First") + " " +  clsLanguage.getLanguageString ("Person");

			lblhdate1.Text = clsLanguage.getLanguageString ("Date");
			lblhmonth1.Text = clsLanguage.getLanguageString ("Month");
			lblhyear1.Text = clsLanguage.getLanguageString ("Year");
			lblhname1.Text = clsLanguage.getLanguageString ("Name");
			lblhmale1.Text = clsLanguage.getLanguageString ("Male");
			lblhfemale1.Text = clsLanguage.getLanguageString ("Female");
			lblhsecond.Text = clsLanguage.getLanguageString ("Second") + " " +  clsLanguage.getLanguageString ("Person");
			btnshowreport.Text = clsLanguage.getLanguageString ("Show Report");
		}
		protected override void OnAppearing ()
		{
			DateTime currdate = DateTime.Now;
			// The cast needs the "NumerologyInput" property to exist and to hold a bdshort; a
			// missing key throws from the dictionary indexer.
			numero = ((bdshort)Xamarin.Forms.Application.Current.Properties["NumerologyInput"]);


			EntName.Text = numero.Name;
			btnDate.Text = numero.Date;
			btnMonth.Text =numero.Month;
			btnyear.Text = numero.Year;

			// "0" and any unrecognised value make the first person male and the second female; "1"
			// or "Female" reverses both.
			if (numero.gender == "0")
			{
				rbtnMale.IsChecked = true;
				rbtnFeMale1.IsChecked = true;

			}
			else
			if (numero.gender == "1" || numero.gender == "Female")
			{
				rbtnFeMale.IsChecked = true;
				rbtnMale1.IsChecked = true;

			}
			else
			{
				rbtnMale.IsChecked = true;
				rbtnFeMale1.IsChecked = true;
			}

			// The second person's date is reset to today each time the page appears, discarding an
			// earlier pick.
			btnDate1.Text = currdate.Day.ToString();
			btnMonth1.Text = currdate.Month.ToString();
			btnyear1.Text = currdate.Year.ToString();
		}
		async void openDatePicker1(int popup=0)
		{
			// The day, month and year buttons pass 0, 1 and 2 for popup; after the popup closes,
			// all three date parts are overwritten from its fields.
			var popdp = new DatePkr(btnDate1.Text,btnMonth1.Text,btnyear1.Text,popup);
			await PopupNavigation.Instance.PushAsync (popdp);

			await popdp.PopupClosedTask;
			btnDate1.Text = popdp.date;
			btnMonth1.Text = popdp.month;
			btnyear1.Text = popdp.year;
		}

        async void openDatePicker(int popup = 0)
        {
            var popdp = new DatePkr(btnDate.Text, btnMonth.Text, btnyear.Text, popup);
            await PopupNavigation.Instance.PushAsync(popdp);

            await popdp.PopupClosedTask;
            btnDate.Text = popdp.date;
            btnMonth.Text = popdp.month;
            btnyear.Text = popdp.year;
        }

		async void btnDate_Clicked(object sender, EventArgs e)
		{
			// Not awaited, so the handler returns at once and the buttons are updated later, when
			// the popup closes.
			openDatePicker(0);
		}

        void btnMonth_Clicked(object sender, EventArgs e)
        {
            openDatePicker(1);
        }
		void btnyear_Clicked(object sender, EventArgs e)
		{
            openDatePicker(2);
        }
        async void btnDate1_Clicked(object sender, EventArgs e)
        {
            openDatePicker1(0);
        }

        void btnMonth1_Clicked(object sender, EventArgs e)
        {
            openDatePicker1(1);
        }

        void btnyear1_Clicked(object sender, EventArgs e)
        {
            openDatePicker1(2);
        }
        void btnShowReport_Clicked (object sender, EventArgs e)
		{
			// Clearing first stops repeated taps from stacking further grids below earlier ones.
			showLoshuGrid.Children.Clear ();
			loshu1 =new torsaTro.ContentViews.Loshugrid (){ dd = btnDate.Text,mm = btnMonth.Text,yy=btnyear.Text,name = EntName.Text,showmissingnumbers=true,personno = "for 1st person "+EntName.Text + ": " };
			loshu2 =new torsaTro.ContentViews.Loshugrid (){ dd = btnDate1.Text,mm = btnMonth1.Text,yy=btnyear1.Text,name = EntName1.Text,showmissingnumbers=true,personno = "for 2nd person "+EntName1.Text + ": " };

			// Only the second grid is subscribed, so the handler assumes the first grid's nos is
			// already filled when it runs.
			loshu2.generated += Loshugridgenerated;
			showLoshuGrid.Children.Add (loshu1);

			// A new frame is made on each report, but it wraps the same lbl instance.
			frm = new Frame{ HasShadow=true,Padding=new Thickness(5),BackgroundColor=Color.White,Content =lbl };

			showLoshuGrid.Children.Add (frm);
			showLoshuGrid.Children.Add (loshu2);

		}

		void Loshugridgenerated (object sender, EventArgs e)
		{
			
			// ToList copies keep RemoveAll below from altering the grids' own lists; nos and no1s
			// copy the first grid, nos2 and nos1 the second.
			List<string> nos = loshu1.nos.Select (x => x).ToList ();
			List<string> nos2 = loshu2.nos.Select (x => x).ToList ();
			List<string> no1s = loshu1.nos.Select (x => x).ToList ();
			List<string> nos1 = loshu2.nos.Select (x => x).ToList ();
			// Keeps the second person's missing numbers that the first person's grid has, i.e. the
			// numbers the first person supplies; Find returns null when no match is found.
			nos1.RemoveAll (p => no1s.Find(p2 => p2 == p) != null);
			// Example: first grid nos {"2","5"}, second {"5","8"}: nos1 drops "5" and shows "8";
			// below, nos drops "5" and shows "2".
			if (nos1.Count > 0) {
				lbl.Text =  "Number Fulfilled by Partner " + EntName.Text + " for " + EntName1.Text + " : "+  string.Join (",",nos1);
				frm.IsVisible = true;
			} else {
				frm.IsVisible = false;
				lbl.Text = "";
			}
			// Mirror of the step above: the first person's missing numbers that the second person
			// supplies, shown in the page-level frame below the grids.
			nos.RemoveAll (p => nos2.Find(p2 => p2 == p) != null);
			if (nos.Count > 0) {
				framelbl.IsVisible = true;
				lblfulfilled.Text =  "Number Fulfilled by Partner " + EntName1.Text + " for " + EntName.Text + " : "+ string.Join (",",nos);
			} else {
				// Hides the page-level frame when the second person supplies none of the first
				// person's listed numbers.
				framelbl.IsVisible = false;
				lblfulfilled.Text = "";
			}


		}

		void imgHome_Tapped(object sender, EventArgs e)
		{
			// Not awaited; it returns to the navigation root page.
			Navigation.PopToRootAsync ();
		}



	}
}
