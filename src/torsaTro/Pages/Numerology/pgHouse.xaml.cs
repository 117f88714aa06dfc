/*
 * Shows a numerology compatibility page: it loads a name and birth date, derives a life path
 * number and a birth number from it, and checks each number the user enters against both. The
 * birth details start in Application.Current.Properties, or fall back to a fixed default, and can
 * be changed through a popup. Either way they land in the name/dd/mm/yy fields. appear turns those
 * fields into the two number labels. houseno_Click then reads the label text back when judging an
 * entered number, so appear must run before any check.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgHouse : ContentPage
    {
        /// <summary>
        /// Working copy of the birth details; editing them through the popup changes only these
        /// fields and the labels, never the stored application properties.
        /// </summary>
        string name, dd, mm, yy;
        ObservableCollection<Gen_Classes.clsresult> obbyHouseNo = new ObservableCollection<Gen_Classes.clsresult>();
        Models.bdshort numero = new Models.bdshort();
        public pgHouse()
        {
            InitializeComponent();
            loadLang();
            lblth.Text = Gen_Classes.clsLanguage.getLanguageString("House Compatibility");
            listViewmbyHouse.ItemsSource = obbyHouseNo;
            BindingContext = this;
            string username = "";
            // An object stored under "NumerologyInput" takes priority and is cast directly.
            // Otherwise "bd" is read as a JSON string, and if neither key exists a fixed default
            // person is used.
            if (Gen_Classes.clsGen.CheckPropertiesContains("NumerologyInput"))
            {
                numero = (Models.bdshort)Application.Current.Properties["NumerologyInput"];
            }
            else if (Gen_Classes.clsGen.CheckPropertiesContains("bd"))
            {
                Models.torsatro bd = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.torsatro>(Application.Current.Properties["bd"].ToString());
                numero.Name = bd.Name;
                numero.Date = bd.Date;
                numero.Month = bd.Month;
                numero.Year = bd.Year;
            }
            else
            {
                numero.Name = "Aman Verma";
                numero.Date = "01";
                numero.Month = "01";
                numero.Year = "2000";
            }
            username = numero.Name;
            name = numero.Name;
            dd = numero.Date;
            mm = numero.Month;
            yy = numero.Year;
            lblName.Text = username;
            lblDOB.Text = numero.Date + "/" + numero.Month + "/" + numero.Year;
        }
        void loadLang()
        {
            lblhname.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString("Name");
            lblhdob.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString("DOB");
            lblhbno.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString("Birth No");
            lblhlpno.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString("Life Path No");
            lblh.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString("House Compatibility");
            lblhhno.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString("House No");
            lblhhno1.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString("House No");
            lblhvibe.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString("Vibe") + "#";
            lblhlife.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString("Life") + "#";
            lblhbirth.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString("Birth") + "#";
            lblhCompt.Text = "✔️ : "+torsaTro.Gen_Classes.clsLanguage.getLanguageString("Compatible");
            lblhunhcomp.Text = "❌: " + torsaTro.Gen_Classes.clsLanguage.getLanguageString("Uncompatible");
            lblhnuteral.Text = "N: " + torsaTro.Gen_Classes.clsLanguage.getLanguageString("Neutral");
        }
        /// <summary>
        /// Relabels the page for another kind of number (pgMatchVehicle passes "Vehicle"); the
        /// check itself is the same.
        /// </summary>
        protected void setNumberKind(string kind)
        {
            // Builds the lookup key from the kind, so a kind of "Vehicle" asks the language table
            // for "Vehicle Compatibility" and "Vehicle No".
            lblth.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString(kind + " Compatibility");
            lblh.Text = lblth.Text;
            lblhhno.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString(kind + " No");
            lblhhno1.Text = lblhhno.Text;
            enthouseno.Placeholder = "Enter " + kind + " No";
        }
        protected override void OnAppearing()
        {
            appear();
        }
        void appear()
        {
            // A fresh collection is made on every appearance and after every saved edit, which
            // drops earlier rows. ItemsSource must be reassigned because the list still points at
            // the old instance.
            obbyHouseNo = new ObservableCollection<Gen_Classes.clsresult>();
            listViewmbyHouse.ItemsSource = obbyHouseNo;

            // The life path number totals the date, month and year strings joined together, e.g.
            // "01" + "01" + "2000" is passed as "01012000"; the birth number uses the day alone.
            lblLifepathno.Text = Gen_Classes.clsNumerology.calNumberTotal(dd + mm + yy).ToString();
            lblBNo.Text = Gen_Classes.clsNumerology.calNumberTotal(dd).ToString();
        }
        string[] getCompatibleRes(int no)
        {
            // Element 0 compares against the life path number and element 1 against the birth
            // number, each prefixed with the reduced entered number.
            return new[] {no+" "+checkDOBres(no,lblLifepathno.Text),no + " " + checkDOBres(no, lblBNo.Text)};
        }
        string checkDOBres(int no,string matchno)
        {
            string friendly = Gen_Classes.clsNumerology.getFriendlyNums(no);
            string unfriendly = Gen_Classes.clsNumerology.getUNFriendlyNums(no);
            // The friendly list is tested first, so a number that appears in both lists is
            // reported as compatible; a number in neither gives "N".
            if (friendly.Contains(matchno))
                return "✔️";
            else if (unfriendly.Contains(matchno))
                return "❌";
            else
                return "N";
        }
        private void houseno_Click(object sender, EventArgs e)
        {
            string houseno = enthouseno.Text;
                // The entered text is reduced to a single total before comparison; the row keeps
                // both the raw text and this total.
                int no = Gen_Classes.clsNumerology.calNumberTotal(houseno);
            var res = getCompatibleRes(no);
            // A row is added only if no existing row matches on all four values, so entering the
            // same number twice leaves one row.
            if (!obbyHouseNo.Any(x => x.Name == houseno && x.No == no.ToString() && x.Result == res[0] && x.Result1 == res[1]))
            {
                obbyHouseNo.Add(new Gen_Classes.clsresult
                {
                    Name = houseno,
                    No = no.ToString(),
                    Result = res[0],
                    Result1 = res[1]
                });
            }
        }
        private async void editBd_CLick(object sender, EventArgs e)
        {
            // appear=false is passed so the popup does not run its own appearance logic; the
            // current details prefill its fields.
            var popup = new Popups.bdShortInput { dd = dd, mm = mm, yy = yy, name = name, appear=false };
            await PopupNavigation.Instance.PushAsync(popup);
            string result = await popup.PopupClosedTask;
            // Only a "save" result copies the popup's values back and recomputes the labels, which
            // also clears the result list; any other result keeps the old details.
            if (result == "save")
            {
                name = popup.name;
                string dob = popup.DOB;
                lblName.Text = popup.name;
                lblDOB.Text = popup.dd + "/" + popup.mm + "/" + popup.yy;
                dd = popup.dd;
                mm = popup.mm;
                yy = popup.yy;
                appear();
            }
            // All popups are dismissed afterwards whether or not the edit was saved.
            await PopupNavigation.Instance.PopAllAsync();
        }
        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void eraser1_Click(object sender, EventArgs e)
        {
            // Clears the current collection in place, so the list view updates without rebinding.
            obbyHouseNo.Clear();
        }
    }
}
