/*
 * Builds the planet labels for a north-style chart and draws aspect lines when a planet is tapped.
 * generateandSetLabel filters out some planet indices, finds the lstmain row whose Planets field
 * lists the index, and places a horizontal stack on the absolute layout. The stack holds an
 * optional marker label, the planet name label and, in LagnaChartDetailed mode, degree and minute
 * labels. In that mode, tapping the name label passes the stack to Showchart. Showchart reads the
 * index back from the label's StyleId and plots one line per nonzero house that
 * clsSignificators.getDrishtiHouse returns.
 */
using torsaTro.Models;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Render;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using static torsaTro.Gen_Classes.clsGen;
using Xamarin.Essentials;
using FFImageLoading.Forms;
using Xamarin.Forms.Shapes;
using System.Linq;
using System.Text.RegularExpressions;
using torsaTro.Gen_Classes;
using Xamarin.Forms.Internals;

namespace torsaTro.ContentViews
{
    public partial class NorthChart1 : ContentView, INotifyPropertyChanged
    {        
        public delegate void DrawImageHandler(Action<byte[]> action);
      
        private async void Showchart(StackLayout stk)
        {
            removeAllLines();

            // The stack must hold a Label with ClassId "Rem", as generateandSetLabel builds; its StyleId
            // carries the planet index text.
            var text = stk.Children.OfType<Label>().FirstOrDefault(x => x.ClassId == "Rem").StyleId;

            // The returned houses depend on the tapped planet, the chart rows in lstmain and the
            // current rotation.
            int[] house = torsaTro.Gen_Classes.clsSignificators.getDrishtiHouse(text, lstmain, rotate);

            // Lines start from the centre of the tapped stack's bounds within the layout.
            var point = getcenterpoint(stk.X, stk.Y, stk.Width, stk.Height);

            for (int j = 0; j < house.Count(); j++)
            {
                // The first entry is drawn in green; every later entry uses the planet label's own
                // colour, with a red brush.
                Color clr = j == 0 ? Color.Green : stk.Children.OfType<Label>().FirstOrDefault(x => x.ClassId == "Rem").TextColor;
                Brush brsh = j == 0 ? Brush.Green : Brush.Red;


                // A zero entry means no house, so no line is plotted for it.
                if(house[j] != 0)
                {
                    plotLine(house[j], point, clr, brsh);
                }
            }
        }

        void removeLine(Line x) {
            this.absolute.Children.Remove(x);         
        }

        // setPlanets passes crowded = true for every label of a house holding four or more; the
        // label is built the same either way.
        private async void generateandSetLabel(string text, double x, double y, AbsoluteLayout absolute, bool crowded = false)
        {
            // Unless ShowAllPlanets is on, indices 10, 11 and 12 get no label.
            if(! clsAppSettings.ShowAllPlanets)
            {
                if (text == "10" || text == "11" || text == "12") return;
            }
            
            if (string.IsNullOrEmpty(text)) return;
            // Index 0 is dropped whenever the chart is rotated, and the Lal Kitab view also drops
            // 0, 10, 11 and 12.
            if (rotate != 0 && text == "0") return;
            if (isLalkitab && (text == "0" || text == "10" || text == "11" || text == "12") ) return;

            // Planets is split on runs of non-digits and compared as whole tokens. For example,
            // "1, 14" gives "1" and "14", so text "4" does not match that row.
            var item = lstmain.FirstOrDefault(xn => xn["Planets"] != null && Regex.Split(xn["Planets"], @"\D+").Contains(text));
            StackLayout stkmain = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                ClassId = "Rem"
            };

            var lbl = new Label
            {
                Text = this.arrplanets[Convert.ToInt16(text)],
                TextColor = getPlanetColor(text),
                ClassId = "Rem",
                StyleId = text
            };

            if(this.usesmallfont)
            {
                lbl.FontSize = this.fontsize;
            }
           
