using System;
using System.Collections.Generic;
using System.Linq;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.IO;

using System.Xml.Serialization;

using Xamarin.Essentials;
using Stream = System.IO.Stream;

namespace torsaTro.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashaView : ContentView
    {
      
        public DashaView()
        {
            // Fields named in the XAML, such as lblMD1 and lblStart1, stay null until this call
            // builds the layout.
            InitializeComponent();
            // Row taps drill down (ClassId is the row, 0 to 8); header taps jump to a level.
            EventHandler[] rowTaps = { MahaDasha_Tapped, AntarDasha_Tapped, PrytAntarDasha_Tapped, SookshamDasha_Tapped };
            EventHandler[] headTaps = { md_Tapped, ad_tapped, Pd_tapped, Sd_tapped };
            for (int c = 0; c < 4; c++)
            {
                for (int i = 1; i < 10; i++)
                    addTap((Label)FindByName("lbl" + lblnames[c] + i), rowTaps[c], (i - 1).ToString());
                addTap((Label)FindByName("lblH" + lblnames[c]), headTaps[c], null);
            }
            // The view is built when its page appears and when the page's birth data change.
            getDashaResult();
            PlotDasha();
        }

        private static void addTap(Label lbl, EventHandler tapped, string classId)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            lbl.ClassId = classId;
            lbl.GestureRecognizers.Add(tap);
        }

        /// <summary>
        /// Start (dd-MM-yyyy) of the period at md/ad/pd: the end of the period before it, at any
        /// level; "-" for the first.
        /// </summary>
        private string periodStart(int md, int ad = 0, int pd = 0)
        {
            if (pd > 0) return Convert.ToDateTime(pratyantarDasha[md, ad, pd - 1, 1]).ToString("dd-MM-yyyy");
            if (ad > 0) return Convert.ToDateTime(antarDasha[md, ad - 1, 1]).ToString("dd-MM-yyyy");
            if (md > 0) return Convert.ToDateTime(mahaDasha[md - 1, 1]).ToString("dd-MM-yyyy");
            return "-";
        }

        // Birth record the tables were built for; the first period starts at its date.
        torsatro bd;
        // Period tables from AstroClass.Dasavimyogini: column 0 is the position in DashaPlSeq,
        // column 1 the end date.
        string[,] mahaDasha;
        string[,,] antarDasha;
        string[,,,] pratyantarDasha;
        string[,,,,] sookshamDasha;
        int[] DashaPlSeq;
        string[] PlNames;
        List<Dictionary<string, string>> lst;
        // Planet index as text -> the houses it signifies, as a comma list ("3,5,11").
        Dictionary<string, string> dictsignification = new Dictionary<string, string>();
        // Label name prefixes of the four planet columns, then the date columns.
        string[] lblnames = new string[] { "MD", "AD", "PD", "SD", "Start", "End" };
        List<BoxView> lstboxview = new List<BoxView>();
        popupDashaSearch popup;
        int mdindex, antrindex, pantarindex, sookshmantr, indexDasha;
        int currentPlottedDasha = -1;
        int clickedPlanetIndex = -1;

        /// <summary>
        /// Turns a position in the dasha order into the planet index used by PlNames.
        /// </summary>
        private int getDashaPLName(int index)
        {
            return DashaPlSeq[index];
        }

        private void getSignifications()
        {
            dictsignification = new Dictionary<string, string>();
            for (int i = 0; i < 13; i++)
                dictsignification.Add(i.ToString(), string.Join(",", clsSignificators.getSignificationPL(i, lst, 0, false)));
        }

        /// <summary>
        /// level 1 to 4: maha, antar, pratyantar, sookshma.
        /// </summary>
        private void setHeading(int level)
        {
            string[] headings = new string[] { "Maha Dasha", "Antar Dasha", "Pratyantar Dasha", "Sookshma Dasha" };
            tb.Text = clsLanguage.getLanguageString(headings[level - 1]);
        }

        /// <summary>
        /// Hides the antar, pratyantar and sookshma columns; the plot methods open the ones they
        /// fill.
        /// </summary>
        private void CollapsedAllCol()
        {
            colAD.Width = new GridLength(0);
            colPD.Width = new GridLength(0);
            colSD.Width = new GridLength(0);
            lblHAD.IsVisible = false;
            lblHPD.IsVisible = false;
            lblHSD.IsVisible = false;
        }

        /// <summary>
        /// Redraws the level now shown.
        /// </summary>
        private void PlotCurrentDasha()
        {
            PlotDasha();
        }
    }

    public class dashaFound
    {
        public string Plname { set; get; }
        /// <summary>
        /// Dates are kept as text; nothing here parses or orders them.
        /// </summary>
        public string StartDt { set; get; }
        public string endDt { set; get; }
    }
}
