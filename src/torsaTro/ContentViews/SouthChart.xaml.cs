using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.ContentViews
{
    /// <summary>
    /// depends upon real transit values not planet values, 
    /// as both planet and houses are in separate rows 
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SouthChart : ContentView
    {
        // to get image data to enable sharing this as an image
        public delegate void DrawImageHandler(Action<byte[]> action);
        public DrawImageHandler OnDrawing;
        public bool useSmallFont = false; 
        string[] arrplnts;
        bool plotsymbols = false; 
        public SouthChart(List<Dictionary<string, string>> lst,
            string Heading = "", Gen_Classes.Tooltype charttype = Gen_Classes.Tooltype.lagnachart, bool smallfont = false)
        {
            InitializeComponent();
            useSmallFont = smallfont;
            lblTransitChart.TextColor = Gen_Classes.clsGen.headingColor;

            if (charttype == Gen_Classes.Tooltype.lagnachart)
            {
                // plotsymbols is true only when the first row has a Rashi of 0 or more; lst must
                // hold at least one row, and that Rashi must parse as an integer.
                plotsymbols = Convert.ToInt32(lst[0]["Rashi"]) > -1 ? true : false; 
            }else
            if (charttype == Gen_Classes.Tooltype.LagnaChartDetailed)
            {
                plotsymbols = Convert.ToInt32(lst[0]["Rashi"]) > -1 ? true : false;
                this.WidthRequest = App.ScreenWidth;
            }
            if (!string.IsNullOrEmpty(Heading))
                lblTransitChart.Text = Heading;
            else lblTransitChart.IsVisible = false;
            arrplnts = AstroClasses.clsAstroCalc.getPlanetNames(true);
            LoadChart(lst);
        }

        /// <summary>
        /// For plotting navamsa and chandra values which do not have their own house values
        /// </summary>
        /// <param name="lst">basic chart dictionary list</param>
        /// <param name="lstNav">Navamsa list if already extracted</param>
        /// <param name="bd">Birth Data important if there is no navamsa values</param>
        /// <param name="Heading">Chart Heading</param>
        /// <param name="charttype">Chart Type</param>
        /// <param name="smallfont">small font for android only</param>

        public SouthChart(List<Dictionary<string, string>> lst, 
            List<Dictionary<string, string>> lstNav,
            Models.torsatro bd,
         string Heading = "", Gen_Classes.Tooltype charttype = Gen_Classes.Tooltype.lagnachart, bool smallfont = false, int navOrMoon = 0)
        {
            InitializeComponent();
            useSmallFont = smallfont;
            lblTransitChart.TextColor = Gen_Classes.clsGen.headingColor;

            if (charttype == Gen_Classes.Tooltype.lagnachart)
            {
                plotsymbols = Convert.ToInt32(lst[0]["Rashi"]) > -1 ? true : false;
            }
            else
            if (charttype == Gen_Classes.Tooltype.LagnaChartDetailed)
            {
                plotsymbols = Convert.ToInt32(lst[0]["Rashi"]) > -1 ? true : false;
                this.WidthRequest = App.ScreenWidth;
            }
            if (!string.IsNullOrEmpty(Heading))
                lblTransitChart.Text = Heading;
            else lblTransitChart.IsVisible = false;
            arrplnts = AstroClasses.clsAstroCalc.getPlanetNames(true);
            AstroClasses.clsAstroCalc cs = new AstroClasses.clsAstroCalc();

            // A null or empty lstNav is rebuilt from bd, so bd is needed only when no list is
            // passed in.
            if (lstNav == null || lstNav.Count <= 0)
            {
                lstNav = new List<Dictionary<string, string>>();
                if (navOrMoon == 0)
                    lstNav = cs.getNavamsaValues(bd, Gen_Classes.clsGen.getselectLangIndex(), 0);
                else
                    lstNav = cs.getMoonValues(bd, Gen_Classes.clsGen.getselectLangIndex(), 0);
            }

            string val = "Planets"; 
            // Navamsa rows keep the planet under "Planets" and moon rows under "Planet".
            if (navOrMoon == 1)
                val = "Planet"; 
            // cpy holds copies of the caller's rows, so the loop does not overwrite House, Rashi
            // and Rashi_Name in the lagna chart passed in.
            List<Dictionary<string, string>> cpy = lst.Select(x => new Dictionary<string, string>(x)).ToList();
            foreach (Dictionary<string, string> item in cpy)
            {
                // the other houses
                string planet = item["Planets"];
               
                // Contains does a substring match, so a planet value that sits inside another
                // value can match the wrong row. Planets missing from lstNav keep their original
                // sign.
                if (lstNav != null && lstNav.Any(x => x[val].Contains(planet))) // case ketu is not found in navamsa sometimes
                {
                    Dictionary<string, string> lstrashi = lstNav.Where(x => x[val].Contains(planet)).FirstOrDefault();
                    if (lstrashi != null)
                    {
                        string house = lstrashi["House"];
                        string rashi = lstrashi["Rashi"];
                        string rashiname = lstrashi["Rashi_Name"];
                        item["House"] = house;
                        item["Rashi"] = rashi;
                        item["Rashi_Name"] = rashiname;
                    }
                }
            }
            LoadChart(cpy);
        }
        

        private void LoadChart(List<Dictionary<string, string>> lst)
        {
            // the main logic 
            for (int i = 0; i < 12; i++)
            {
                // Rashi is matched as a string, so only values written exactly "0" to "11" land in
                // a box; anything else, including "-1", is never plotted.
                List<Dictionary<string, string>> lstbasic = lst.Where(px => px["Rashi"] == i.ToString()).ToList();
                List<string> lstplanets = new List<string>();

                lstbasic.ForEach(xp =>
                {
                    lstplanets.Add(xp["Planets"]);
                });

                // now loading chart boxes
                try
                {
                    if (lstplanets.Count > 0)
                        setPlanets(i + 1, lstplanets.ToArray());
                }
                catch (Exception) { }
            }



        }
        
        private void setPlanets(int i, string[] arr)
        {
            // Boxes are looked up by the x:Name "flx" + number; numbers 1 to 12 must match the
            // FlexLayouts in the XAML, else the cast yields null and adding a child throws.
            FlexLayout flx =(FlexLayout) this.FindByName("flx" + i.ToString());
            foreach (var item in arr)
            {
                // Each Planets value is read as an integer index into arrplnts; a non-numeric
                // value or one outside that array throws and empties the rest of this box.
                Label lblplnt = new Label { Text = arrplnts[Convert.ToInt32(item)] };
                  
                lblplnt.Margin = new Thickness(2, 0, 2, -5);
                lblplnt.TextColor =  Gen_Classes.clsGen.getPlanetColor(item); 
                if (useSmallFont)
                    lblplnt.FontSize = 12;
                flx.Children.Add(lblplnt);
            }

        }


    }
}
