/*
 * Places planet labels inside the houses of a chart laid out on an AbsoluteLayout named absolute,
 * and handles the taps and checkboxes that change that chart. setPlanets picks an offset pattern
 * from the house index and the number of entries, then places each label relative to that house's
 * stored centre point. Tapping a sign label in the detailed lagna mode clears planet labels and
 * lines, works out a rotation from the tapped number, may raise rotateChart, and rebuilds the
 * chart through GenerateChart. plotLine draws lines from a point to house-label centres;
 * removeAllLines and a tap on the layout clear them again. The degree and minute checkboxes save
 * their state in Preferences and show or hide the matching labels in lstDeginlbl, which they find
 * by ClassId.
 */
using torsaTro.Gen_Classes;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Supremes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace torsaTro.ContentViews
{
    public partial class NorthChart1 : ContentView, INotifyPropertyChanged
    {
        /// <summary>
        /// Lays out the entries of one house around its centre point: i chooses the offset pattern
        /// and the entry count chooses the arrangement inside it, and every label is drawn by
        /// generateandSetLabel on absolute.
        /// </summary>
        private void setPlanets(int i, string[] arr)
        {
            List<string> planetslist = arr.ToList();
            // The entry "0" is forced to the front for house 0 and stripped from every other
            // house, so house 0 with {"3","5"} becomes {"0","3","5"} and gets the three-label
            // layout. List.Remove drops only the first "0".
            if (i == 0 && planetslist.Contains("0") == false)
            {
                planetslist.Insert(0, "0");
            }
            else if (i != 0 && planetslist.Contains("0") == true)
            {
                planetslist.Remove("0");
            }
            // arr now points to a new array, so the caller's array is left as it was.
            arr = planetslist.ToArray();
            // Row i of centerpoints gives the house centre, and each offset below is measured from
            // it.
            var x = centerpoints[i, 0];
            var y = centerpoints[i, 1];

            // Houses 2 and 4 keep their labels at or left of centre, in a column at x-10 or x-30,
            // with any extra label placed just right at x+5.
            if (i == 2 || i == 4)
            {

                // Counts 1 to 3 leave out the last argument and counts 4 to 6 pass true. A house
                // with no entries or more than six matches no branch and gets no labels.
                if (arr.Count() == 1)
                {
                    // With a centre of (100, 80), a single label goes to (90, 80).
                    generateandSetLabel(arr[0], x - 10, y, absolute);
                    return;
                }
                else if (arr.Count() == 2)
                {
                    // Two labels sit 30 apart vertically, centred on y.
                    generateandSetLabel(arr[0], x - 10, y - 15, absolute);
                    generateandSetLabel(arr[1], x - 10, y + 15, absolute);
                    return;
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x - 10, y - 20, absolute);
                    generateandSetLabel(arr[1], x - 10, y + 20, absolute);
                    generateandSetLabel(arr[2], x + 5, y, absolute);
                    return;
                }
                else if (arr.Count() == 4)
                {
                    // Four labels make a column of three at x-30 (y-30, y+30, y) plus one at x+5.
                    generateandSetLabel(arr[0], x - 30, y - 30, absolute, true);
                    generateandSetLabel(arr[1], x - 30, y + 30, absolute, true);
                    generateandSetLabel(arr[2], x - 30, y, absolute, true);
                    generateandSetLabel(arr[3], x + 5, y, absolute, true);
                    return;
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x - 25, y - 40, absolute, true);
                    generateandSetLabel(arr[1], x - 25, y, absolute, true);
                    generateandSetLabel(arr[2], x - 25, y + 40, absolute, true);
                    generateandSetLabel(arr[3], x, y - 20, absolute, true);
                    generateandSetLabel(arr[4], x, y + 20, absolute, true);
                    return;
                }
                else if (arr.Count() == 6)
                {
                    // Six labels make a column of five spaced 25 apart plus one to the right. This
                    // branch has no return, but nothing follows the if chain, so it ends the same
                    // way.
                    generateandSetLabel(arr[0], x - 30, y - 50, absolute, true);
                    generateandSetLabel(arr[1], x - 30, y - 25, absolute, true);
                    generateandSetLabel(arr[2], x - 30, y, absolute, true);
                    generateandSetLabel(arr[3], x - 30, y + 25, absolute, true);
                    generateandSetLabel(arr[4], x - 30, y + 50, absolute, true);
                    generateandSetLabel(arr[5], x + 5, y, absolute, true);
                }
            }
            else if (i == 8 || i == 10)
            {
                // Houses 8 and 10 mirror houses 2 and 4: the main column sits right of centre at
                // x+10 or x+25 and the extra labels go at x or x-10.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x + 10, y, absolute);
                    return;
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x + 10, y - 15, absolute);
                    generateandSetLabel(arr[1], x + 10, y + 15, absolute);
                    return;
                }
                else if (arr.Count() == 3)
                {
                    // Three labels give two at x+25 above and below, and the third at the centre.
                    generateandSetLabel(arr[0], x + 25, y - 20, absolute);
                    generateandSetLabel(arr[1], x + 25, y + 20, absolute);
                    generateandSetLabel(arr[2], x, y, absolute);
                    return;
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x + 25, y - 30, absolute, true);
                    generateandSetLabel(arr[1], x + 25, y + 30, absolute, true);
                    generateandSetLabel(arr[2], x + 25, y, absolute, true);
                    generateandSetLabel(arr[3], x - 10, y, absolute, true);
                    return;
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x + 25, y - 40, absolute, true);
                    generateandSetLabel(arr[1], x + 25, y, absolute, true);
                    generateandSetLabel(arr[2], x + 25, y + 40, absolute, true);
                    generateandSetLabel(arr[3], x - 10, y - 20, absolute, true);
                    generateandSetLabel(arr[4], x - 10, y + 20, absolute, true);
                    return;
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], x + 25, y - 50, absolute, true);
                    generateandSetLabel(arr[1], x + 25, y - 25, absolute, true);
                    generateandSetLabel(arr[2], x + 25, y, absolute, true);
                    generateandSetLabel(arr[3], x + 25, y + 25, absolute, true);
                    generateandSetLabel(arr[4], x + 25, y + 50, absolute, true);
                    generateandSetLabel(arr[5], x, y, absolute, true);
                }
            }
            else if (i == 1 || i == 11)
            {
                // Houses 1 and 11 build rows above the centre: a top row at y-25 to y-35, then
                // shorter rows lower down.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x - 10, y, absolute);
                    return;
                }
                else if (arr.Count() == 2)
                {
                    // Two labels sit side by side 50 apart, 10 above the centre.
                    generateandSetLabel(arr[0], x - 25, y - 10, absolute);
                    generateandSetLabel(arr[1], x + 25, y - 10, absolute);
                    return;
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x + 30, y - 25, absolute);
                    generateandSetLabel(arr[1], x - 30, y - 25, absolute);
                    generateandSetLabel(arr[2], x, y, absolute);
                    return;
                }
                else if (arr.Count() == 4)
                {
                    // Four labels give a row of three at y-30 (x+40, x-40, x) and one just below
                    // the centre at y+5.
                    generateandSetLabel(arr[0], x + 40, y - 30, absolute, true);
                    generateandSetLabel(arr[1], x - 40, y - 30, absolute, true);
                    generateandSetLabel(arr[2], x, y - 30, absolute, true);
                    generateandSetLabel(arr[3], x, y + 5, absolute, true);
                    return;
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x + 40, y - 35, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y - 35, absolute, true);
                    generateandSetLabel(arr[2], x - 7, y - 35, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y, absolute, true);
                    return;
                }
                else if (arr.Count() == 6)
                {
                    // Six labels give three at y-35, two at y-10 and one at y+15, the same layout
                    // as five with one more label underneath.
                    generateandSetLabel(arr[0], x + 40, y - 35, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y - 35, absolute, true);
                    generateandSetLabel(arr[2], x - 7, y - 35, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y - 10, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y - 10, absolute, true);
                    generateandSetLabel(arr[5], x, y + 15, absolute, true);
                }
            }
            else if (i == 7 || i == 5)
            {
                // Houses 7 and 5 flip that layout upside down: the wide row sits at or below the
                // centre and the smaller rows go above it.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x - 10, y, absolute);
                    return;
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x - 25, y, absolute);
                    generateandSetLabel(arr[1], x + 25, y, absolute);
                    return;
                }
                else if (arr.Count() == 3)
                {

                    generateandSetLabel(arr[0], x + 30, y + 5, absolute);
                    generateandSetLabel(arr[1], x - 30, y + 5, absolute);
                    generateandSetLabel(arr[2], x, y - 20, absolute);
                    return;
                }
                else if (arr.Count() == 4)
                {
                    // Four labels give a row of three at y+15 and one above at y-15.
                    generateandSetLabel(arr[0], x + 40, y + 15, absolute, true);
                    generateandSetLabel(arr[1], x - 40, y + 15, absolute, true);
                    generateandSetLabel(arr[2], x, y + 15, absolute, true);
                    generateandSetLabel(arr[3], x, y - 15, absolute, true);
                    return;
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x + 40, y + 10, absolute, true);
                    generateandSetLabel(arr[1], x - 40, y + 10, absolute, true);
                    generateandSetLabel(arr[2], x, y + 10, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y - 15, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y - 15, absolute, true);
                    return;
                }
                else if (arr.Count() == 6)
                {
                    // Six labels give three at y+15, two at y-5 and one at the top at y-25.
                    generateandSetLabel(arr[0], x + 40, y + 15, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y + 15, absolute, true);
                    generateandSetLabel(arr[2], x, y + 15, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y - 5, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y - 5, absolute, true);
                    generateandSetLabel(arr[5], x, y - 25, absolute, true);
                }
            }
            else
            {
                // Reached for houses 0, 3, 6 and 9, and for any other index not named above.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x, y - 10, absolute);
                    return;
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x - 25, y, absolute);
                    generateandSetLabel(arr[1], x + 25, y, absolute);
                    return;
                }
                else if (arr.Count() == 3)
                {
                    // Three labels give two at y-20, 40 apart, with the third centred at y+5.
                    generateandSetLabel(arr[0], x + 20, y - 20, absolute);
                    generateandSetLabel(arr[1], x - 20, y - 20, absolute);
                    generateandSetLabel(arr[2], x, y + 5, absolute);
                    return;
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x + 40, y - 15, absolute, true);
                    generateandSetLabel(arr[1], x - 40, y - 15, absolute, true);
                    generateandSetLabel(arr[2], x, y - 15, absolute, true);
                    generateandSetLabel(arr[3], x, y + 15, absolute, true);
                    return;
                }
                else if (arr.Count() == 5)
                {
                    // Five labels give three at y-15 (x+40, x-50, x-7) and two at y+15.
                    generateandSetLabel(arr[0], x + 40, y - 15, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y - 15, absolute, true);
                    generateandSetLabel(arr[2], x - 7, y - 15, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y + 15, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y + 15, absolute, true);
                    return;
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], x + 40, y - 15, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y - 15, absolute, true);
                    generateandSetLabel(arr[2], x - 7, y - 15, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y + 15, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y + 15, absolute, true);
                    // The sixth label goes far above both rows at y-50.
                    generateandSetLabel(arr[5], x, y - 50, absolute, true);
                }
            }

        }
        /// <summary>
        /// Only acts in the LagnaChartDetailed mode. The tapped label's text is taken as a sign
        /// number and the whole chart is rebuilt around it.
        /// </summary>
        private void lblRashi_TappedGesture(object sender, EventArgs e)
        {
            if (type == Tooltype.LagnaChartDetailed)
            {
                int housenum = Convert.ToInt16(lblhouse1.Text); // for how house should come in the 1 number place 
                // Old planet labels and lines are cleared first, so the rebuilt chart does not
                // draw over them.
                removePlanetLables();
                removeAllLines();
                Label lblrashi = (Label)sender;
                // Convert.ToInt16 throws a FormatException if the label text is not a number.
                rashino = Convert.ToInt16(lblrashi.Text);
                int srashino = Convert.ToInt16(lstmain[0]["Rashi"]);
                // A tapped 5 with a first-row Rashi of 3 gives rotate 2, or 1 once the rotateChart
                // step below has run.
                rotate = (rashino - srashino);
                // rotateChart is null when nothing subscribes. When a handler exists, rotate is
                // lowered by one before that handler runs.
                if (rotateChart != null)
                {
                    rotate = rotate - 1;
                    rotateChart(sender, e);
                }
                GenerateChart(lstmain, rashino);
            }
        }

        private void removePlanetLables()
        {
            // Snapshots the StackLayouts with ClassId "Rem" before removing them, so the children
            // collection is not changed while it is being enumerated. All is used only to call
            // Remove on each one.
            absolute.Children.OfType<StackLayout>().ToList().Where(x => x != null && x.ClassId == "Rem").ToList().All(x => absolute.Children.Remove(x));
        }
        private void removeAllLines()
        {
            // Removes every Line shape, for example those added by plotLine, again working from a
            // copied list.
            absolute.Children.OfType<Xamarin.Forms.Shapes.Line>().ToList().ForEach(x => absolute.Children.Remove(x));
            // Expects labels named lblhouse1 to lblhouse12. A missing name makes lbl null, and
            // setting TextColor then throws.
            for (int i = 1; i <= 12; i++)
            {
                var lbl = (Label)base.FindByName("lblhouse" + i.ToString());
                lbl.TextColor = Xamarin.Forms.Color.Gray;
            }

        }
        /// <summary>
        /// Colours house label houseno with c and draws a line in lineColor from p to the centre of
        /// that label.
        /// </summary>
        private void plotLine(int houseno, Point p, Xamarin.Forms.Color c, Xamarin.Forms.Brush lineColor)
        {
            var lblclicked = (Label)FindByName("lblhouse" + houseno.ToString());
            lblclicked.TextColor = c;
            // The end point comes from the label's laid-out position and size, so it depends on
            // the label having been laid out.
            var endPoint = getcenterpoint(lblclicked.X, lblclicked.Y, lblclicked.Width, lblclicked.Height);
            Xamarin.Forms.Shapes.Line line = new Xamarin.Forms.Shapes.Line
            {
                X1 = p.X,
                X2 = endPoint.X,
                Y1 = p.Y,
                Y2 = endPoint.Y,
                Stroke = lineColor
            };
            // The line stays on the layout until removeAllLines clears it.
            absolute.Children.Add(line);
        }

        private void absoluteLayout_Tapped(object sender, EventArgs e)
        {
            // A tap on the layout clears all lines and turns the house labels gray again.
            removeAllLines();
        }

        private void cbDegree_Tapped(object sender, EventArgs e)
        {
            // Applies the checkbox's current state to the degree labels.
            plotDegree(chkboxDeg.IsChecked);
        }

        private void cbMinutes_Tapped(object sender, EventArgs e)
        {
            // Applies the checkbox's current state to the minute labels.
            plotMin(chkboxMin.IsChecked);
        }

        private void chkboxDeg_CheckedChanged(object sender, CheckedChangedEventArgs e)

        {
            // The state is stored under the key "Degcheck" so it can be read back later.
            Xamarin.Essentials.Preferences.Set("Degcheck",chkboxDeg.IsChecked);
            if (chkboxDeg.IsChecked == true)
            {
                chkboxMin.IsVisible = true;
                lblM.IsVisible = true;

            }
            else
            {
                chkboxMin.IsVisible = true;
                lblM.IsVisible = true;
                // Unchecking degrees also unchecks minutes. When that changes the value, it raises
                // chkboxMin_CheckedChanged, which saves false and hides the minute labels.
                chkboxMin.IsChecked= false;
               
            }
               
            plotDegree(chkboxDeg.IsChecked);
        }

        private void chkboxMin_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // The state is stored under the key "MINcheck".
            Xamarin.Essentials.Preferences.Set("MINcheck",chkboxMin.IsChecked);
            plotMin(chkboxMin.IsChecked);
        }

        private void plotDegree(bool plot)
        {
            // Only labels whose ClassId is "deg" are shown or hidden.
            lstDeginlbl.Where(x => x.ClassId.ToString() == "deg").ToList().ForEach(x => x.IsVisible = plot);

        }

        private void plotMin(bool plot)
        {
            lstDeginlbl.Where(x => x.ClassId.ToString() == "min").ToList().ForEach(x =>
            {
                x.IsVisible = plot;
                // The check means the ′ mark is added at most once, no matter how often minutes
                // are toggled. It is added on hiding as well as on showing.
                if (!x.Text.Contains(@"′"))
                {
                    x.Text = x.Text + @"′";
                }
            });
        }

        private void chkboxHouse_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Only stores the flag. Nothing else happens in this handler.
            showPanel = chkboxHouse.IsChecked;


        }

        private Point getcenterpoint(double x, double y, double width, double height)
        {
            // With x=10, y=20, width=40 and height=30, the result is (30, 35).
            return new Point(x + width / 2, y + height / 2);
        }
    }

}
