/*
 * Gathers a dasha search from the user and reports it in two ways. A date or planet search stores
 * its inputs in the public fields, sets blnSearch and completes PopupClosedTask with "Search". The
 * combination button and a tapped result instead raise events and leave the popup open, so the
 * dasha view can fill lstdasha and act on the choice. Close and the back button complete the task
 * with "Close". The task completes only once, so any later answer is ignored.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using AstroClass;
using Rg.Plugins.Popup.Pages;
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Popups
{
    /// <summary>
    /// Dasha search: by a date (searchType 0) or by up to four planets (searchType 1), or the
    /// combinations of the chosen planets, which the dasha view lists in lstdasha. The planet
    /// indexes are positions in the dasha order (Dasavimyogini.PlanetSeq), -1 when not chosen.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popupDashaSearch : PopupPage
    {
        TaskCompletionSource<string> taskCompletionSource = new TaskCompletionSource<string>();
        public Task<string> PopupClosedTask => taskCompletionSource.Task;
        public event EventHandler SearchTappedDasha;
        public event EventHandler combinationalsearch;
        public bool blnSearch;
        public int searchType;
        public DateTime searchdt;
        /// <summary>
        /// Each field holds a Picker SelectedIndex, which is -1 when nothing is chosen. It indexes
        /// Dasavimyogini.PlanetSeq, not the planet names array.
        /// </summary>
        public int plindex1 = -1, plindex2 = -1, plindex3 = -1, plindex4 = -1;
        private ObservableCollection<dashaFound> _lstdasha;
        public ObservableCollection<dashaFound> lstdasha
        {
            get { return _lstdasha; }
            set
            {
                _lstdasha = value;
                // Setting the list also rebinds the results view, so assigning a new collection is
                // what makes new results show.
                lstResult.ItemsSource = value;
            }
        }

        public popupDashaSearch(bool blnSearch)
        {
            InitializeComponent();
            this.blnSearch = blnSearch;
            string[] plnames = clsAstroCalc.getPlanetNames();
            foreach (Picker pkr in new Picker[] { pkrMD, pkrAD, pkrPD, pkrSD })
            {
                // Items follow PlanetSeq order, so item i is plnames[PlanetSeq[i]]; a chosen index
                // maps back through PlanetSeq.
                foreach (int pl in Dasavimyogini.PlanetSeq)
                    pkr.Items.Add(plnames[pl]);
            }
        }

        private void readPlanets()
        {
            plindex1 = pkrMD.SelectedIndex;
            plindex2 = pkrAD.SelectedIndex;
            plindex3 = pkrPD.SelectedIndex;
            plindex4 = pkrSD.SelectedIndex;
        }

        private void close(string result)
        {
            // This only completes the task; the popup is not removed from the popup stack here.
            taskCompletionSource.TrySetResult(result);
        }

        void btnSearchDate_Clicked(object sender, EventArgs e)
        {
            searchType = 0;
            searchdt = dtSearch.Date;
            blnSearch = true;
            close("Search");
        }

        void btnSearchPlanets_Clicked(object sender, EventArgs e)
        {
            readPlanets();
            searchType = 1;
            blnSearch = true;
            close("Search");
        }

        void btnCombination_Clicked(object sender, EventArgs e)
        {
            readPlanets();
            combinationalsearch?.Invoke(this, EventArgs.Empty);
        }

        void lstResult_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SearchTappedDasha?.Invoke(this, e);
        }

        void btnClose_Clicked(object sender, EventArgs e)
        {
            close("Close");
        }

        protected override bool OnBackButtonPressed()
        {
            // Completes with "Close" before the base handling runs, so the caller is answered
            // whatever the base returns.
            close("Close");
            return base.OnBackButtonPressed();
        }
    }
}
