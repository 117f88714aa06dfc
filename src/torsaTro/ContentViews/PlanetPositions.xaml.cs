/*
 * Fills a grid of planet positions from one dictionary per planet, each row showing sign, degree,
 * nakshatra-pad and the sign, nakshatra, sub and sub-sub lords, with each lord's significations
 * beside it. The constructor localizes the headers, loads names and calls loadppres. loadppres
 * first rebuilds the signification table and clears the previous dynamic cells, then adds labels
 * and stacks row by row. Every signification label is also kept in a shared list, so the
 * significators checkbox can show or hide them all and resize the columns. Both checkboxes raise
 * public events for the host and persist or flip app-wide settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.ContentViews
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlanetPositions : ContentView
    {
        /// <summary>
        /// Rows passed to the constructor; index i is the planet number and is laid out on grid row
        /// i + 1.
        /// </summary>
        List<Dictionary<string, string>> lstmain;
        public EventHandler showsymbols;
        public EventHandler showSignifications;
        /// <summary>
        /// Planet number (0 to 12) to its signification numbers; getsignificationandPlanet reads
        /// it, so it must be rebuilt before any cells are made.
        /// </summary>
        public Dictionary<int, int[]> dictsignification;
        /// <summary>
        /// Every signification label created so far, so one pass can set their visibility from the
        /// checkbox.
        /// </summary>
        List<Label> lstlblsignifications = new List<Label>();        
        string[] naknames;
        string[] plnames;
        string[] rashinames;
        /// <summary>
        /// Passed unchanged to clsSignificators and getsignificationandPlanet when significations
        /// are computed.
        /// </summary>
        public int rotate = 0;


        public PlanetPositions(List<Dictionary<string, string>> lst, string Title, bool showSignification = true)
        {
            InitializeComponent();



            lblName.Text = Title;
            lblName.TextColor = clsGen.headingColor;
            lblSignificators.Text = clsLanguage.getLanguageString("Significators");
            naknames = clsAstroCalc.getNakNames();
            plnames = clsAstroCalc.getPlanetNames();
            rashinames = clsAstroCalc.getRashiNames();
            lblh1.Text = clsLanguage.getLanguageString("Sign");
            lblh2.Text = clsLanguage.getLanguageString("D:M:S");
            lblh3.Text = clsLanguage.getLanguageString("Nak");
            lblh4.Text = clsLanguage.getLanguageString("RLrd");
            lblh7.Text = clsLanguage.getLanguageString("NL");
            lblh10.Text = clsLanguage.getLanguageString("SL");
            lblh13.Text = clsLanguage.getLanguageString("SSL");
            string s = clsLanguage.getLanguageString("Pos");
            string o = clsLanguage.getLanguageString("Owns");
            lblh5.Text = s;
            lblh6.Text = o;
            lblh8.Text = s;
            lblh9.Text = o;
            lblh11.Text = s;
            lblh12.Text = o;
            lblh14.Text = s;
            lblh15.Text = o;
            lstmain = lst;
            // Loads the rows before the checkbox state is decided; loadppres applies
            // chkboxSign.IsChecked to the labels it creates.
            loadppres(lst);
            // A set kund flag or the saved preference from chkboxSign_CheckedChanged turns
            // significators on even when the caller passed false.
            if (torsaTro.Pages.kund.blnCheckSignificator)
            {
                showSignification = true;
                chkboxSign.IsChecked = true;
            }
            else if (Preferences.Get("ppSignificatorCheck", false))
            {
                showSignification = true;
                chkboxSign.IsChecked = true;
            }
            if (!showSignification)
            {
                chkboxSign.IsVisible = false;
                lblSignificators.IsVisible = false;
            }
            if (torsaTro.Models.clsAppSettings.showunicodetext)
                chkboxSymb.IsChecked = true;
            else
                chkboxSymb.IsChecked = false;
            
            
        }




        /// <summary>
        /// Builds one entry per planet number 0 to 12, whatever the length of lst.
        /// </summary>
        private void getSignifications(List<Dictionary<string, string>> lst)
        {
            dictsignification = new Dictionary<int, int[]>();
            for (int i = 0; i < 13; i++)
                dictsignification.Add(i, clsSignificators.getSignificationPL(i, lst, rotate, false));

        }

        /// <summary>
        /// Shows the activity indicator, then waits briefly so it can appear before work begins.
        /// </summary>
        private async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            await Task.Delay(100);
        }

        private void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }


        /// <summary>
        /// Only children whose ClassId is not "NA" are removed, so cells marked "NA" in markup
        /// stay. Matches are copied to lists first so Children is not changed while it is being
        /// enumerated.
        /// </summary>
        private void removeGridChildern()
        {
            var lstlbl = grid.Children.OfType<Label>().Where(x => x.ClassId != "NA").ToList();
            var lststkl = grid.Children.OfType<StackLayout>().Where(x => x.ClassId != "NA").ToList();
            lstlbl.ForEach(x => grid.Children.Remove(x));
            lststkl.ForEach(x => grid.Children.Remove(x));
        }

        public async void loadppres(List<Dictionary<string, string>> lst)
        {
            

            // Significations must exist before getsignificationandPlanet looks them up below, and
            // old cells are cleared so a reload does not stack new cells on top of them.
            getSignifications(lst);
            removeGridChildern();

            for (int i=0;i<lst.Count;i++)
            {
                if (Models.clsAppSettings.ShowAllPlanets)
                {
                    // With ShowAllPlanets set, rows 10 to 12 take row9's height.
                    if (i == 10 || i == 11 || i == 12)
                    {
                        var p = row9.Height;
                        row10.Height = p;
                        row11.Height = p;
                        row12.Height = p;

                    }
                }

                // The planet-name label for row i is found by name, e.g. "lbl3" for i = 3.
                Label lbl = (Label)FindByName("lbl" + i.ToString());
                lbl.Text = plnames[i];
                lbl.TextColor = clsGen.getPlanetColor(i.ToString());
                Dictionary<string, string> dict = lst[i];                
                // Rashi and Nakshatra hold index numbers into the localized name arrays; grid row
                // is i + 1 because row 0 holds the headers.
                setLabel(rashinames[Convert.ToInt16(dict["Rashi"])], i + 1, 3, grid); // Sign
                setLabel(dict["Degree"], i + 1, 4, grid); // Degree
                setLabel(naknames[Convert.ToInt16(dict["Nakshatra"])] + "-" + dict["Pad"], i + 1, 5, grid, false, true); // Nadshatra-pad
                string signlord = dict["SignLord"];
                string nakshatralord = dict["NakshatraLord"];
                string subLord = dict["SubLord"];
                string subsublord = dict["SubSubLord"];

                if (i > 0)
                {
                    var stkl = (StackLayout)FindByName($"stkSigns{i}");
                    // Removes the previous marker label (ClassId "Rem"). All is used only to run
                    // Remove on each one; Remove returns true for each listed child, so the pass
                    // does not stop early.
                    stkl.Children.OfType<Label>().Where(x => x.ClassId == "Rem").ToList().All((x) => stkl.Children.Remove(x));
                    Label lbl1 = getSigns(dict);
                    stkl.Children.Add(lbl1);
                }

                if (i > 0)
                    setStack(getsignificationandPlanet(i.ToString(), lst, rotate), i + 1, 0, false);
                setWidhtofColumns();
                // Each lord fills three columns from its start column: name, "+" count, then the
                // rest, e.g. 6, 7, 8 for the sign lord.
                setStack(getsignificationandPlanet(signlord, lst, rotate), i + 1, 6);
                setStack(getsignificationandPlanet(nakshatralord, lst, rotate), i + 1, 9);
                setStack(getsignificationandPlanet(subLord, lst, rotate), i + 1, 12);
                setStack(getsignificationandPlanet(subsublord, lst, rotate), i + 1, 15);

                
            }
            lstlblsignifications.ForEach(x => x.IsVisible = chkboxSign.IsChecked);
        }

        private void setWidhtofColumns()
        {
            if (chkboxSign.IsChecked)
            {
                col7.Width = 25;
                col6.Width = 40;
                col10.Width = 25;
                col9.Width = 40;
                col13.Width = 25;
                col12.Width = 40;
                col16.Width = 25;
                col15.Width = 40;
                col17.Width = 25;
                col18.Width = 40;
                bv1.IsVisible = true;
                bv3.IsVisible = true;
                bv4.IsVisible = true;
                bv5.IsVisible = true;
                bv6.IsVisible = true;
                WidthRequest = 810;
            }
            else
            {
                var g = new GridLength(0);
                col6.Width = g;
                col7.Width = g;
                col10.Width = g;
                col9.Width = g;
                col13.Width = g;
                col12.Width = g;
                col16.Width = g;
                col15.Width = g;
                col17.Width = g;
                col18.Width = g;
                bv1.IsVisible = false;
                bv3.IsVisible = false;
                bv4.IsVisible = false;
                bv5.IsVisible = false;
                bv6.IsVisible = false;

                WidthRequest = 475;
            }

        }

        /// <summary>
        /// planame must be a planet number with an entry in dictsignification. Result is the name
        /// label, then "+" with element 0, then the non-zero rest. For {3,0,5,7} that is name,
        /// "+3", ",5", ",7": the separator becomes "," after index 1 even when that element is
        /// skipped. Number labels are also added to lstlblsignifications.
        /// </summary>
        public List<Label> getsignificationandPlanet(string planame, List<Dictionary<string, string>> lst, int rotate = 0, bool addrashi = false, bool visible = false)
        {
            List <Label> res = new List<Label>();
            int[] arrNumb = dictsignification.FirstOrDefault(x => x.Key == Convert.ToInt32(planame)).Value;
            Label l = GetLable(planame, Color.Black, true);
            res.Add(l);
            Label l1 = GetLable("+" + arrNumb[0].ToString(), Color.Black);
            res.Add(l1);
            lstlblsignifications.Add(l1);
            string sep = "";
            for (int i = 1; i < arrNumb.Count(); i++)
            {
                if (arrNumb[i] != 0)
                {
                    Label l2 = GetLable(sep + arrNumb[i].ToString(), Color.Black);
                    res.Add(l2);
                    lstlblsignifications.Add(l2);
                }
                sep = ",";
            }

            return res;
        }

        Label GetLable(string str,Color cl,bool addcolor=false)
        {
            // With addcolor, str is a planet number and the text becomes its name in its color.
            // Otherwise a small negative side margin packs the numbers close together.
            Label lbl = new Label() { VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, TextColor = cl, Text = clsLanguage.getLanguageString(str), };
            if (addcolor)
            {
                lbl.Text = plnames[Convert.ToInt32(str)];
                lbl.TextColor = clsGen.getPlanetColor(str);
            }
            else
                lbl.Margin = new Thickness(-2, 0, -2, 0);

            return lbl;
        }

        /// <summary>
        /// Text passes through getLanguageString. With addcolor, str must be a planet number and is
        /// replaced by that planet's name and color.
        /// </summary>
        void setLabel(string str, int row, int col, Grid grid, bool addcolor = false, bool blnleftalign = false)
        {
            Label lbl = new Label() { HorizontalTextAlignment = TextAlignment.Center, Text = clsLanguage.getLanguageString(str) };
            if (blnleftalign)
                lbl.HorizontalTextAlignment = TextAlignment.Start;
            if (addcolor)
            {
                string s = plnames[(short)Convert.ToInt16(str)];
                lbl.Text = s;
                lbl.TextColor = Gen_Classes.clsGen.getPlanetColor(str);
            }

            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            grid.Children.Add(lbl);



        }

        /// <summary>
        /// Builds the red marker label for a planet row. Width starts at 35 and gains 10 per flag
        /// set, so Retrograde plus Exalted gives 55. Combust is checked for presence first; the
        /// other keys must exist.
        /// </summary>
        Label getSigns(Dictionary<string, string> dict)
        {
            int wdth = 35;
            Label lblSign = new Label() { TextColor = Color.Red, ClassId = "Rem" };
            if (!String.IsNullOrEmpty(dict["Retrograde"]))
            {
                wdth += 10;
                lblSign.Text += "⁃";
            }
            if (!String.IsNullOrEmpty(dict["Deblitated"]))
            {
                wdth += 10;
                lblSign.Text += "✷";
            }
            if (dict.ContainsKey("Combust"))
            {
                if (!String.IsNullOrEmpty(dict["Combust"]))
                {
                    wdth += 10;
                    lblSign.Text += "☀";
                }
            }
            if (!String.IsNullOrEmpty(dict["Exalted"]))
            {
                wdth += 10;
                lblSign.Text += "＋";
            }
            
            // col1 only ever grows, so it fits the widest marker set seen.
            if (col1.Width.Value < wdth)
                col1.Width = new GridLength(wdth);
            return lblSign;
        }

        /// <summary>
        /// lst must hold at least two labels: lst[0] goes in col, lst[1] in col + 1, and any others
        /// share one horizontal stack in col + 2. With addplanet false, lst[0] is dropped and the
        /// columns stay the same.
        /// </summary>
        void setStack(List<Label> lst,int row, int col, bool addplanet = true)
        {
            if (addplanet)
                SetItemtoGrid(lst[0], row, col);
            
            SetItemtoGrid(lst[1], row, col+1);

            StackLayout stkSigns = new StackLayout() { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, Orientation = StackOrientation.Horizontal };
            for (int i=2;i<lst.Count();i++)
                stkSigns.Children.Add(lst[i]);

            SetItemtoGrid(stkSigns, row, col + 2);

        }
        void SetItemtoGrid(View element,int row, int col)
        {
            Grid.SetRow(element, row);
            Grid.SetColumn(element, col);
            grid.Children.Add(element);
        }

        /// <summary>
        /// Notifies the host, applies visibility to all signification labels, resizes columns and
        /// saves the state read back by the constructor.
        /// </summary>
        private void chkboxSign_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (showSignifications != null)
            {
                showSignifications(sender, e);
            }

            lstlblsignifications.ForEach(x => x.IsVisible = chkboxSign.IsChecked);
            setWidhtofColumns();
            Preferences.Set("ppSignificatorCheck", chkboxSign.IsChecked);
        }

        /// <summary>
        /// Lets the host drive the checkbox; the change handler then applies the new state.
        /// </summary>
        public void changeChecked(bool blnCheckValue) => chkboxSign.IsChecked = blnCheckValue;

        /// <summary>
        /// The global showunicodetext setting is flipped only when a showsymbols handler is
        /// attached, and that handler is called after the flip.
        /// </summary>
        private void chkboxSymb_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (showsymbols != null)
            {
                Models.clsAppSettings.showunicodetext = !Models.clsAppSettings.showunicodetext;
                showsymbols(sender, e);
            }

        }
    }
}