            if (this.type == Gen_Classes.Tooltype.LagnaChartDetailed)
            {
                bool sunconjunct = false;
                var deginlbl = new Label { TextColor = Color.Red };

                // Markers are stacked one per line in this order: retrograde, debilitated,
                // combust, exalted. Combust is only read when the row has that key.
                if (!string.IsNullOrEmpty(item["Retrograde"])) deginlbl.Text = "⁃";
                
                if (!string.IsNullOrEmpty(item["Deblitated"])) deginlbl.Text += string.IsNullOrEmpty(deginlbl.Text) ? "✷" : "\n✷";

                if (item.ContainsKey("Combust")) {
                    if (!string.IsNullOrEmpty(item["Combust"])) {
                        deginlbl.Text += string.IsNullOrEmpty(deginlbl.Text) ? "☀" : "\n☀";
                        sunconjunct = true;
                        // With retrograde and combust both present, the two leading spaces shift
                        // the marker text.
                        if (deginlbl.Text.Contains("⁃")) deginlbl.Text = "  " + deginlbl.Text;
                    }
                }


                if (!string.IsNullOrEmpty(item["Exalted"])) deginlbl.Text += string.IsNullOrEmpty(deginlbl.Text) ? "＋" : "\n＋";

                if(!string.IsNullOrEmpty(deginlbl.Text))
                {
                    // The name label is pulled left only when a marker label is shown, and further
                    // up and left when the planet is combust.
                    lbl.Margin = sunconjunct ? new Thickness(-8,-3, 0, 0) : new Thickness(-5, 0, 0, 0);
                    lbl.VerticalOptions = LayoutOptions.CenterAndExpand;
                    lbl.VerticalTextAlignment = TextAlignment.Center;
                    stkmain.Children.Add(deginlbl);
                }                                                              

            }

            stkmain.Children.Add(lbl);
                       
            if (this.type == Gen_Classes.Tooltype.LagnaChartDetailed) {

                var deg = item["Degree"];

                string[] arr = clsGen.DMStoArray(deg);

                // The degree and minute labels start visible or hidden according to their
                // checkboxes. Both are kept in lstDeginlbl.
                var isdeg = (this.chkboxDeg.IsChecked) ? true : false;
                var ismin = (this.chkboxMin.IsChecked) ? true : false;
               
                var stkdeg = new StackLayout { Orientation = StackOrientation.Horizontal };
                stkdeg.Margin = new Thickness(-3, -5, 0, 0);

                var lbldeg = new Label { Text = arr[0] + "°" };
                lbldeg.Margin = new Thickness(-3, 0, 0, 0);
                lbldeg.FontSize = 10;
                lbldeg.IsVisible = isdeg;
                lbldeg.ClassId = "deg";

                var lblmin = new Label { Text = arr[1], FontSize = 10 };
                lblmin.IsVisible = ismin;
                lblmin.Margin = new Thickness(-5,0,0,0);
                lblmin.ClassId = "min";

                stkdeg.Children.Add(lbldeg);
                stkdeg.Children.Add(lblmin);

                this.lstDeginlbl.Add(lbldeg);
                this.lstDeginlbl.Add(lblmin);

                stkmain.Children.Add(stkdeg);
            }


            // The stack is offset 15 units left of the given x.
            absolute.Children.Add(stkmain, new Xamarin.Forms.Rectangle(x - 15, y, lbl.HeightRequest, lbl.WidthRequest), AbsoluteLayoutFlags.None);

            if (this.type == Gen_Classes.Tooltype.LagnaChartDetailed) {

                var tap = new TapGestureRecognizer();

                // Only the name label gets the tap, and it hands Showchart the whole stack so the
                // stack's bounds set the line origin.
                tap.Tapped += delegate (object s, EventArgs e)
                {
                    Showchart(stkmain);
                };

                lbl.GestureRecognizers.Add(tap);
            }
        }
    }
}
