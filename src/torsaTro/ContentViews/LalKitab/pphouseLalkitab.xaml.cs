/*
 * Builds a twelve-row house table for a Lal Kitab view, filling one grid row per house. After
 * setting the translated header labels, the constructor calls loadBhav, which reads planet names
 * and the lagna chart from clsAstroCalc and the per-house tables from clsLalkitab. For each house
 * it places labels in gridhousepos at row house number and columns 1 to 6. The shared plnames
 * array must be loaded before either setLabel overload runs, because both turn planet indexes into
 * names through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torsaTro.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.AstroClasses;

namespace torsaTro.ContentViews.LalKitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pphouseLalkitab : ContentView
    {
        /// <summary>
        /// Planet name table indexed by planet number, filled at the start of loadBhav.
        /// </summary>
        string[] plnames;
        public pphouseLalkitab()
        {
            InitializeComponent();
            lblh0.Text = clsLanguage.getLanguageString("Bhav");

            lblh2.Text = clsLanguage.getLanguageString("Owner");
            lblh3.Text = clsLanguage.getLanguageString("Pakka Ghar");
            lblh5.Text = clsLanguage.getLanguageString("Exal");
            lblh6.Text = clsLanguage.getLanguageString("Deb");
            lblh7.Text = clsLanguage.getLanguageString("Fortunate");
            lblh1.Text = clsLanguage.getLanguageString("Planets");
            // Runs after InitializeComponent because it adds labels to gridhousepos and reads the
            // header layout it creates.
            loadBhav();
        }
        void loadBhav()
        {
            plnames = AstroClasses.clsAstroCalc.getPlanetNames();
            var rashi = AstroClasses.clsAstroCalc.getRashiNames();
            var lagnachart = AstroClasses.clsAstroCalc.lagnachart;
            // House i+1 goes to grid row i+1, so house 1 lands in row 1 and house 12 in row 12.
            for (int i = 0; i < 12; i++)
            {

                //PLANETS
                List<int> lstpl = new List<int>();
                // House values are compared as strings, so house 3 matches only rows whose "House"
                // entry is exactly "3".
                lagnachart.Where(x => x["House"] == (i + 1).ToString()).ToList()
                    .ForEach(x =>
                    {
                        // Only planet codes 1 to 9 are kept; 0 and larger codes are dropped. A
                        // non-numeric "Planets" value makes Convert.ToInt32 throw.
                        if (Convert.ToInt32(x["Planets"]) <= 9
                        && Convert.ToInt32(x["Planets"]) > 0)
                        {
                            lstpl.Add(Convert.ToInt32(x["Planets"]));
                        }
                    });
                setLabel(lstpl.ToArray(), i + 1, 1);

                //RASHI MALIK
                var indexRashiMalikApexGrah = clsLalkitab.arrrashiMalikGrah[i];
                setLabel(indexRashiMalikApexGrah, i + 1, 2);

                //PAKKE GAR
                var indexrashiPakkaIndex = clsLalkitab.arrGrahPakkeGhar[i];
                setLabel(indexrashiPakkaIndex, i + 1, 3);

                //EXAL
                var indexrashiucchGrah = clsLalkitab.arrrashiucchGrah[i];
                setLabel(indexrashiucchGrah, i + 1, 4);

                //DEB
                var indexrashiMalikApexDeb = clsLalkitab.arrrashineechGrah[i];
                setLabel(indexrashiMalikApexDeb, i + 1, 5);

                //KISMAT
                var indexKismat = clsLalkitab.arrKismat[i];
                setLabel(plnames[indexKismat], i + 1, 6, gridhousepos);
            }
        }
        void setLabel(int[] plindex, int row, int col)
        {
            // Each planet becomes its own coloured span so that several planets can share one
            // label; an empty array leaves a blank label.
            Label lblpl = new Label { HorizontalTextAlignment = TextAlignment.Center }; 
            lblpl.FormattedText = new FormattedString();

            for (int i = 0; i < plindex.Count(); i++)
            {
                lblpl.FormattedText.Spans.Add(new Span { Text = plnames[plindex[i]],
                    ForegroundColor = clsGen.getPlanetColor(plindex[i].ToString())});
                // A comma follows every planet except the last, so [2,5] renders as name2,name5.
                if (i < plindex.Count() - 1)
                {
                    lblpl.FormattedText.Spans.Add(new Span { Text = "," });
                }
            }
            Grid.SetRow(lblpl, row);
            Grid.SetColumn(lblpl, col);
            gridhousepos.Children.Add(lblpl);
        }
        void setLabel(string str, int row, int col, Grid grid, bool addcolor = false)
        {
            Label lblpl = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = clsLanguage.getLanguageString(str) };
            // When addcolor is set the untranslated string is shown and also used as the colour
            // key; loadBhav leaves it false.
            if (addcolor)
            {
                lblpl.Text = str;
                lblpl.TextColor = clsGen.getPlanetColor(str);
            }
            Grid.SetRow(lblpl, row);
            Grid.SetColumn(lblpl, col);
            grid.Children.Add(lblpl);
        }
    }
}
