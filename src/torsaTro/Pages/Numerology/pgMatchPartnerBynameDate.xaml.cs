/*
 * Shows how a stored person's name and birth date match a partner's, either by name number or by
 * birth and life path numbers from a date. The constructor loads the person's details from
 * application properties, or falls back to fixed sample values, and writes their name number, life
 * path number and birth number into labels. The match handlers read those labels back, so each
 * partner is judged against whatever numbers are on screen at that moment. Results go into two
 * observable collections bound to the two list views, and the eraser handlers empty them. Editing
 * details through the popup recomputes the three numbers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using torsaTro.Popups;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgMatchPartnerBynameDate : ContentPage
    {
        /// <summary>
        /// The person's details: the constructor fills it, editBd_CLick rewrites it, and it seeds
        /// the popup's fields.
        /// </summary>
        bdshort numero = new bdshort();

        /// <summary>
        /// Rows from name matching, bound to listViewm in the constructor, so Add and Clear show on
        /// screen at once.
        /// </summary>
        ObservableCollection<clsresult> obbyname = new ObservableCollection<clsresult>();
        ObservableCollection<clsresult> obbyDOB = new ObservableCollection<clsresult>();
        public pgMatchPartnerBynameDate()
        {
            InitializeComponent();
            BindingContext = this;

            loadlang();

            lblth.Text = clsLanguage.getLanguageString("Match By Name & DOB");

            listViewm.ItemsSource = obbyname;
            listViewmbyDOB.ItemsSource = obbyDOB;

            string n = "";

            Title = clsLanguage.getLanguageString("Partner/Love Match");

            // A stored bdshort wins over the JSON "bd" entry, and the sample values are used only
            // when neither key exists.
            if (clsGen.CheckPropertiesContains("NumerologyInput"))
            {
                // The direct cast throws if the property holds an object of another type.
                numero = (bdshort)Application.Current.Properties["NumerologyInput"];
            }
            else if (clsGen.CheckPropertiesContains("bd"))
            {
                // The "bd" property holds JSON text of a torsatro object.
                var b = Newtonsoft.Json.JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
                numero.Name = b.Name;
                numero.Date = b.Date;
                numero.Month = b.Month;
                numero.Year = b.Year;
            }
            else
            {
                numero.Name = "Jane Doe";
                numero.Date = "01";
                numero.Month = "01";
                numero.Year = "2000";
            }
            n = numero.Name;
            lblName.Text = n;
            lblDOB.Text = numero.Date + "/" + numero.Month + "/" + numero.Year;
            // The numbers are kept as label text, and the match methods compare against this text
            // rather than against integers.
            lblvibrationno.Text = clsNumerology.getNameNum(lblName.Text, true);
            // Life path uses day, month and year joined into one digit string, e.g. "01" + "01" +
            // "2000" gives "01012000"; the birth number uses only the day.
            lifepathno.Text = clsNumerology.calNumberTotal(numero.Date + numero.Month + numero.Year).ToString();
            birthno.Text = clsNumerology.calNumberTotal(numero.Date).ToString();
        }

        /// <summary>
        /// Both legend sets, one per results table, get the same translated texts.
        /// </summary>
        void loadlang()
        {
            lblhname.Text = clsLanguage.getLanguageString("Name");
            lblhdob.Text = clsLanguage.getLanguageString("DOB");
            lblhbno.Text = clsLanguage.getLanguageString("Birth No");
            lblhlpno.Text = clsLanguage.getLanguageString("Life Path No");


            lblh1p.Text = clsLanguage.getLanguageString("Match by Date of Birth");
            lblh1.Text = clsLanguage.getLanguageString("Enter Partner's Date of Birth");
            lblhyourvibe.Text = clsLanguage.getLanguageString("Namaank");
            lblhpn.Text = clsLanguage.getLanguageString("Partner's Name");
            lblh.Text = clsLanguage.getLanguageString("Match by Name");
            lblname1.Text = clsLanguage.getLanguageString("Name");
            lblh.Text = clsLanguage.getLanguageString("Match by Name");
            lblhresult.Text = clsLanguage.getLanguageString("Result");
            lblhname1.Text = clsLanguage.getLanguageString("Name");
            lblhvibe.Text = clsLanguage.getLanguageString("Vibe") + "#";
            lblhlp.Text = clsLanguage.getLanguageString("Life Path") + "#";


            lblhdob1.Text = clsLanguage.getLanguageString("DOB");
            lblhbirth.Text = clsLanguage.getLanguageString("Birth") + "#";


            lblhCompt.Text = "✔️" + " : " + clsLanguage.getLanguageString("Compatible");
            lblhunhcomp.Text = "❌:" + " " + clsLanguage.getLanguageString("Uncompatible");
            lblhnuteral.Text = "N:" + " " + clsLanguage.getLanguageString("Neutral");

            lblhCompt1.Text = "✔️" + " : " + clsLanguage.getLanguageString("Compatible");
            lblhunhcomp1.Text = "❌:" + " " + clsLanguage.getLanguageString("Uncompatible");
            lblhnuteral1.Text = "N:" + " " + clsLanguage.getLanguageString("Neutral");


        }
        /// <summary>
        /// A row is skipped only when name, number and result all match an existing one, so a name
        /// retried after the person's details change can add a second row with a new result.
        /// </summary>
        void matchbyname_Click(System.Object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(EntName.Text))
            { DependencyService.Get<IToastMessage>().Show("Enter Name First"); return; }
            var no = Convert.ToInt32(clsNumerology.getNameNum(EntName.Text, true));
            var res = getCompatibleRes(no);
            if(!obbyname.Any(x=>x.Name==EntName.Text&&x.No==no.ToString()&&x.Result==res))
            obbyname.Add(new clsresult()
            {
                Name = EntName.Text,
                No = no.ToString(),
                Result = res
            });
        }

        void matchbyDOB_CLick(System.Object sender, System.EventArgs e)
        {
            // Empty fields are rejected before CheckValidDateTime is called; both cases show the
            // same toast.
            if (string.IsNullOrEmpty(EntDD.Text)|| string.IsNullOrEmpty(EntMM.Text) || string.IsNullOrEmpty(EntYY.Text))
            { DependencyService.Get<IToastMessage>().Show("Enter Correct Date of Birth"); return; }
            if (!clsGen.CheckValidDateTime(EntDD.Text, EntMM.Text, EntYY.Text))
            { DependencyService.Get<IToastMessage>().Show("Enter Correct Date of Birth"); return; }
            var res = getDOBres(EntDD.Text, EntMM.Text, EntYY.Text);
            // The row's Name is the date exactly as typed, so "5/8/1990" and "05/08/1990" count as
            // different rows.
            if(!obbyDOB.Any(x=>x.Name==(EntDD.Text + "/" + EntMM.Text + "/" + EntYY.Text)&&x.No==res[0]&&x.Result==res[1]))
               obbyDOB.Add(new clsresult()
            {
                Name = EntDD.Text + "/" + EntMM.Text + "/" + EntYY.Text,
                No = res[0],
                Result = res[1]
            });
        }


        void eraser_Click(System.Object sender, System.EventArgs e)
        {
            obbyname.Clear();
        }
        void eraser1_Click(System.Object sender, System.EventArgs e)
        {
            obbyDOB.Clear();
        }
        /// <summary>
        /// Gets the friendly and unfriendly lists for the partner's number and looks for the
        /// person's name number text in them. Friendly is checked first, so a number in both lists
        /// gives ✔️, and one in neither gives N. The test is a substring match on text.
        /// </summary>
        string getCompatibleRes(int no)
        {
            string num = clsNumerology.getFriendlyNums(no);
            string nfn = clsNumerology.getUNFriendlyNums(no);
            if (num.Contains(lblvibrationno.Text))
            { return "✔️"; }
            if (nfn.Contains(lblvibrationno.Text))
            { return "❌"; }
            return "N";
        }

        /// <summary>
        /// Returns two cells, birth then life path, each the partner's number, a space and the
        /// symbol; e.g. a birth number 5 judged compatible gives "5 ✔️".
        /// </summary>
        string[] getDOBres(string dd, string mm, string yyyy)
        {
            var lpno = clsNumerology.calNumberTotal(dd+mm+yyyy);
            var bno = clsNumerology.calNumberTotal(dd);
            var bres= checkDOBres(bno,birthno.Text);
            var lpres = checkDOBres(lpno, lifepathno.Text);
            return new string[] { bno + " " + bres, lpno + " " + lpres };
        }

        /// <summary>
        /// A value above 31 shows a toast but is reverted only when longer than two characters, so
        /// "45" stays while "315" goes back to its old text. Two digits move focus to the month
        /// entry. Non-numeric text makes Convert throw and is reverted in the catch.
        /// </summary>
        void entDate_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue)) return;
            try{
                if(Convert.ToInt32(e.NewTextValue) > 31)
                {
                    DependencyService.Get<IToastMessage>().Show("Enter Valid Date");
                    if(e.NewTextValue.Length>2)
                    EntDD.Text = e.OldTextValue;
                    return;
                }
                if (e.NewTextValue.Length == 2)
                {
                    EntDD.Text = e.NewTextValue;
                    EntMM.Focus();
                }
            }
            catch(Exception ex)
            {
                // A non-numeric value is set back, as the month entry does.
                EntDD.Text = e.OldTextValue;
            }
        }
        void entMonth_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue)) return;
            try
            {
                // Unlike the day, a month above 12 is only reported and stays in the entry, left
                // for the check in matchbyDOB_CLick.
                if (Convert.ToInt32(e.NewTextValue) > 12)
                { DependencyService.Get<IToastMessage>().Show("Enter Valid Month"); return; }
                if (e.NewTextValue.Length == 2)
                {
                    EntMM.Text = e.NewTextValue;
                    EntYY.Focus();
                }
            }
            catch (Exception ex)
            {
                EntMM.Text = e.OldTextValue;
            }

        }

        /// <summary>
        /// No numeric conversion is done here; only text longer than 12 characters raises a toast,
        /// and nothing is reverted.
        /// </summary>
        void entYear_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue)) return;
            try
            {
                if (e.NewTextValue.Length > 12)
                { DependencyService.Get<IToastMessage>().Show("Enter Valid Month"); return; }
            }
            catch (Exception ex)
            {
                EntYY.Text = e.OldTextValue;
            }

        }

        /// <summary>
        /// Same test as getCompatibleRes, but against the given text, so it serves both the birth
        /// and the life path comparison.
        /// </summary>
        string checkDOBres(int no,string matchno)
        {
            string num = clsNumerology.getFriendlyNums(no);
            string nfn = clsNumerology.getUNFriendlyNums(no);
            if (num.Contains(matchno))
            { return "✔️"; }
            if (nfn.Contains(matchno))
            { return "❌"; }
            return "N";
        }


        async void editBd_CLick(System.Object sender, System.EventArgs e)
        {
            bdShortInput popup = new bdShortInput() { appear = false, dd = numero.Date, mm = numero.Month, yy = numero.Year, name = numero.Name };
            await PopupNavigation.Instance.PushAsync(popup, true);
            // Waiting for the close means the fields below are read only after the user has
            // finished with the popup.
            await popup.PopupClosedTask;
            lblName.Text = popup.name;
            lblDOB.Text = popup.DOB;
            // numero keeps the edited details, so the numbers and the next popup follow them.
            numero.Name = popup.name;
            numero.Date = popup.dd;
            numero.Month = popup.mm;
            numero.Year = popup.yy;
            // Recomputed as in the constructor; rows already in the two lists keep results worked
            // out against the earlier numbers.
            lblvibrationno.Text = clsNumerology.getNameNum(lblName.Text, true);
            lifepathno.Text = clsNumerology.calNumberTotal(numero.Date + numero.Month + numero.Year).ToString();
            birthno.Text = clsNumerology.calNumberTotal(numero.Date).ToString();
        }


        void imgHome_Tapped(System.Object sender, System.EventArgs e)
        {
            // The pop task is not awaited, so the handler returns before navigation completes.
            Navigation.PopAsync();
        }

    }
}
