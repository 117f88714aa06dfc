/*
 * Builds a 13-row planet table from a list of per-planet dictionaries. Each row shows the planet
 * name, sign, degree, nakshatra and pad as labels, plus horizontal strips of planet names for
 * drishti and yuti. The constructor loads the name tables and localised headers, then calls load,
 * which reads lst by index 0 to 12 and adds generated labels to the XAML grid. setYutiandDrishti
 * widens col4 for drishti strips or col5 for yuti strips when a strip needs more room.
 */
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class viewDrishayGrah : ContentView
    {
        string[] plnames;
        string[] naknames;
        string[] rashinames;
        public viewDrishayGrah(List<Dictionary<string, string>> lst)
        {
            InitializeComponent();

            // The name arrays must be filled before load runs, because load, setLabel and
            // setYutiandDrishti all index into them.
            naknames = clsAstroCalc.getNakNames();
            plnames = clsAstroCalc.getPlanetNames();
            rashinames = clsAstroCalc.getRashiNames();
            
            lblh1.Text = clsLanguage.getLanguageString("Sign");
            lblh2.Text = clsLanguage.getLanguageString("D:M:S");
            lblh3.Text = clsLanguage.getLanguageString("Drishti of");
            lblh5.Text = clsLanguage.getLanguageString("Yuti");
           
            lblh6.Text = clsLanguage.getLanguageString("Nak");
            lblh7.Text = clsLanguage.getLanguageString("Pad");

            load(lst);

        }

        private void load(List<Dictionary<string, string>> lst)
        {
            // lst must hold at least 13 entries. Index i is both the planet number and the lbl
            // name suffix, and grid rows are offset by one.
            for (int i = 0; i < 13; i++)
            {
                var dictplanetdata  = lst[i];

                int row = i + 1;
                Label lbl = (Label)FindByName("lbl" + i.ToString());
                lbl.Text = plnames[i];
                lbl.TextColor = clsGen.getPlanetColor(i.ToString());
                // The "Rashi" and "Nakshatra" values are parsed as numbers and used as array
                // indexes, so a non-numeric or out-of-range value throws.
                setLabel(rashinames[Convert.ToInt16(dictplanetdata["Rashi"])], row, 1, grid);
                setLabel(dictplanetdata["Degree"], i + 1, 2, grid);
                setLabel(naknames[Convert.ToInt16(dictplanetdata["Nakshatra"])], row, 5, grid);
                setLabel(dictplanetdata["Pad"], row, 6, grid);
                // Both helpers receive the whole list so they can relate planet i to every other
                // planet.
                int[] yutis = clsSignificators.getYuti(i, lst);
                int[] drishtis = clsSignificators.getDrishtionPl(i.ToString(), lst);
                setYutiandDrishti(yutis, row, 4, true);
                setYutiandDrishti(drishtis, row, 3, false);               
            }
        }

        private void setLabel(string str, int row, int col, Grid grid, bool addcolor = false, bool blnleftalign = false)
        {
            // The text always goes through the language lookup, so degree and pad strings are
            // looked up too.
            Label lbl = new Label() { HorizontalTextAlignment = TextAlignment.Center, Text = clsLanguage.getLanguageString(str) };
            if (blnleftalign)
            {
                lbl.HorizontalTextAlignment = TextAlignment.Start;
            }
            // With addcolor set, str must be a numeric planet index, and the looked-up text is
            // replaced by that planet's name.
            if (addcolor)
            {
                string planetname = plnames[Convert.ToInt16(str)];
                lbl.Text = planetname;
                lbl.TextColor = clsGen.getPlanetColor(str);
            }
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            grid.Children.Add(lbl);
        }

        private void setYutiandDrishti(int[] planets, int row, int col, bool isyuti)
        {
            GridLength len;
            if (isyuti == false)
            {
                len = col4.Width;
                // List.Remove drops only the first 0 found, and only drishti lists are filtered
                // this way.
                if (planets.Contains(0))
                {
                    var lstplanets = planets.ToList();
                    lstplanets.Remove(0);
                    planets = lstplanets.ToArray();
                }

            }
            else
            {
                len = col5.Width;
            }

            StackLayout stk = new StackLayout() { Orientation = StackOrientation.Horizontal };
            int totalLen = 0;
            foreach (int pl in planets)
            {
                Label lblY = new Label() { HorizontalTextAlignment = TextAlignment.Center, Text = plnames[pl] };
                lblY.TextColor = clsGen.getPlanetColor(pl);
                // Each name is allowed 30 units, so a strip of three planets needs 90. Columns
                // only ever grow, so across the 13 rows the longest strip sets the final width.
                totalLen = totalLen + 30;
                stk.Children.Add(lblY);
            }
            if (len.Value < totalLen)
            {
                if (isyuti == false)
                {
                    col4.Width = new GridLength(totalLen);
                }
                else
                {
                    col5.Width = new GridLength(totalLen);
                }
            }
            Grid.SetRow(stk, row);
            Grid.SetColumn(stk, col);
            grid.Children.Add(stk);


        }
    }
}
