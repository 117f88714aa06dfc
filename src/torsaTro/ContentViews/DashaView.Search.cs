/*
 * Handles searching and navigation for the dasha table in DashaView. The table shows one level at
 * a time, set by currentPlottedDasha: -1 is the mahadasha list, 0 antar, 1 pratyantar and 2
 * sooksham. Rows are filled from the nested string arrays mahaDasha, antarDasha, pratyantarDasha
 * and sookshamDasha, where element 0 is a number passed to getDashaPLName and element 1 is the
 * period's end date. Each period starts where the previous one ended, so every fill loop carries
 * the last end forward as the next Start, beginning from bd. The search popup drives date
 * searches, planet searches and combinational searches, which locate periods by walking these end
 * dates. Tap handlers and the previous button change currentPlottedDasha and the
 * mdindex/antrindex/pantarindex cursors before PlotDasha redraws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using torsaTro.Gen_Classes;
using torsaTro.Popups;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace torsaTro.ContentViews
{
    public partial class DashaView : ContentView
    {
        private void sub_ApplySetting(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Calls PlotDasha only when chkboxsign is checked; with it unchecked, this handler changes
        /// nothing on screen.
        /// </summary>
        void rbtnSPS_Checked(object sender, CheckedChangedEventArgs e)
        {
            if (chkboxsign.IsChecked)
            {
                PlotDasha();
            }
        }

        /// <summary>
        /// Follows the same rule as rbtnSPS_Checked: it redraws only while chkboxsign is checked.
        /// </summary>
        void rbtnKP_Checked(object sender, CheckedChangedEventArgs e)
        {
            if (chkboxsign.IsChecked)
            {
                PlotDasha();
            }
        }
        /// <summary>
        /// Plots the deepest level for which a leading run of indices is non-negative, where -1
        /// means "not given". For example, (2, 5, -1, -1) calls PlotAntarDasha(2, 5). (2, -1, 3,
        /// -1) stops at the gap and plots only the mahadasha list, because each branch also needs
        /// every earlier index. With plindex1 negative nothing is plotted, but the columns are
        /// still collapsed.
        /// </summary>
        private void searchbyPL(int plindex1 = -1, int plindex2 = -1, int plindex3 = -1, int plindex4 = -1)
        {
            // Collapses the columns first; each Plot method below then widens again only the
            // columns its level uses.
            CollapsedAllCol();
            if (plindex1 >= 0 && plindex2 >= 0 && plindex3 >= 0 && plindex4 >= 0)
            {
                clearAllTextBoxes();
                PlotSooksham(plindex1, plindex2, plindex3, plindex4);
            }
            else if (plindex1 >= 0 && plindex2 >= 0 && plindex3 >= 0)
            {
                clearAllTextBoxes();
                PlotPrtyAntarDasha(plindex1, plindex2, plindex3);
            }
            else if (plindex1 >= 0 && plindex2 >= 0)
            {
                clearAllTextBoxes();
                PlotAntarDasha(plindex1, plindex2);
            }
            else if (plindex1 >= 0)
            {
                clearAllTextBoxes();
                PlotMahaDasha(plindex1);
            }
        }
        /// <summary>
        /// Removes the boxes tracked in lstboxview from mainGrid. The list itself is not emptied
        /// here; highlightRow resets it before adding its box.
        /// </summary>
        private void clearAllRectangle()
        {
            foreach (BoxView b in lstboxview)
            {
                mainGrid.Children.Remove(b);
            }
        }
        /// <summary>
        /// Marks where dt falls at the current level. In the mahadasha list (-1) it reads the dates
        /// already shown in lblStart1..9 and lblEnd1..9. At deeper levels it recomputes and refills
        /// the whole table around dt.
        /// </summary>
        private void searchbyDate(DateTime dt)
        {
            // Removes old highlight boxes before any new row is marked.
            clearAllRectangle();
            CollapsedAllCol();
            if (currentPlottedDasha == -1)
            {
                for (int i = 1; i < 10; i++)
                {
                    Label lblstart = (Label)FindByName("lblStart" + i);
                    Label lblend = (Label)FindByName("lblEnd" + i);
                    // A Start label of "-" means the period has no shown start, so
                    // DateTime.MinValue lets any dt before its end match.
                    DateTime dtstart = lblstart.Text == "-" ? DateTime.MinValue : clsGen.converttoDatetime(lblstart.Text, "0:0:0");
                    DateTime dtend = clsGen.converttoDatetime(lblend.Text, "0:0:0");
                    if (clsGen.dateFallsBetween(dt, dtstart, dtend))
                    {
                        // Only the first row containing dt is highlighted; the break ends the
                        // scan.
                        highlightRow(i);
                        break;
                    }
                }
            }
            else if (currentPlottedDasha == 0)
            {
                ClearstackChilderns();
                findantarDasha(dt);
            }
            else if (currentPlottedDasha == 1)
            {
                ClearstackChilderns();
                FindPrtyAntarDasha(dt);
            }
            else if (currentPlottedDasha == 2)
            {
                ClearstackChilderns();
                findSooksham(dt);
            }
        }
        /// <summary>
        /// Finds the mahadasha containing dtfind, lists its antar dashas and highlights the antar
        /// containing dtfind. Mahadasha i runs from the end of row i-1 (or from bd for row 0) to
        /// mahaDasha[i, 1]. For example, if dtfind lies in the third period, mdstrt advances to
        /// mahaDasha[1, 1] and the loop stops with mdfind = 2.
        /// </summary>
        private void findantarDasha(DateTime dtfind)
        {
            // Widens the antar column and shows its header, which searchbyDate collapsed just
            // before.
            colAD.Width = new GridLength(65);
            lblHAD.IsVisible = true;
            int mdfind = -1;
            // Array.Clone makes a shallow copy, and it is only read below.
            string[,,] adDasha = antarDasha.Clone() as string[,,];
            int ar_new = adDasha.GetLength(1);
            // Builds the first mahadasha's start from bd's year, month and day fields.
            DateTime mdstrt = new DateTime(Convert.ToInt16(bd.Year),Convert.ToInt16(bd.Month),Convert.ToInt16(bd.Date));
            DateTime mdend = Convert.ToDateTime(mahaDasha[0, 1]);
            for (int i = 0; i < 9; i++)
            {
                if (clsGen.dateFallsBetween(dtfind, mdstrt, mdend))
                {
                    mdfind = i;
                    break;
                }
                // On a miss, the next period starts where this one ended.
                mdstrt = mdend;
                // At i = 8 this reads row 9, so the loop needs mahaDasha to have at least ten
                // rows.
                mdend = Convert.ToDateTime(mahaDasha[i + 1, 1]);
            }
            // pl is the matched mahadasha's planet, repeated in every row's MD cell below.
            int pl = getDashaPLName(Convert.ToInt16(mahaDasha[mdfind, 0]));
            string dtstart = mdstrt.ToString("dd-MM-yyyy");
            int palning_dasa = (getDashaPLName(0));
            // Each pass writes one row. MD, AD and Start come from the carried dtstart; then
            // dtstart advances to this antar's end, and that start-end pair is the range checked
            // for the highlight before End is written.
            for (int j = 0; j < ar_new; j++)
            {
                // Every row repeats the mahadasha name; the second argument names that row's own
                // stack, stakMD1, stakMD2 and so on.
                FindtbAndSetText("MD" + (j + 1), GetPlnameWithSignification(pl,"stakMD" + (j + 1)), true,true);
                int pl_dasa = (getDashaPLName(Convert.ToInt16(adDasha[mdfind, j, 0])));
                FindtbAndSetText("AD" + (j + 1), GetPlnameWithSignification(pl_dasa, "stakAD" + (j + 1)),true,true);
                FindtbAndSetText("Start" + (j + 1), dtstart);
                // Parses the row's start before dtstart is overwritten, so the range check uses
                // this row's own start and end.
                DateTime dtStart = clsGen.converttoDatetime(dtstart, "0:0:0");
                dtstart = Convert.ToDateTime(adDasha[mdfind, j, 1]).ToString("dd-MM-yyyy");
                if (clsGen.dateFallsBetween(dtfind, dtStart, clsGen.converttoDatetime(dtstart, "0:0:0")))
                {
                    highlightRow(j + 1);
                }
                FindtbAndSetText("End" + (j + 1), dtstart);
            }
        }
        /// <summary>
        /// Locates the mahadasha, then the antar dasha, that contain dt and lists that antar's
        /// pratyantar dashas, highlighting the one containing dt. With currentDasha true it also
        /// stores the found positions in mdindex, antrindex and pantarindex, so navigation
        /// continues from the period holding dt.
        /// </summary>
        private void FindPrtyAntarDasha(DateTime dt, bool currentDasha = false)
        {
            // Shows the antar and pratyantar frames and widens their columns, since this level
            // needs both beside MD.
            frmAD.IsVisible = true;
            frmPD.IsVisible = true;
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            string[,,,] pdDasha = pratyantarDasha.Clone() as string[,,,];
            int ar_new = pdDasha.GetLength(1);
            int indexMD = -1, indexAD = -1;
            // datefind is the running start of the period being tested, a day/month/year string
            // read back by clsGen.converttoDatetime; it begins at bd.
            string datefind = bd.Date + "/" + bd.Month + "/" + bd.Year;
            string dtendfind = "";
            for (int i = 0; i < 9; i++)
            {
                dtendfind = mahaDasha[i, 1];
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(datefind, "0:0:0"), clsGen.converttoDatetime(dtendfind, "0:0:0")))
                {
                    indexMD = i;
                    if (!currentDasha)
                    {
                        break;
                    }
                    else
                    {
                        mdindex = i;
                        break;
                    }
                }
                else
                {
                    // On a miss the next period starts at this one's end. On a hit, datefind is
                    // left at the matched mahadasha's start.
                    datefind = dtendfind;
                }
            }
            // Starts from the matched mahadasha's start, so when this loop ends datefind holds the
            // matched antar's start, which is also the first pratyantar's start.
            for (int i = 0; i < 9; i++)
            {
                dtendfind = antarDasha[indexMD, i, 1];
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(datefind, "0:0:0"), clsGen.converttoDatetime(dtendfind, "0:0:0")))
                {
                    indexAD = i;
                    if (!currentDasha)
                    {
                        break;
                    }
                    else
                    {
                        antrindex = i;
                        break;
                    }
                }
                else
                {
                    datefind = dtendfind;
                }
            }
            int plMD = getDashaPLName(Convert.ToInt16(mahaDasha[indexMD, 0]));
            int plAD = getDashaPLName(Convert.ToInt16(antarDasha[indexMD, indexAD, 0]));
            // Converts the start to dd-MM-yyyy, the format written in every Start and End cell.
            string dtStart = clsGen.converttoDatetime(datefind, "0:0:0").ToString("dd-MM-yyyy");
            for (int i = 0; i < ar_new; i++)
            {
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(plMD, "stakMD" + (i + 1)), true, true);
                FindtbAndSetText("AD" + (i + 1), GetPlnameWithSignification(plAD, "stakAD" + (i + 1)), true, true);

                int plAD_tmp = getDashaPLName(Convert.ToInt16(pdDasha[indexMD, indexAD, i, 0]));
                FindtbAndSetText("PD" + (i + 1), GetPlnameWithSignification(plAD_tmp, "stakPD" + (i + 1)), true, true);
                FindtbAndSetText("Start" + (i + 1), dtStart);
                // Keeps this row's start before dtStart moves to its end, so the highlight test
                // and both Heighlight calls receive the row's own range.
                string dtStart_tmp = dtStart;
                dtStart = Convert.ToDateTime(pdDasha[indexMD, indexAD, i, 1]).ToString("dd-MM-yyyy");
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(dtStart_tmp, "0:0:0"), clsGen.converttoDatetime(dtStart, "0:0:0")))
                {
                    // Only a currentDasha call records which pratyantar holds dt.
                    if (currentDasha)
                    {
                        pantarindex = i;
                    }
                    highlightRow(i + 1);
                }
                HeighlightDOB(dtStart_tmp, dtStart, i + 1);
                HeighlightCurrent(dtStart_tmp, dtStart, i + 1);
                FindtbAndSetText("End" + (i + 1), dtStart);
            }
        }
        /// <summary>
        /// Follows the same walk as FindPrtyAntarDasha, one level deeper. Three loops narrow dt to
        /// a mahadasha, an antar and a pratyantar, each starting from the start the previous loop
        /// matched. The sookshma periods of that pratyantar are then listed, with the one
        /// containing dt highlighted. Unlike FindPrtyAntarDasha, it does not update the navigation
        /// cursors.
        /// </summary>
        private void findSooksham(DateTime dt)
        {
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            colSD.Width = new GridLength(65);
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            lblHSD.IsVisible = true;
            int ar_new = sookshamDasha.GetLength(1);
            int indexMD = -1, indexAD = -1, indexPD = -1;
            string datefind = bd.Date + "/" + bd.Month + "/" + bd.Year;
            string dtendfind = "";
            for (int i = 0; i < 9; i++)
            {
                dtendfind = mahaDasha[i, 1];
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(datefind, "0:0:0"), clsGen.converttoDatetime(dtendfind, "0:0:0")))
                {
                    indexMD = i;
                    break;
                }
                else
                {
                    datefind = dtendfind;
                }
            }
            // This loop reuses datefind as left by the mahadasha loop, so it must run after it.
            for (int i = 0; i < 9; i++)
            {
                dtendfind = antarDasha[indexMD, i, 1];
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(datefind, "0:0:0"), clsGen.converttoDatetime(dtendfind, "0:0:0")))
                {
                    indexAD = i;
                    break;
                }
                else
                {
                    datefind = dtendfind;
                }
            }
            // After this loop, datefind holds the matched pratyantar's start, which is where the
            // first sookshma row begins.
            for (int i = 0; i < 9; i++)
            {
                dtendfind = pratyantarDasha[indexMD, indexAD, i, 1];
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(datefind, "0:0:0"), clsGen.converttoDatetime(dtendfind, "0:0:0")))
                {
                    indexPD = i;
                    break;
                }
                else
                {
                    datefind = dtendfind;
                }

            }
            int plMD = getDashaPLName(Convert.ToInt16(mahaDasha[indexMD, 0]));
            int plAD = getDashaPLName(Convert.ToInt16(antarDasha[indexMD, indexAD, 0]));
            int plPD = getDashaPLName(Convert.ToInt16(pratyantarDasha[indexMD, indexAD, indexPD, 0]));
            // Like the other fill loops, carries each sookshma end forward as the next row's
            // Start.
            string dtStart = clsGen.converttoDatetime(datefind, "0:0:0").ToString("dd-MM-yyyy");
            for (int i = 0; i < ar_new; i++)
            {
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(plMD, "stakMD" + (i + 1)), true, true);
                FindtbAndSetText("AD" + (i + 1), GetPlnameWithSignification(plAD, "stakAD" + (i + 1)), true, true);
                FindtbAndSetText("PD" + (i + 1), GetPlnameWithSignification(plPD, "stakPD" + (i + 1)), true, true);
                int plSD = getDashaPLName(Convert.ToInt16(sookshamDasha[indexMD, indexAD, indexPD, i, 0]));
                FindtbAndSetText("SD" + (i + 1), GetPlnameWithSignification(plSD, "stakSD" + (i + 1)), true, true);
                FindtbAndSetText("Start" + (i + 1), dtStart);
                string dtStart_tmp = dtStart;
                dtStart = Convert.ToDateTime(sookshamDasha[indexMD, indexAD, indexPD, i, 1]).ToString("dd-MM-yyyy");
                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(dtStart_tmp, "0:0:0"), clsGen.converttoDatetime(dtStart, "0:0:0")))
                {
                    highlightRow(i + 1);
                }
                HeighlightDOB(dtStart_tmp, dtStart, i + 1);
                HeighlightCurrent(dtStart_tmp, dtStart, i + 1);
                FindtbAndSetText("End" + (i + 1), dtStart);
            }
        }
        /// <summary>
        /// Marks grid row i with a pale box spanning columns 0 to 6; callers pass a period's
        /// position plus one.
        /// </summary>
        private void highlightRow(int i)
        {
            // Resets the list so it tracks only the new box; clearAllRectangle later removes
            // whatever the list holds.
            lstboxview.Clear();
            BoxView boxview = new BoxView
            {
                Color = Color.FromHex("#e7ff89")
            };
            lstboxview.Add(boxview);
            Grid.SetRow(boxview, i);
            Grid.SetColumn(boxview, 0);
            Grid.SetColumnSpan(boxview, 7);
            mainGrid.Children.Add(boxview);
            // LowerChild puts the box behind the row's other children, so the cell text stays
            // drawn over the colour.
            mainGrid.LowerChild(boxview);
        }
        private void addremoveRectangles(int row, bool removeonly = false)
        {
        }
        private void addremoveRectangle(int row, bool removeonly = false)
        {
        }
        private void addremoveRectangle(int row, string name, bool removeonly = false)
        {
        }
        /// <summary>
        /// Lists the mahadasha periods, starting the first row from bd. For each row whose planet
        /// equals getDashaPLName(index), it calls addremoveRectangles on that row.
        /// </summary>
        private void PlotMahaDasha(int index)
        {
            reInitialzevales();
            int plno = getDashaPLName(index);
            string[,] maDasha = (string[,])mahaDasha.Clone();
            // The loop stops one short, so the last row of mahaDasha is never shown.
            int ar = maDasha.GetLength(0);
            string datestart = bd.Date + "/" + bd.Month + "/" + bd.Year;
            for (int i = 0; i < ar - 1; i++)
            {
                int plno_tmp = getDashaPLName(Convert.ToInt16(maDasha[i, 0]));
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(plno_tmp, "stakMD" + (i + 1)), true, true);
                if (plno_tmp == plno)
                {
                    addremoveRectangles(i + 1);
                }
                FindtbAndSetText("Start" + (i + 1), datestart);
                string dt = datestart;
                // This period's end becomes the next row's Start.
                datestart = Convert.ToDateTime(maDasha[i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(dt, datestart, i + 1);
                HeighlightCurrent(dt, datestart, i + 1);
                FindtbAndSetText("End" + (i + 1), datestart);
            }
        }
        /// <summary>
        /// Lists the antar dashas of the mahadasha whose planet matches getDashaPLName(index). When
        /// highhlight is true, it highlights every row whose antar planet matches
        /// getDashaPLName(index2). index arrives as a planet index and is reused below as the
        /// mahadasha's row position.
        /// </summary>
        private void PlotAntarDasha(int index, int index2, bool highhlight=true)
        {
            colAD.Width = new GridLength(65);
            lblHAD.IsVisible = true;
            setHeading(2);
            string[,,] adDasha = (string[,,])antarDasha.Clone();
            int ar = adDasha.GetLength(1);
            int plno = getDashaPLName(index);
            // Finds the mahadasha row for the planet; if no row matches, index keeps its incoming
            // value.
            for (int j = 0; j < 9; j++)
            {
                int plmd = getDashaPLName(Convert.ToInt16(mahaDasha[j, 0]));
                if (plno == plmd)
                {
                    index = j;
                    break;
                }
            }
            // The antar list starts where the previous mahadasha ended. For the first mahadasha
            // the Start cell shows "-", which searchbyDate reads as having no lower bound.
            string datestart = index == 0 ? "-" : Convert.ToDateTime(mahaDasha[index - 1, 1]).ToString("dd-MM-yyyy");
            int plno2 = getDashaPLName(index2);
            for (int i = 0; i < ar; i++)
            {
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(plno, "stakMD" + (i + 1)), true,true);
                int plno_tmp = getDashaPLName(Convert.ToInt16(adDasha[index, i, 0]));
                if (plno_tmp == plno2)
                {
                    if (highhlight)
                    {
                        highlightRow(i + 1);
                    }
                }
                FindtbAndSetText("AD" + (i + 1), GetPlnameWithSignification(plno_tmp, "stakAD" + (i + 1)),true,true);
                FindtbAndSetText("Start" + (i + 1), datestart);
                string dt = datestart;
                datestart = Convert.ToDateTime(adDasha[index, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(dt, datestart, i + 1);
                HeighlightCurrent(dt, datestart, i + 1);
                FindtbAndSetText("End" + (i + 1), datestart);
            }
        }
        /// <summary>
        /// Returns to the mahadasha list and resets the mahadasha cursor to 0 before redrawing.
        /// </summary>
        private void md_Tapped(object sender, EventArgs e)
        {
            currentPlottedDasha = -1;
            mdindex = 0;
            PlotDasha();
        }
        /// <summary>
        /// Switches to antar level with the antar cursor at 0, hiding the pratyantar and sookshma
        /// frames.
        /// </summary>
        private void ad_tapped(object sender, EventArgs e)
        {
            currentPlottedDasha = 0;
            antrindex = 0;
            frmPD.IsVisible = false;
            frmSD.IsVisible = false;
            PlotDasha();
        }
        /// <summary>
        /// Switches to pratyantar level with the pratyantar cursor at 0, hiding the sookshma frame.
        /// </summary>
        private void Pd_tapped(object sender, EventArgs e)
        {
            currentPlottedDasha = 1;
            pantarindex = 0;
            frmSD.IsVisible = false;
            PlotDasha();
        }
        /// <summary>
        /// Switches to sooksham level with sookshmantr reset to 0.
        /// </summary>
        private void Sd_tapped(object sender, EventArgs e)
        {
            currentPlottedDasha = 2;
            sookshmantr = 0;
            PlotDasha();
        }
        /// <summary>
        /// Toggling the checkbox either way redraws through PlotCurrentDasha rather than PlotDasha.
        /// </summary>
        private void chkboxsign_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            PlotCurrentDasha();
        }
        /// <summary>
        /// Steps back to the previous parent period at the current level, borrowing from the level
        /// above when the cursor is already 0. At level 2 with pantarindex 0 and antrindex 3, it
        /// sets antrindex to 2 and pantarindex to 8, the last of nine. At the mahadasha list (-1)
        /// nothing happens. When every cursor is already 0, the table is redrawn unchanged.
        /// </summary>
        private void btnPrevious_Clicked(object sender, EventArgs e)
        {
            if (currentPlottedDasha >= 0)
            {
                if (currentPlottedDasha == 2)
                {
                    if (pantarindex > 0)
                    {
                        pantarindex--;
                    }
                    else if (antrindex > 0)
                    {
                        antrindex--;
                        pantarindex = 8;
                    }
                    else if (mdindex > 0)
                    {
                        mdindex--;
                        antrindex = 8;
                        pantarindex = 8;
                    }
                }
                // These are separate ifs, but none of them changes currentPlottedDasha, so only
                // the block for the current level acts.
                if (currentPlottedDasha == 1)
                {
                    if (antrindex > 0)
                    {
                        antrindex--;
                    }
                    else if (mdindex > 0)
                    {
                        mdindex--;
                        antrindex = 8;
                    }
                }
                if (currentPlottedDasha == 0)
                {
                    if (mdindex > 0)
                    {
                        mdindex--;
                    }
                }
                PlotDasha();
            }
        }
        /// <summary>
        /// Opens the search popup, waits for it to close, then acts only if the popup reports
        /// blnSearch. searchType 0 searches by searchdt; searchType 1 searches by the chosen planet
        /// indices.
        /// </summary>
        private async void search_Clicked(object sender, EventArgs e)
        {
            popup = new popupDashaSearch(false);
            // The tap handler is attached before the popup is shown and the combinational handler
            // right after it, both before the wait, so either can fire while the popup is open.
            popup.SearchTappedDasha += Popup_SearchTappedDasha;
            await PopupNavigation.Instance.PushAsync(popup,true);
            popup.combinationalsearch += Popup_combinationalsearch;
            // Awaits PopupClosedTask, which completes when the popup closes; its string result is
            // not used here.
            string Result = await popup.PopupClosedTask;
            // Starts PopAllAsync without awaiting it, so the search below runs while the popup
            // stack is still closing.
            _ = PopupNavigation.Instance.PopAllAsync(true);
            if (popup.blnSearch)
            {
                clearAllRectangle();
                if (popup.searchType == 0)
                {
                    searchbyDate(popup.searchdt);
                }
                else if (popup.searchType == 1)
                {
                    addremoveRectangle(0, true);
                    ClearstackChilderns();
                    searchbyPL(popup.plindex1, popup.plindex2, popup.plindex3, popup.plindex4);
                }
            }
        }  
        /// <summary>
        /// Handles a tap on a result in the popup list. The number of '-'-separated parts in Plname
        /// picks the level, then the view searches by that period's start date.
        /// </summary>
        private void Popup_SearchTappedDasha(object sender,EventArgs e)
        {
            addremoveRectangle(0, true);
            ClearstackChilderns();
            var p = (dashaFound)((ItemTappedEventArgs)e).Item;
            string[] splitPl = p.Plname.Split('-');
            // Two parts means an antar period, three a pratyantar, and any other count sooksham.
            // For example, "A-B-C" splits into three, so currentPlottedDasha becomes 1.
            if (splitPl.Count() == 2)
            {
                currentPlottedDasha = 0;
            }
            else if (splitPl.Count() == 3)
            {
                currentPlottedDasha = 1;
            }
            else
            {
                currentPlottedDasha = 2;
            }
            // Adds one hour so the lookup time lies inside the tapped period rather than exactly
            // on the boundary it shares with the period before.
            searchbyDate(clsGen.converttoDatetime(p.StartDt, "0:0:0").AddHours(1));
        }
        /// <summary>
        /// Runs each time the popup raises combinationalsearch, reading the planet indices straight
        /// from the popup's fields.
        /// </summary>
        private void Popup_combinationalsearch(object sender, EventArgs e)
        {
            searchCombination(popup.plindex1, popup.plindex2, popup.plindex3, popup.plindex4);
        }
        /// <summary>
        /// Lists the pratyantar dashas for a mahadasha and antar given by planet, highlighting rows
        /// whose pratyantar planet matches getDashaPLName(index3). index1 and index2 arrive as
        /// planet indices and are overwritten with row positions by the two lookups below.
        /// </summary>
        private void PlotPrtyAntarDasha(int index1, int index2, int index3)
        {
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            setHeading(3);
            string[,,,] pdDasha = (string[,,,])pratyantarDasha.Clone();
            int ar = pdDasha.GetLength(1);
            int plno = getDashaPLName(index1);
            int plno2 = getDashaPLName(index2);
            for (int j = 0; j < 9; j++)
            {
                int plmd = getDashaPLName(Convert.ToInt16(mahaDasha[j, 0]));
                if (plno == plmd)
                {
                    index1 = j;
                    break;
                }
            }
            // Must run after the mahadasha lookup, because it indexes antarDasha with the row
            // found there and searches only inside that mahadasha.
            for (int j = 0; j < 9; j++)
            {
                int plmd = getDashaPLName(Convert.ToInt16(antarDasha[index1, j, 0]));
                if (plno2 == plmd)
                {
                    index2 = j;
                    break;
                }
            }
            // The first pratyantar starts where the period before it ended ("-" only for the very
            // first).
            string datestart = periodStart(index1, index2);
            int plno3 = getDashaPLName(index3);
            for (int i = 0; i < ar; i++)
            {
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(plno, "stakMD" + (i + 1)), true, true);
                FindtbAndSetText("AD" + (i + 1), GetPlnameWithSignification(plno2, "stakAD" + (i + 1)), true, true);

                int plPD = (getDashaPLName(Convert.ToInt16(pdDasha[index1, index2, i, 0])));
                FindtbAndSetText("PD" + (i + 1), GetPlnameWithSignification(plPD, "stakPD" + (i + 1)), true, true);
                if (plPD == plno3)
                {
                    highlightRow(i + 1);
                }
                FindtbAndSetText("Start" + (i + 1), datestart);
                string dt = datestart;
                datestart = Convert.ToDateTime(pdDasha[index1, index2, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(dt, datestart, i + 1);
                HeighlightCurrent(dt, datestart, i + 1);
                FindtbAndSetText("End" + (i + 1), datestart);
            }
        }
        /// <summary>
        /// Lists the sookshma periods of a pratyantar reached from three planet indices,
        /// highlighting rows whose sookshma planet matches getDashaPLName(index4). Each of index1
        /// to index3 is replaced by a row position once its lookup matches.
        /// </summary>
        private void PlotSooksham(int index1, int index2, int index3, int index4)
        {
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            colSD.Width = new GridLength(65);
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            lblHSD.IsVisible = true;
            int plno = getDashaPLName(index1);
            int plno2 = getDashaPLName(index2);
            int plno3 = getDashaPLName(index3);
            int plno4 = getDashaPLName(index4);
            int ar = sookshamDasha.GetLength(1);
            for (int j = 0; j < 9; j++)
            {
                int plmd = getDashaPLName(Convert.ToInt16(mahaDasha[j, 0]));
                if (plno == plmd)
                {
                    index1 = j;
                    break;
                }
            }
            for (int j = 0; j < 9; j++)
            {
                int plmd = getDashaPLName(Convert.ToInt16(antarDasha[index1, j, 0]));
                if (plno2 == plmd)
                {
                    index2 = j;
                    break;
                }
            }
            // Each lookup narrows within the previous result, so the three loops must stay in this
            // order.
            for (int j = 0; j < 9; j++)
            {
                int plmd = getDashaPLName(Convert.ToInt16(pratyantarDasha[index1, index2, j, 0]));
                if (plno3 == plmd)
                {
                    index3 = j;
                    break;
                }
            }
            // The first sookshma starts where the period before it ended ("-" only for the very
            // first).
            string datestart = periodStart(index1, index2, index3);
            for (int i = 0; i < ar; i++)
            {
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(plno, "stakMD" + (i + 1)), true, true);
                FindtbAndSetText("AD" + (i + 1), GetPlnameWithSignification(plno2, "stakAD" + (i + 1)), true, true);
                FindtbAndSetText("PD" + (i + 1), GetPlnameWithSignification(plno3, "stakPD" + (i + 1)), true, true);

                int plSD = (getDashaPLName(Convert.ToInt16(sookshamDasha[index1, index2, index3, i, 0])));
                FindtbAndSetText("SD" + (i + 1), GetPlnameWithSignification(plSD, "stakSD" + (i + 1)), true, true);
                if (plSD == plno4)
                {
                    highlightRow(i + 1);
                }
                FindtbAndSetText("Start" + (i + 1), datestart);
                string dt = datestart;
                datestart = Convert.ToDateTime(sookshamDasha[index1, index2, index3, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(dt, datestart, i + 1);
                HeighlightCurrent(dt, datestart, i + 1);
                FindtbAndSetText("End" + (i + 1), datestart);
            }
        }
        /// <summary>
        /// The tapped label's ClassId holds its row position. Because indexDasha is set to 0 just
        /// before the test, the branches depend only on currentPlottedDasha. From the mahadasha
        /// list, the row becomes mdindex and the view opens antar level; from levels 0 to 2, it
        /// returns to level 0 and keeps mdindex.
        /// </summary>
        private void MahaDasha_Tapped(object sender, EventArgs e)
        {
            int index = Convert.ToInt32(((Label)sender).ClassId);
            indexDasha = 0;
            if(indexDasha == 0 && currentPlottedDasha == -1)
            {
                mdindex = index;
                currentPlottedDasha = 0;
            }
            else if(indexDasha == 0 && currentPlottedDasha == 0 || indexDasha == 0 && currentPlottedDasha == 1 || indexDasha == 0 && currentPlottedDasha == 2)
            {
                currentPlottedDasha = 0;
            }
            PlotDasha();
        }
        /// <summary>
        /// With indexDasha fixed at 1, there are two cases. From antar level (0), the tapped row
        /// becomes antrindex and the view opens pratyantar level. From levels 1 and 2, it returns
        /// to level 1 and keeps antrindex.
        /// </summary>
        private void AntarDasha_Tapped(object sender, EventArgs e)
        {
            int index = Convert.ToInt32(((Label)sender).ClassId);
            indexDasha = 1;
            if (indexDasha == 1 && currentPlottedDasha == 0)
            {
                antrindex = index;
                currentPlottedDasha = 1;
            }
            else if (indexDasha == 1 && currentPlottedDasha == 1 || indexDasha == 1 && currentPlottedDasha == 2)
            {
                currentPlottedDasha = 1;
            }
            PlotDasha();
        }
        /// <summary>
        /// From pratyantar level (1), the tapped row becomes pantarindex and the view opens
        /// sooksham level (2); PlotDasha then redraws.
        /// </summary>
        private void PrytAntarDasha_Tapped(object sender, EventArgs e)
        {
            int index = Convert.ToInt32(((Label)sender).ClassId);
            indexDasha = 2;
            if (indexDasha == 2 && currentPlottedDasha == 1)
            {
                pantarindex = index;
                currentPlottedDasha = 2;
            }
            else if (indexDasha == 1 && currentPlottedDasha == 2)
            {
                currentPlottedDasha = 2;
            }
            PlotDasha();
        }
        private void SookshamDasha_Tapped(object sender, EventArgs e)
        {
        }
                /// <summary>
                /// Builds the popup's combinational results from up to four planet indices,
                /// dropping negative ones. clsGen.GetCombination returns strings whose characters
                /// are read as single indices. Strings shorter than two are removed and the rest
                /// sorted by length. Each permutation is then searched at the level its length
                /// gives: 4 sooksham, 3 pratyantar, 2 antar.
                /// </summary>
                private void searchCombination(int mdpl, int adpl,int pdpl,int sdpl)
        {
            List<int> ilist = new List<int>() {};
            if(mdpl>=0)
            {
                ilist.Add(mdpl);
            }
            if (adpl >= 0)
            {
                ilist.Add(adpl);
            }
            if (pdpl >= 0)
            {
                ilist.Add(pdpl);
            }
            if (sdpl >= 0)
            {
                ilist.Add(sdpl);
            }
            List<string> list = clsGen.GetCombination(ilist);
            list.RemoveAll(x => x.Length < 2);
            list = list.OrderBy(x => x.Length).ToList();
            List<dashaFound> lstfound = new List<dashaFound>();
            for (int i = 0; i < list.Count; i++)
            {

                var perumate_list = clsGen.perumation(list[i]);
                for (int j = 0; j < perumate_list.Count; j++)
                {
                    // Each character is one planet index, so only indices 0 to 9 can be carried;
                    // for example, "41" becomes CombAntarDasha1(4, 1).
                    string strdigits = perumate_list[j];
                    int matchLenghth = strdigits.Length;
                    if (matchLenghth == 4)
                    {
                        lstfound.AddRange(CombSooksham1(Convert.ToInt32("" + strdigits[0]), Convert.ToInt32("" + strdigits[1]), Convert.ToInt32("" + strdigits[2]), Convert.ToInt32("" + strdigits[3])));
                    }
                    else if (matchLenghth == 3)
                    {
                        lstfound.AddRange(CombPrtyAntarDasha1(Convert.ToInt32("" + strdigits[0]), Convert.ToInt32("" + strdigits[1]), Convert.ToInt32("" + strdigits[2])));
                    }
                    else if (matchLenghth == 2)
                    {
                        lstfound.AddRange(CombAntarDasha1(Convert.ToInt32("" + strdigits[0]), Convert.ToInt32("" + strdigits[1])));
                    }
                }

            }
            // Puts shorter Plname strings first; OrderBy is stable, so equal lengths keep the
            // order in which they were found.
            lstfound = lstfound.OrderBy(c => c.Plname.Length).ToList();
            // The JSON round trip gives the popup a new ObservableCollection of copied dashaFound
            // items, not the list built here.
            string str = JsonConvert.SerializeObject(lstfound);
            popup.lstdasha = JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<dashaFound>>(str);
        }
        /// <summary>
        /// Produces one CombAntarDasha result per mahadasha planet: only index when it is
        /// non-negative, otherwise each of 0 to 8, giving nine results with index2 fixed.
        /// </summary>
        private List<dashaFound> CombAntarDasha1(int index,int index2)
        {
            List<dashaFound> lst = new List<dashaFound>();
            List<int> lstplnos = new List<int>() { };
            if (index >= 0)
            {
                lstplnos.Add(index);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    lstplnos.Add(i);
                }
            }
            foreach (int s in lstplnos)
            {
                lst.Add(CombAntarDasha(s, index2));
            }
            return lst;
        }
        /// <summary>
        /// Expands the first two indices the same way and calls CombPrtyAntarDasha for each pair,
        /// with the first index in the outer loop. If both are negative this gives 9 × 9 = 81
        /// results; index3 is always passed unchanged.
        /// </summary>
        private List<dashaFound> CombPrtyAntarDasha1(int index1,int index2, int index3)
        {
            List<dashaFound> lst = new List<dashaFound>();
            int ar = pratyantarDasha.GetLength(1);
            List<int> lstpl = new List<int>() { };
            List<int> lstpl2 = new List<int>() { };
            if (index1 >= 0)
            {
                lstpl.Add(index1);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    lstpl.Add(i);
                }
            }
            if(index2>=0)
            {
                lstpl2.Add(index2);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    lstpl2.Add(i);
                }
            }
            foreach (int s in lstpl)
            {
                foreach (int s1 in lstpl2)
                {
                    lst.Add(CombPrtyAntarDasha(s,s1, index3));
                }
            }
            return lst;
        }
        /// <summary>
        /// Expands the first three indices the same way and calls CombSooksham for each triple in
        /// nested order, up to 9 × 9 × 9 = 729 results, with index4 passed unchanged.
        /// </summary>
        private List<dashaFound> CombSooksham1(int index1, int index2, int index3,int index4)
        {
            List<dashaFound> lst = new List<dashaFound>();
            int ar = sookshamDasha.GetLength(1);
            List<int> lstpl = new List<int>() { };
            List<int> lstpl2 = new List<int>() { };
            List<int> lstpl3 = new List<int>() { };
            if (index1 >= 0)
            {
                lstpl.Add(index1);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    lstpl.Add(i);
                }
            }
            if (index2 >= 0)
            {
                lstpl2.Add(index2);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    lstpl2.Add(i);
                }
            }
            if (index3 >= 0)
            {
                lstpl3.Add(index3);
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    lstpl3.Add(i);
                }
            }
            foreach (int s in lstpl)
            {
                foreach (int s1 in lstpl2)
                {
                    foreach(int s2 in lstpl3)
                    {
                        lst.Add(CombSooksham(s, s1, s2, index4));
                    }
                }
            }
            return lst;
        }
    }
}
