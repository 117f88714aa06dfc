/*
 * Computes four nested levels of period tables once from the chart data held in clsAstroCalc, and
 * renders one level at a time into fixed named labels, numbered 1 to 9 for each column. The shared
 * fields mahaDasha, antarDasha, pratyantarDasha and sookshamDasha hold the tables, and mdindex,
 * antrindex and pantarindex select the parent rows. currentPlottedDasha picks which level
 * PlotDasha draws after it clears the view, and btnNext_Click moves these indices forward before
 * redrawing. Each planet cell also gets extra layouts built from the lagnachart rows, shaped by
 * the check boxes and radio buttons. Rows whose date range holds the birth date or today's date
 * are highlighted.
 */
using AstroClass;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace torsaTro.ContentViews
{
    public partial class DashaView : ContentView
    {
        /// <summary>
        /// Must run before any Plot method, because it fills every table and lookup field they
        /// read: the four period arrays, the planet sequence, the planet names and the lagnachart
        /// rows.
        /// </summary>
        private void getDashaResult()
        {
            AstroClass.Dasavimyogini KD = new AstroClass.Dasavimyogini(
                clsAstroCalc.pp,
                clsAstroCalc.ppF2,
                clsAstroCalc.varga,
                clsAstroCalc.currentBirthdta.Date,
                clsAstroCalc.currentBirthdta.Month,
                clsAstroCalc.currentBirthdta.Year,
                clsAstroCalc.pp[3]
                );

            bd = clsAstroCalc.currentBirthdta;
            // KD_Vimshottari fills the kd_ arrays on KD, so it has to run before they are copied
            // into the fields below.
            KD.KD_Vimshottari();

            mahaDasha = KD.kd_Maha;
            antarDasha = KD.kd_ANTAR;
            pratyantarDasha = KD.kd_Pratya;
            sookshamDasha = KD.kd_Sooksh;
            DashaPlSeq = Dasavimyogini.PlanetSeq;
            PlNames = clsAstroCalc.getPlanetNames();
            lst = clsAstroCalc.lagnachart;
            // getSignifications runs after lst and PlNames are assigned.
            getSignifications();
            // JSON copies of the four tables are stored under these keys, but the plot methods
            // read the in-memory arrays, not these properties.
            Application.Current.Properties["MahaDasha"] = JsonConvert.SerializeObject(mahaDasha);
            Application.Current.Properties["AntarDasha"] = JsonConvert.SerializeObject(antarDasha);
            Application.Current.Properties["PratyantarDasha"] = JsonConvert.SerializeObject(pratyantarDasha);
            Application.Current.Properties["SookshamDasha"] = JsonConvert.SerializeObject(sookshamDasha);
        }

        /// <summary>
        /// currentPlottedDasha set to -1 matches none of PlotDasha's level branches, so the next
        /// redraw falls through to the top-level table with every index at 0.
        /// </summary>
        private void reInitialzevales()
        {
            mdindex = 0;
            antrindex = 0;
            pantarindex = 0;
            sookshmantr = 0;
            currentPlottedDasha = -1;
            clickedPlanetIndex = -1;
        }

        /// <summary>
        /// Draws the top-level table. Each row's start date is the previous row's end date, so the
        /// dates form one unbroken chain that begins at birth.
        /// </summary>
        private void PlotMahaDasha()
        {
            frmMD.IsVisible = true;
            reInitialzevales();
            setHeading(1);
            string[,] MD = mahaDasha;
            // The first row starts at the birth date, built from its day, month and year parts
            // joined with hyphens. This code does not zero-pad them, unlike the later dd-MM-yyyy
            // dates.
            string prvDt = bd.Date + "-" + bd.Month + "-" + bd.Year;
            int j = MD.GetLength(0);
            for (int i = 0; i < j; i++)
            {
                // The final row of MD is never drawn. With 10 rows, only rows 0 to 8 fill labels 1
                // to 9, which matches the nine labels clearAllTextBoxes clears.
                if (i < j - 1)
                {

                    int plindex = getDashaPLName(Convert.ToInt16(MD[i, 0]));
                    FindtbAndSetText("MD" + (i + 1).ToString(), GetPlnameWithSignification(plindex, "stakMD" + (i + 1).ToString()), true, true);
                    FindtbAndSetText("Start" + (i + 1).ToString(), prvDt);
                    string temppreDate = prvDt;
                    // The end date of this row becomes the start date of the next one. Keeping the
                    // old value in temppreDate lets both highlight checks see this row's full
                    // range.
                    prvDt = Convert.ToDateTime(MD[i, 1]).ToString("dd-MM-yyyy");
                    HeighlightDOB(temppreDate, prvDt, i + 1);
                    HeighlightCurrent(temppreDate, prvDt, i + 1);
                    FindtbAndSetText("End" + (i + 1).ToString(), prvDt);
                }
            }
        }

        /// <summary>
        /// Draws the sub-periods of mahadasha row index. The same parent planet is repeated in
        /// every MD cell, so each row shows its full parent chain.
        /// </summary>
        private void PlotAntarDasha(int index)
        {
            frmMD.IsVisible = true;
            frmAD.IsVisible = true;
            lblHAD.IsVisible = true;
            colAD.Width = new GridLength(65);
            setHeading(2);
            string[,,] AD = antarDasha;
            int k1 = AD.GetLength(1);

            int plindex = getDashaPLName(Convert.ToInt16(mahaDasha[index, 0]));
            // The first sub-period of the first top-level row gets "-" as its start. The highlight
            // methods read this as DateTime.MinValue, an open start. For any other row, the
            // previous top-level end date is used.
            string prvDt = index == 0 ? "-" : Convert.ToDateTime(mahaDasha[index - 1, 1]).ToString("dd-MM-yyyy");
            for (int j = 0; j < k1; j++)
            {
                FindtbAndSetText("MD" + (j + 1).ToString(), GetPlnameWithSignification(plindex, "stakMD" + (j + 1).ToString()), true, true);
                int adplindex = getDashaPLName(Convert.ToInt16(AD[index, j, 0]));
                FindtbAndSetText("AD" + (j + 1).ToString(), GetPlnameWithSignification(adplindex, "stakAD" + (j + 1).ToString()), true, true);
                FindtbAndSetText("Start" + (j + 1).ToString(), prvDt);
                string temppreDate = prvDt;
                prvDt = Convert.ToDateTime(AD[index, j, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(temppreDate, prvDt, j + 1);
                HeighlightCurrent(temppreDate, prvDt, j + 1);
                FindtbAndSetText("End" + (j + 1).ToString(), prvDt);

            }
        }

        /// <summary>
        /// Reads the selected parent rows from the mdindex and antrindex fields, not from its
        /// parameter. Those fields must already point at valid rows of antarDasha.
        /// </summary>
        private void PlotPrtyAntarDasha(int index)
        {
            frmAD.IsVisible = true;
            frmMD.IsVisible = true;
            frmPD.IsVisible = true;
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            setHeading(3);
            string[, , ,] PD = pratyantarDasha;
            int k1 = PD.GetLength(1);
            int plindex = getDashaPLName(Convert.ToInt16(mahaDasha[mdindex, 0]));
            int adplindex = getDashaPLName(Convert.ToInt16(antarDasha[mdindex, antrindex, 0]));
            // The first row's start date comes from periodStart for the selected parent rows.
            // Later rows chain from each previous end date.
            string prvDt = periodStart(mdindex, antrindex);
            for (int j = 0; j < k1; j++)
            {
                FindtbAndSetText("MD" + (j + 1).ToString(), GetPlnameWithSignification(plindex, "stakMD" + (j + 1).ToString()), true, true);
                FindtbAndSetText("AD" + (j + 1).ToString(), GetPlnameWithSignification(adplindex, "stakAD" + (j + 1).ToString()), true, true);
                int pdplindex = getDashaPLName(Convert.ToInt16(PD[mdindex, antrindex, j, 0]));
                FindtbAndSetText("PD" + (j + 1).ToString(), GetPlnameWithSignification(pdplindex, "stakPD" + (j + 1).ToString()), true, true);
                FindtbAndSetText("Start" + (j + 1).ToString(), prvDt);
                string temppreDate = prvDt;
                prvDt = Convert.ToDateTime(PD[mdindex, antrindex, j, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(temppreDate, prvDt, j + 1);
                HeighlightCurrent(temppreDate, prvDt, j + 1);
                FindtbAndSetText("End" + (j + 1).ToString(), prvDt);

            }
        }

        /// <summary>
        /// Draws the deepest level for the parent rows chosen by mdindex, antrindex and
        /// pantarindex. It repeats all three parent planets on each row, with each in its own
        /// column.
        /// </summary>
        private void PlotSooksham(int index)
        {
            frmAD.IsVisible = true;
            frmMD.IsVisible = true;
            frmPD.IsVisible = true;
            frmSD.IsVisible = true;
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            lblHSD.IsVisible = true;
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            // These three columns are widened to 65 for this level. PlotDasha's CollapsedAllCol
            // call runs before every redraw.
            colSD.Width = new GridLength(65);

            setHeading(4);
            string[, , , ,] SD = sookshamDasha;
            int k1 = SD.GetLength(1);
            int plindex = getDashaPLName(Convert.ToInt16(mahaDasha[mdindex, 0]));
            int adplindex = getDashaPLName(Convert.ToInt16(antarDasha[mdindex, antrindex, 0]));
            int pdplindex = getDashaPLName(Convert.ToInt16(pratyantarDasha[mdindex, antrindex, pantarindex, 0]));
            string prvDt = periodStart(mdindex, antrindex, pantarindex);
            for (int j = 0; j < k1; j++)
            {
                FindtbAndSetText("MD" + (j + 1).ToString(), GetPlnameWithSignification(plindex, "stakMD" + (j + 1).ToString()), true, true);
                FindtbAndSetText("AD" + (j + 1).ToString(), GetPlnameWithSignification(adplindex, "stakAD" + (j + 1).ToString()), true, true);
                FindtbAndSetText("PD" + (j + 1).ToString(), GetPlnameWithSignification(pdplindex, "stakPD" + (j + 1).ToString()), true, true);
                int sdplindex = getDashaPLName(Convert.ToInt16(SD[mdindex, antrindex, pantarindex, j, 0]));
                FindtbAndSetText("SD" + (j + 1).ToString(), GetPlnameWithSignification(sdplindex, "stakSD" + (j + 1).ToString()), true, true);
                FindtbAndSetText("Start" + (j + 1).ToString(), prvDt);
                string temppreDate = prvDt;
                prvDt = Convert.ToDateTime(SD[mdindex, antrindex, pantarindex, j, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(temppreDate, prvDt, j + 1);
                HeighlightCurrent(temppreDate, prvDt, j + 1);
                FindtbAndSetText("End" + (j + 1).ToString(), prvDt);
            }

        }

        /// <summary>
        /// Parses both range ends as midnight dates and checks two dates against them. A range
        /// holding the birth date gets the default rectangle. A range holding today gets the
        /// "heightlightrect1" rectangle.
        /// </summary>
        private void HeighlightDOB(string tbStart, string tbEnd, int i)
        {
            DateTime dt = DateTime.Now;
            DateTime tstart = tbStart == "-" ? DateTime.MinValue : clsGen.converttoDatetime(tbStart, "0:0:0");
            DateTime tend = clsGen.converttoDatetime(tbEnd, "0:0:0");
            // The birth date is built from bd's year, month and day fields, so the time of birth
            // plays no part in the comparison.
            if (clsGen.dateFallsBetween(new DateTime(Convert.ToInt16(bd.Year), Convert.ToInt16(bd.Month), Convert.ToInt16(bd.Date)), tstart, tend))
            {
                addremoveRectangle(i);
            }
            // Today is formatted and then parsed back at midnight, so the time of day is dropped
            // before it is compared with the midnight range ends.
            if (clsGen.dateFallsBetween(clsGen.converttoDatetime(dt.ToString("dd-MM-yyyy"), "0:0:0"), tstart, tend))
            {
                addremoveRectangle(i, "heightlightrect1");
            }
        }

        /// <summary>
        /// Repeats only the today check from HeighlightDOB, using the same "-" to DateTime.MinValue
        /// rule for an open start.
        /// </summary>
        private void HeighlightCurrent(string tbStart, string tbEnd, int i)
        {
            DateTime dt = DateTime.Now;
            DateTime tstart = tbStart == "-" ? DateTime.MinValue : clsGen.converttoDatetime(tbStart, "0:0:0");
            DateTime tend = clsGen.converttoDatetime(tbEnd, "0:0:0");
            if (clsGen.dateFallsBetween(clsGen.converttoDatetime(dt.ToString("dd-MM-yyyy"), "0:0:0"), tstart, tend))
            {
                addremoveRectangle(i, "heightlightrect1");
            }
        }

        /// <summary>
        /// Clears labels, tagged child layouts and rectangles, and collapses the extra columns
        /// before drawing. Without this, leftovers from a deeper level would stay on screen.
        /// </summary>
        private void PlotDasha()
        {            
            clearAllTextBoxes();
            ClearstackChilderns();
            clearAllRectangle();
            CollapsedAllCol();
            // Level 0 shows the sub-periods of mdindex. Level 1 shows the next level under mdindex
            // and antrindex. Level 2 shows the deepest level. Any other value, such as -1, draws
            // the top-level table.
            if (currentPlottedDasha == 0)
                PlotAntarDasha(mdindex);
            else
            if (currentPlottedDasha == 1)
                PlotPrtyAntarDasha(antrindex);
            else
            if (currentPlottedDasha == 2)
                PlotSooksham(pantarindex);
            else
                PlotMahaDasha();
        }

        /// <summary>
        /// Resets the padding and clears the background as well as the text, so a cleared cell
        /// loses any WhiteSmoke fill left by the array overload.
        /// </summary>
        private void FindtbAndSetText(string postfix, string text)
        {
            Label lb = (Label)this.FindByName("lbl" + postfix);
            lb.Text = text;
            lb.Padding = new Thickness(5);
            lb.BackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// text[0] is the shown name and text[1] is the planet index text. A non-empty index gives
        /// a WhiteSmoke background, and with addcolor it also gives a planet color and a top margin
        /// of 3.
        /// </summary>
        private void FindtbAndSetText(string postfix, string[] text, bool addcolor, bool blnbold = false)
        {
            Label lb = (Label)this.FindByName("lbl" + postfix);
            lb.Text = text[0];
            lb.Padding = new Thickness(5);
            if (addcolor && !string.IsNullOrEmpty(text[1]))
            {
                lb.Margin = new Thickness(0, 3, 0, 0);
                lb.TextColor = clsGen.getPlanetColor(text[1]);
            }
            if (!string.IsNullOrEmpty(text[1]))
                lb.BackgroundColor = Color.WhiteSmoke;
            else lb.BackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Blanks labels 1 to 9 for each of the four prefixes in lblnames, using the plain
        /// overload, which also resets their backgrounds.
        /// </summary>
        private void clearAllTextBoxes()
        {
            for (int i = 0; i < 4; i++)
            {
                string lblname = lblnames[i];
                for (int j = 1; j < 10; j++)
                {
                    FindtbAndSetText(lblname + j.ToString(), "");
                }
            }
        }

        /// <summary>
        /// At level 2 the indices roll over like an odometer. For example, md=3, ad=8, pd=8 becomes
        /// md=4, ad=0, pd=0. After md=8, ad=8, pd=8, all three wrap to 0.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // At level -1, none of the branches below match, so the click just redraws the
            // top-level table.
            if (currentPlottedDasha < 3)
            {
                if (currentPlottedDasha == 2)
                {
                    if (pantarindex < 8)
                    {
                        pantarindex++;
                    }
                    else
                    {
                        if (antrindex < 8)
                        {
                            antrindex++;
                            pantarindex = 0;
                        }
                        else
                        {
                            if (mdindex < 8)
                            {
                                mdindex++;
                                antrindex = 0;
                                pantarindex = 0;
                            }
                            else
                            {
                                mdindex = 0;
                                antrindex = 0;
                                pantarindex = 0;
                            }
                        }
                    }
                }
                if (currentPlottedDasha == 1)
                {
                    if (antrindex < 8)
                    {
                        antrindex++;
                    }
                    else
                    {
                        // The bound here is 9, not 8 as at level 2. So from antrindex 8, mdindex
                        // can step up to 9 before it wraps to 0.
                        if (mdindex < 9)
                        {
                            mdindex++;
                            antrindex = 0;
                        }
                        else
                        {
                            antrindex = 0;
                            mdindex = 0;
                        }
                    }
                }
                // At level 0, mdindex cycles through 0 to 9 and then wraps to 0.
                if (currentPlottedDasha == 0)
                {
                    if (mdindex < 9)
                    {
                        mdindex++;
                    }
                    else
                    {
                        mdindex = 0;
                    }
                }
                PlotDasha();
            }
        }

        /// <summary>
        /// Looks up the planet's NakshatraLord and SubLord in the lagnachart and adds the matching
        /// layouts to the stack named stackname. It returns the display name and the index as text
        /// for the array overload of FindtbAndSetText.
        /// </summary>
        private string[] GetPlnameWithSignification(int plname, string stackname)
        {
            string[] arylbl = new string[2];
            // The row is the one whose Planets text is the planet index.
            var rowplanets = lst.FirstOrDefault(x => x["Planets"] == plname.ToString());
            int NL = Convert.ToInt16(rowplanets["NakshatraLord"]);
            int SL = Convert.ToInt16(rowplanets["SubLord"]);
            PlotNLSL(plname, NL, SL, stackname);
            arylbl[0] = PlNames[plname];
            arylbl[1] = plname.ToString();
            return arylbl;
        }

        private string GetPlnameWithSignification(string plname, string stackname)
        {
            // If the name is not in PlNames, IndexOf gives -1 and the lookup searches for a
            // Planets value of "-1".
            int plindex = Array.IndexOf(PlNames, plname);
            var rowplanets = lst.FirstOrDefault(x => x["Planets"] == plindex.ToString());
            int NL = Convert.ToInt16(rowplanets["NakshatraLord"]);
            int SL = Convert.ToInt16(rowplanets["SubLord"]);
            PlotNLSL(plindex, NL, SL, stackname);
            return plname;
        }

        /// <summary>
        /// Adds layouts to the named stack based on three controls. chkboxsign adds significations.
        /// chkboxSPS adds lord details. rbtnSPS picks a flat NL/SL row, otherwise a KP grid is
        /// built. With chkboxSPS unchecked, only the signification stack can be added.
        /// </summary>
        private void PlotNLSL(int plindex, int nl, int sl, string stackname)
        {
            StackLayout stk = (StackLayout)this.FindByName(stackname);
            Label lblNL = getnewtextbox("NL: " + clsGen.getPlnetLangwise(nl, true), false);
            if (chkboxsign.IsChecked)
            {
                stk.Children.Add(stkSignification(plindex, false));
            }
            // With significations off and chkboxSPS on, only the lord names are shown, with no
            // signification lists.
            if (!chkboxsign.IsChecked && chkboxSPS.IsChecked)
            {
                Label lblsl = getnewtextbox("SL: " + clsGen.getPlnetLangwise(sl, true), true);
                if (rbtnSPS.IsChecked)
                {
                    // A ClassId of "True" marks this layout so ClearstackChilderns removes it on
                    // the next redraw. Each layout this method adds carries the same tag.
                    StackLayout stkNlSlSL = new StackLayout() { Orientation = StackOrientation.Horizontal, ClassId = true.ToString() };
                    stkNlSlSL.Children.Add(lblNL);
                    stkNlSlSL.Children.Add(new BoxView() { Color = Color.LightGray, WidthRequest = 0.5, Margin = new Thickness(5, 0, 0, 0) });
                    stkNlSlSL.Children.Add(lblsl);
                    stk.Children.Add(stkNlSlSL);
                }
                else
                {
                    stk.Children.Add(getKPStackLayout(lblNL, plindex, false));
                }

            }
            else
            if (chkboxsign.IsChecked && chkboxSPS.IsChecked)
            {
                // With both boxes checked, the planet's own signification stack was already added
                // above, and the lord layouts below are added after it.
                if (rbtnSPS.IsChecked)
                {
                    // Two columns, split by a thin gray BoxView: the nakshatra lord with its
                    // significations, and the sub lord with its significations.
                    StackLayout stkNlSlSL = new StackLayout() { Orientation = StackOrientation.Horizontal, ClassId = true.ToString() };
                    StackLayout stkNL = new StackLayout();
                    stkNL.Children.Add(this.getnewtextbox("NL: " + clsGen.getPlnetLangwise(nl, true), false));
                    stkNL.Children.Add(stkSignification(nl, true));
                    stkNlSlSL.Children.Add(stkNL);
                    stkNlSlSL.Children.Add(new BoxView() { Color = Color.LightGray, WidthRequest = 0.5, Margin = new Thickness(5, 0, 0, 0) });

                    stkNL = new StackLayout() { Margin = new Thickness(5, 0, 0, 0) };
                    stkNL.Children.Add(this.getnewtextbox("SL: " + clsGen.getPlnetLangwise(sl, true), false));
                    stkNL.Children.Add(stkSignification(sl, true));
                    stkNlSlSL.Children.Add(stkNL);

                    stk.Children.Add(stkNlSlSL);
                }
                else
                {
                    stk.Children.Add(getKPStackLayout(lblNL, plindex, true, nl));
                }
            }
        }

        /// <summary>
        /// Builds a tagged 2x2 grid. The NL label, optionally with nl's significations, sits at row
        /// 0, column 0. The three lord stacks from getRLNLSL fill row 0 column 1, row 1 column 0
        /// and row 1 column 1.
        /// </summary>
        private StackLayout getKPStackLayout(Label tbNL, int plindex, bool showSignification, int nl = -1)
        {
            List<StackLayout> stkRLNLSL = getRLNLSL(plindex, showSignification);
            StackLayout stk = new StackLayout() { ClassId = true.ToString() };
            Grid g = new Grid();
            g.RowDefinitions.Add(new RowDefinition() { });
            g.RowDefinitions.Add(new RowDefinition() { });
            g.ColumnDefinitions.Add(new ColumnDefinition());
            g.ColumnDefinitions.Add(new ColumnDefinition());
            if (!showSignification)
            {
                // The label is added without Grid.SetRow or Grid.SetColumn, so it takes the
                // default cell at row 0, column 0.
                g.Children.Add(tbNL);
            }
            else
            {
                StackLayout temp = new StackLayout();
                temp.Children.Add(tbNL);
                temp.Children.Add(stkSignification(nl, false));
                g.Children.Add(temp);
            }
            AddChilderntoGrid(stkRLNLSL[0], 0, 1, g);
            AddChilderntoGrid(stkRLNLSL[1], 1, 0, g);
            AddChilderntoGrid(stkRLNLSL[2], 1, 1, g);
            stk.Children.Add(g);
            return stk;
        }

        /// <summary>
        /// Row and column are always applied. rowspan and colspan take effect only when Span is
        /// true.
        /// </summary>
        private void AddChilderntoGrid(Layout ctrl, int row, int column, Grid grid, Boolean Span = false, int rowspan = 1, int colspan = 1)
        {
            Grid.SetRow(ctrl, row);
            Grid.SetColumn(ctrl, column);
            if (Span)
            {
                Grid.SetRowSpan(ctrl, rowspan);
                Grid.SetColumnSpan(ctrl, colspan);
            }
            grid.Children.Add(ctrl);
        }

        /// <summary>
        /// Returns three stacks, in sign lord, nakshatra lord, sub lord order, for the lagnachart
        /// row of planet val. getKPStackLayout places them by list position.
        /// </summary>
        private List<StackLayout> getRLNLSL(int val, bool addsignification)
        {
            List<StackLayout> ary = new List<StackLayout>();
            var rowplanets = lst.FirstOrDefault(x => x["Planets"] == val.ToString());
            Label[] lb = new Label[3];
            string[] Quratals = new string[3] { "NL-RL : ", "NL-NL : ", "NL-SL : " };
            // The three lord indices are read in the same order as the captions in Quratals. Each
            // lord is then named with getPlnetLangwise and colored by that name.
            int[] levelkp = new int[3] { Convert.ToInt16(rowplanets["SignLord"]), Convert.ToInt16(rowplanets["NakshatraLord"]), Convert.ToInt16(rowplanets["SubLord"]) };
            string lord1 = clsGen.getPlnetLangwise(levelkp[0], true);
            string lord2 = clsGen.getPlnetLangwise(levelkp[1], true);
            string lord3 = clsGen.getPlnetLangwise(levelkp[2], true);
            lb[0] = new Label() { Text = lord1 }; lb[0].TextColor = clsGen.getPlanetColor(lord1);
            lb[1] = new Label() { Text = lord2 }; lb[1].TextColor = clsGen.getPlanetColor(lord2);
            lb[2] = new Label() { Text = lord3 }; lb[2].TextColor = clsGen.getPlanetColor(lord3);
            for (int i = 0; i < lb.Count(); i++)
            {
                StackLayout stack = new StackLayout();
                StackLayout stack1 = new StackLayout() { Orientation = StackOrientation.Horizontal };
                stack1.Margin = new Thickness(2);
                stack1.Children.Add(new Label() { Text = Quratals[i] });
                stack1.Children.Add(lb[i]);
                stack.Children.Add(stack1);
                // When asked, each lord's own signification list is added right-aligned under its
                // caption.
                if (addsignification)
                {
                    stack.Children.Add(stkSignification(levelkp[i], true));
                }
                ary.Add(stack);
            }
            return ary;
        }

        /// <summary>
        /// Shows the comma-separated values stored in dictsignification for the planet key as a row
        /// of labels. The first value is prefixed with "+", and commas become separate labels.
        /// </summary>
        private StackLayout stkSignification(int plindex, bool blnshowright)
        {
            StackLayout stkSignification = new StackLayout() { Orientation = StackOrientation.Horizontal, ClassId = true.ToString() };
            stkSignification.HorizontalOptions = blnshowright ? LayoutOptions.End : LayoutOptions.Start;
            if (blnshowright)
            {
                stkSignification.Margin = new Thickness(0, 0, 0, 0);
            }
            Label tb;
            // The dictionary key is the planet index as text.
            var data = dictsignification.FirstOrDefault(x => x.Key == plindex.ToString());
            string[] lstDegree = data.Value.Split(',');
            int i = 0;
            foreach (var val in lstDegree)
            {
                // For example, a value of "a,b" produces the labels "+a", ",", "b".
                tb = new Label() { Text = i == 0 ? "+" + val : val };
                tb.HorizontalOptions = blnshowright ? LayoutOptions.End : LayoutOptions.Start;
                // A right margin of -5 on each label pulls the next label closer, closing the gap
                // the horizontal StackLayout would otherwise leave.
                tb.Margin = new Thickness(0, 0, -5, 0);
                int degree = Convert.ToInt16((Regex.Match(val, @"\d+").Value));
                stkSignification.Children.Add(tb);
                if (lstDegree.Count() - 1 != i)
                {
                    tb = new Label() { Text = "," };
                    tb.Margin = new Thickness(0, 0, -5, 0);
                    stkSignification.Children.Add(tb);
                }

                i++;
            }
            return stkSignification;
        }

        /// <summary>
        /// Only StackLayouts placed directly in mainGrid are scanned. Their StackLayout children
        /// tagged with a ClassId of "True" are removed, and untagged children are kept.
        /// </summary>
        private void ClearstackChilderns()
        {
            // Both loops copy with ToList so that children can be removed during the scan without
            // changing the collection being enumerated.
            foreach (StackLayout stk in mainGrid.Children.OfType<StackLayout>().ToList())
            {
                foreach (StackLayout s in stk.Children.OfType<StackLayout>().ToList())
                {
                    // Convert.ToBoolean requires every non-null ClassId on these child stacks to
                    // be boolean text such as "True" or "False".
                    if (s.ClassId != null && Convert.ToBoolean(s.ClassId.ToString()) == true)
                        stk.Children.Remove(s);
                }
            }
        }

        /// <summary>
        /// Makes the small centered label used for the NL and SL captions. When admargin is true,
        /// it gets a left margin of 5 and 2 on the other sides.
        /// </summary>
        private Label getnewtextbox(string text, bool admargin = false)
        {
            Label tb = new Label
            {
                FontSize = 11,
                Text = text,
                HorizontalTextAlignment = TextAlignment.Center
            };
            if (admargin)
                tb.Margin = new Thickness(5, 2, 2, 2);
            return tb;
        }

        private string getToolTipString(string plname)
        {
            string str = "";
            return str;
        }

        /// <summary>
        /// The two radio buttons are enabled only while chkboxSPS is checked. PlotDasha then
        /// rebuilds the current level so every planet cell reflects the new choice.
        /// </summary>
        private void chkboxSPS_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            bool value = chkboxSPS.IsChecked;
            rbtnSPS.IsEnabled = value;
            rbtnKP.IsEnabled = value;
            PlotDasha();

        }
    }
}
