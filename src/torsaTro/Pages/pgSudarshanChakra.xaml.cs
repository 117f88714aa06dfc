/*
 * Shows a Sudarshan Chakra page built from the birth data saved as JSON under the "bd" application
 * property, or from a default chart for the present moment. The data is passed to vbasic, and the
 * entry list in clsAstroCalc.lagnachart is then drawn three ways. A lagna chart in the style
 * chosen in clsAppSettings fills gridLagnaChart. Two rings of twelve cells show sign numbers and
 * planet abbreviations, counted from the Sun's rashi and from the Moon's rashi. griddetails lists
 * the lagna, Sun and Moon. setData() redraws all of it on first appearance, on each size change of
 * SunchartGrid and from Quickshow_ChangeData, so the parts that add views clear the old ones
 * first.
 */
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgSudarshanChakra : ContentPage
    {
        /// <summary>
        /// Set after the first OnAppearing so a return to the page does not redraw; later redraws
        /// come from SizeChanged or Quickshow_ChangeData.
        /// </summary>
        bool appear = false;
        /// <summary>
        /// Short planet names, indexed by the planet number strings of the chart entries and shown
        /// in the ring cells.
        /// </summary>
        string[] arrplanets;
        string[] arrRashi;

        string[] arrnak;
        /// <summary>
        /// Full planet names; index 0 labels the lagna row, 1 the Sun row and 2 the Moon row, and
        /// the lord number strings index it too.
        /// </summary>
        string[] arrplFull;
        public pgSudarshanChakra()
        {
            InitializeComponent();
            arrplanets = clsAstroCalc.getPlanetNames(true);
            arrRashi = clsAstroCalc.getRashiNames(true);
            arrnak = clsAstroCalc.getNakNamesFull();
            arrplFull = clsAstroCalc.getPlanetNames();
            clsGen.CurrentPage = "pgSudarshanChakra";
            // The first appearance comes before layout; once the ring has its size it is drawn again.
            SunchartGrid.SizeChanged += (s, e) => setData();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (appear == false)
            {
                setData();
                appear = true;
            }
        }

        public void setData()
        {
            torsatro bd = null;
            if (clsGen.CheckPropertiesContains("bd"))
            {
                bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
            }
            // With no saved chart, one is built for the present moment at fixed coordinates and
            // time zone, with the transit fields set to the same values and the ayanamsha and
            // rahu/ketu options taken from the app settings.
            if (bd == null)
            {
                bd = new torsatro();
                DateTime dt = DateTime.Now;
                bd.Date = dt.Day.ToString();
                bd.Month = dt.Month.ToString();
                bd.Year = dt.Year.ToString();
                bd.Hour = dt.Hour.ToString();
                bd.Minutes = dt.Minute.ToString();
                bd.Seconds = dt.Second.ToString();
                bd.Lattitude = "28.40N";
                bd.Longitude = "77.13E";
                bd.TimeZone = "5.30";
                bd.ayanmasa = clsAppSettings.Ayanamsha;
                bd.rahuketu = clsAppSettings.rahuketu;
                bd.WarTimeHour = 0;
                bd.WarTimeMin = 0;
                bd.WartimeSign = "0";
                bd.TransitDate = dt.Day.ToString();
                bd.TransitMonth = dt.Month.ToString();
                bd.TransitYear = dt.Year.ToString();
                bd.TransitHour = dt.Hour.ToString();
                bd.TransitMinutes = dt.Minute.ToString();
                bd.TransitSeconds = dt.Second.ToString();
                bd.TransitLattitude = "28.40N";
                bd.TransitLongitude = "77.13E";
                bd.TransitTimeZone = "5.30";
            }
            vbasic.SetValues(bd);

            // Height and Width are -1 until the page has been laid out; SizeChanged calls this again
            // with the real size.
            var fsize = SunchartGrid.Height;
            var width = SunchartGrid.Width;

            // line1 ends at the bottom-right corner, and line2 starts on the bottom edge and ends
            // on the right edge, so both follow the grid's current size.
            line1.Y2 = fsize;
            line1.X2 = width;
            line2.X2 = width;
            line2.Y1 = fsize;

            string warsign = "";
            var lagnachart = clsAstroCalc.lagnachart;

            // The previous chart control is removed so a redraw replaces it instead of adding a
            // second one.
            gridLagnaChart.Children.Clear();

            var sz = gridLagnaChart.Height;
            var szW = gridLagnaChart.Width;

            // The first entry of the list is taken as the lagna, and its 0-based Rashi is raised
            // by one for the northern chart.
            var diamondLagna = lagnachart[0];
            // Both lookups take the entry whose "Planets" string is the planet index. If nothing
            // matches, FirstOrDefault gives null and the Rashi lookup below throws.
            var diamondMoon = lagnachart.FirstOrDefault(x => x["Planets"] == "2");
            var diamondSun = lagnachart.FirstOrDefault(x => x["Planets"] == "1");


            // Only one chart control is added; a style other than these three leaves
            // gridLagnaChart empty.
            if (clsAppSettings.ChartStyle == chartstyle.Northern)
            {
                NorthChart1 ucnorth = new NorthChart1(lagnachart, Convert.ToInt32(diamondLagna["Rashi"]) + 1, warsign, false, szW, szW, Tooltype.lagnachart, true, false);
                gridLagnaChart.Children.Add(ucnorth);
            }
            else if (clsAppSettings.ChartStyle == chartstyle.South)
            {
                SouthChart sc = new SouthChart(lagnachart, warsign, Tooltype.lagnachart, true);
                gridLagnaChart.Children.Add(sc);
            }
            else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
            {
                BanglaChart bngla = new BanglaChart(lagnachart, warsign, Tooltype.lagnachart);
                gridLagnaChart.Children.Add(bngla);
            }

            // Rashi values are 0-based, so adding one gives the 1 to 12 sign number; a Moon with
            // Rashi "3" starts the Moon ring at sign 4.
            var RashinoM = Convert.ToInt32(diamondMoon["Rashi"]) + 1;
            var RashinoS = Convert.ToInt32(diamondSun["Rashi"]) + 1;

            SetRashinos("SR",RashinoS);
            SetRashinos("MR", RashinoM);

            setData(lagnachart, RashinoM, "M");
            setData(lagnachart, RashinoS, "S");
            // Rows 1 to 3 of griddetails hold lagna, Sun and Moon, with row 0 being the header.
            // The plno argument indexes arrplFull and picks the colour. The labels of an earlier
            // call are removed first, so a reload does not stack them in the same cells.
            griddetails.Children.Where(x => Grid.GetRow(x) > 0).ToList().ForEach(x => griddetails.Children.Remove(x));
            setDetailsofPlanets(1, diamondLagna,0);
            setDetailsofPlanets(2, diamondSun,1);
            setDetailsofPlanets(3, diamondMoon,2);
        }


        /// <summary>
        /// Fills one row of griddetails from a chart entry: the name from plno, then the rashi
        /// name, rashi lord, degree text, sign lord, nakshatra with pad, and nakshatra lord, with
        /// each index parsed from the entry's strings. The header labels are reset to the current
        /// language strings on every call.
        /// </summary>
        private void setDetailsofPlanets(int row, Dictionary<string, string> dict,int plno)
        {
            lbl1.Text = clsLanguage.getLanguageString("Pl");
            lbl2.Text = clsLanguage.getLanguageString("Rashi");
            lbl3.Text = clsLanguage.getLanguageString("RL");
            lbl4.Text = clsLanguage.getLanguageString("D:M:S");
            lbl6.Text = clsLanguage.getLanguageString("SL");
            lbl5.Text = clsLanguage.getLanguageString("Nak");
            lbl7.Text = clsLanguage.getLanguageString("NL");

            var naknul = dict["Nakshatra"];
            var nakLord = dict["NakshatraLord"];
            var SignLord = dict["SignLord"];
            var Rashilord = dict["RL"];
            Label lblplname = new Label() { Text = arrplFull[plno] };
            lblplname.TextColor = clsGen.getPlanetColor(plno);
            addLabeltoGrid(lblplname,row,0);

            Label lbl01 = new Label { Text = arrRashi[Convert.ToInt32(dict["Rashi"])] };
            addLabeltoGrid(lbl01, row, 1);

            Label lbl02 = new Label { Text = arrplFull[Convert.ToInt32(Rashilord)] };
            addLabeltoGrid(lbl02, row, 2);

            Label lbl03 = new Label { Text = dict["Degree"] };
            addLabeltoGrid(lbl03, row, 3);

            Label lbl04 = new Label { Text = arrplFull[Convert.ToInt32(SignLord)] };
            // The colour is looked up from the lord's number string here, while the name column
            // passes the int plno.
            lbl04.TextColor = clsGen.getPlanetColor(SignLord);
            addLabeltoGrid(lbl04, row, 4);

            // Nakshatra and pad are joined with a hyphen: nakshatra index 4 with pad "2" shows the
            // fifth name followed by "-2".
            Label lbl05 = new Label { Text = arrnak[Convert.ToInt32(naknul)] +"-"+ dict["Pad"] };
            addLabeltoGrid(lbl05, row, 5);

            Label lbl06 = new Label { Text = arrplFull[Convert.ToInt32(nakLord)] } ;
            lbl06.TextColor = clsGen.getPlanetColor(nakLord);
            addLabeltoGrid(lbl06, row, 6);
        }

        private void addLabeltoGrid(Label lbl,int row,int col)
        {
            Grid.SetColumn(lbl, col);
            Grid.SetRow(lbl, row);
            griddetails.Children.Add(lbl);
        }

        /// <summary>
        /// Writes twelve consecutive sign numbers into lbl{prefix}1 to lbl{prefix}12, wrapping
        /// after 12; a start of 11 gives 11, 12, 1, 2 and so on up to 10. A start above 12 is
        /// reduced only once, by 12.
        /// </summary>
        private void  SetRashinos(string lblprefix,int rashino)
        {
            try
            {
                for (int i = 1; i <= 12; i++)
                {
                    if (rashino > 12)
                        rashino = rashino - 12;
                    Label lbltemp = (Label)FindByName("lbl" + lblprefix + i.ToString());
                    lbltemp.Text = rashino.ToString();
                    rashino = rashino + 1;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Fills the twelve FlexLayouts flx{prefix}1 to flx{prefix}12 of one ring. Cell i holds the
        /// entries whose 0-based Rashi is staringindex+i-2, wrapping after 12. With staringindex 5,
        /// cell 1 takes Rashi "4", cell 8 takes Rashi "11" and cell 9 takes Rashi "0".
        /// </summary>
        private void setData(List<Dictionary<string, string>> lst, int staringindex, string flexprefix)
        {
            var cnt = lst.Count;
            for (int i = 1; i <= 12; i++)
            {
                if (staringindex > 12)
                    staringindex = staringindex - 12;
                var lsttemp = lst.Where(px => px["Rashi"] == (staringindex - 1).ToString()).ToList();

                var lstplanets = new List<string>();
                lsttemp.ForEach(xp =>
                {
                    lstplanets.Add(xp["Planets"]);
                });
                // Entry "0" is left out of the ring; List.Remove takes out only its first
                // occurrence.
                if (lstplanets.Contains("0"))
                    lstplanets.Remove("0");


                FlexLayout flxtemp = (FlexLayout)FindByName("flx" + flexprefix + i.ToString());
                flxtemp.Children.Clear();
                foreach (var itm in lstplanets)
                {
                    // Planet numbers 10, 11 and 12 are not drawn in the rings.
                    if (itm == "10" || itm == "12" || itm == "11")
                        continue;

                    Label lbl = new Label() { Text = arrplanets[Convert.ToInt16(itm)] };
                    lbl.TextColor = clsGen.getPlanetColor(itm);
                    // Each label keeps "Rem" in ClassId and its planet number string in StyleId.
                    lbl.ClassId = "Rem";
                    lbl.StyleId = itm;
                    lbl.Margin = new Thickness(2, 0);
                    flxtemp.Children.Add(lbl);
                }
                staringindex = staringindex + 1;
            }
        }

        /// <summary>
        /// Reloads the whole page from the saved birth data through setData().
        /// </summary>
        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }
    }
}
