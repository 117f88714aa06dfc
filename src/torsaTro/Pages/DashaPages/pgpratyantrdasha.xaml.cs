/*
 * Lists the pratyantar periods inside each of the nine antars of the maha dasha running today.
 * OnAppearing rebuilds the stack from the current data in clsAstroCalc. It runs the Vimshottari
 * calculation, picks the current maha row and adds a heading label. It then adds one dashaDisplay
 * per antar, each given the date on which its antar starts.
 */
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using System;
using torsaTro.AstroClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.DashaPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgpratyantrdasha : ContentPage
    {
        public pgpratyantrdasha()
        {
            InitializeComponent();
            clsGen.CurrentPage = GetType().Name;
        }

        /// <summary>
        /// The pratyantar periods of the maha dasha running today: one card (dashaDisplay) for each
        /// of its antars, from the current birth data (clsAstroCalc).
        /// </summary>
        protected override void OnAppearing()
        {
            // The stack is cleared first so that a repeat appearance replaces the cards instead of
            // adding more.
            stk.Children.Clear();
            torsatro bd = clsAstroCalc.currentBirthdta;
            var kd = new AstroClass.Dasavimyogini(clsAstroCalc.pp, clsAstroCalc.ppF2, clsAstroCalc.varga, bd.Date, bd.Month, bd.Year, clsAstroCalc.pp[3]);
            kd.KD_Vimshottari();
            int md = 0;
            // The loop stops at the first maha whose column 1 date is not before today, or at the
            // last row. With dates of 2010, 2025 and 2032 and today in 2028, md steps from 0 to 1
            // and stops at 2.
            while (md < kd.kd_Maha.GetLength(0) - 1 && Convert.ToDateTime(kd.kd_Maha[md, 1]) < DateTime.Today)
                md++;
            string[] plnames = clsAstroCalc.getPlanetNames(false);
            stk.Children.Add(new Label { Text = clsLanguage.getLanguageString("Pratyantar Dasha") + ": " + plnames[AstroClass.Dasavimyogini.PlanetSeq[Convert.ToInt16(kd.kd_Maha[md, 0])]] + " " + clsLanguage.getLanguageString("Maha Dasha"), FontSize = 20 });
            // Each antar starts where the period before it ended; the very first has no start.
            DateTime start = md == 0 ? DateTime.MinValue : Convert.ToDateTime(kd.kd_Maha[md - 1, 1]);
            for (int ad = 0; ad < 9; ad++)
            {
                string[,] pd = new string[9, 2];
                for (int i = 0; i < 9; i++)
                {
                    pd[i, 0] = kd.kd_Pratya[md, ad, i, 0];
                    pd[i, 1] = kd.kd_Pratya[md, ad, i, 1];
                }
                stk.Children.Add(new dashaDisplay(pd, start, plnames) { Margin = new Thickness(0, 5) });
                start = Convert.ToDateTime(kd.kd_ANTAR[md, ad, 1]);
            }
        }

    }
}
