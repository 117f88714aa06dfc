using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace torsaTro.ContentViews
{
    /// <summary>
    /// East Indian (Bangla) chart: the signs stay in fixed places, Aries in the top middle box and
    /// the rest counter-clockwise; the four corner boxes are cut by a diagonal into two signs each.
    /// Rows are read as in SouthChart: "Rashi" 0..11 and "Planets" the planet index.
    /// </summary>
    public class BanglaChart : ContentView
    {
        // to get image data to enable sharing this as an image
        public delegate void DrawImageHandler(Action<byte[]> action);
        public DrawImageHandler OnDrawing;

        string[] arrplnts;
        Label lblChartName;
        Grid grid;
        // One box per sign, index 0 = Aries.
        FlexLayout[] boxes = new FlexLayout[12];

        public BanglaChart(List<Dictionary<string, string>> lst, string Heading = "", Gen_Classes.Tooltype charttype = Gen_Classes.Tooltype.lagnachart)
        {
            build(Heading, charttype);
            LoadChart(lst);
        }

        /// <summary>
        /// For the navamsa or moon chart: the divisional House, Rashi and Rashi_Name of each planet
        /// are taken from lstNav, or computed from bd when lstNav is empty.
        /// </summary>
        public BanglaChart(List<Dictionary<string, string>> lst, List<Dictionary<string, string>> lstNav, Models.torsatro bd,
            string Heading = "", Gen_Classes.Tooltype charttype = Gen_Classes.Tooltype.lagnachart, int navOrMoon = 0)
        {
            build(Heading, charttype);
            AstroClasses.clsAstroCalc cs = new AstroClasses.clsAstroCalc();
            if (lstNav == null || lstNav.Count <= 0)
            {
                if (navOrMoon == 0)
                    lstNav = cs.getNavamsaValues(bd, Gen_Classes.clsGen.getselectLangIndex(), 0);
                else
                    lstNav = cs.getMoonValues(bd, Gen_Classes.clsGen.getselectLangIndex(), 0);
            }
            // Navamsa rows keep the planet under "Planets" and moon rows under "Planet".
            string key = navOrMoon == 1 ? "Planet" : "Planets";
            List<Dictionary<string, string>> cpy = new List<Dictionary<string, string>>();
            foreach (Dictionary<string, string> item in lst)
            {
                var row = new Dictionary<string, string>(item);
                var nav = lstNav.FirstOrDefault(x => x.ContainsKey(key) && x[key] == item["Planets"]);
                if (nav != null)
                {
                    row["House"] = nav["House"];
                    row["Rashi"] = nav["Rashi"];
                    row["Rashi_Name"] = nav["Rashi_Name"];
                }
                cpy.Add(row);
            }
            LoadChart(cpy);
        }

        private void build(string Heading, Gen_Classes.Tooltype charttype)
        {
            HeightRequest = 300;
            WidthRequest = 300;
            BackgroundColor = Color.White;
            if (charttype == Gen_Classes.Tooltype.LagnaChartDetailed)
                WidthRequest = App.ScreenWidth;
            arrplnts = AstroClasses.clsAstroCalc.getPlanetNames(true);

            lblChartName = new Label { Text = Heading, FontSize = 14, FontAttributes = FontAttributes.Bold, TextColor = Gen_Classes.clsGen.headingColor, TextDecorations = TextDecorations.Underline, Margin = new Thickness(10, 10, 5, 0) };
            lblChartName.IsVisible = !string.IsNullOrEmpty(Heading);

            grid = new Grid { Margin = 5, RowSpacing = 0, ColumnSpacing = 0, MinimumHeightRequest = 300, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            for (int i = 0; i < 3; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            // Frame and the lines around the middle boxes.
            grid.Children.Add(new Xamarin.Forms.Shapes.Rectangle { Stroke = Brush.Black, StrokeThickness = 1 }, 0, 3, 0, 3);
            grid.Children.Add(new Xamarin.Forms.Shapes.Rectangle { Stroke = Brush.Black, StrokeThickness = 1 }, 1, 2, 0, 3);
            grid.Children.Add(new Xamarin.Forms.Shapes.Rectangle { Stroke = Brush.Black, StrokeThickness = 1 }, 0, 3, 1, 2);

            // Corner diagonals, each from the outer corner to the corner of the centre box.
            grid.Children.Add(diagonal(0, 0, 1, 1), 0, 0);
            grid.Children.Add(diagonal(1, 0, 0, 1), 2, 0);
            grid.Children.Add(diagonal(0, 1, 1, 0), 0, 2);
            grid.Children.Add(diagonal(1, 1, 0, 0), 2, 2);

            // sign index, column, row, horizontal, vertical
            box(0, 1, 0, LayoutOptions.Center, LayoutOptions.Center);   // Aries, top middle
            box(1, 0, 0, LayoutOptions.End, LayoutOptions.Start);       // Taurus, top-left upper half
            box(2, 0, 0, LayoutOptions.Start, LayoutOptions.End);       // Gemini, top-left lower half
            box(3, 0, 1, LayoutOptions.Center, LayoutOptions.Center);   // Cancer, left middle
            box(4, 0, 2, LayoutOptions.Start, LayoutOptions.Start);     // Leo, bottom-left upper half
            box(5, 0, 2, LayoutOptions.End, LayoutOptions.End);         // Virgo, bottom-left lower half
            box(6, 1, 2, LayoutOptions.Center, LayoutOptions.Center);   // Libra, bottom middle
            box(7, 2, 2, LayoutOptions.Start, LayoutOptions.End);       // Scorpio, bottom-right lower half
            box(8, 2, 2, LayoutOptions.End, LayoutOptions.Start);       // Sagittarius, bottom-right upper half
            box(9, 2, 1, LayoutOptions.Center, LayoutOptions.Center);   // Capricorn, right middle
            box(10, 2, 0, LayoutOptions.End, LayoutOptions.End);        // Aquarius, top-right lower half
            box(11, 2, 0, LayoutOptions.Start, LayoutOptions.Start);    // Pisces, top-right upper half

            var stk = new StackLayout();
            stk.Children.Add(lblChartName);
            stk.Children.Add(grid);
            Content = stk;
        }

        private Line diagonal(double x1, double y1, double x2, double y2)
        {
            return new Line { X1 = x1, Y1 = y1, X2 = x2, Y2 = y2, Aspect = Stretch.Fill, Stroke = Brush.Black, StrokeThickness = 1 };
        }

        private void box(int sign, int column, int row, LayoutOptions horizontal, LayoutOptions vertical)
        {
            var flx = new FlexLayout { Wrap = FlexWrap.Wrap, Margin = new Thickness(4), HorizontalOptions = horizontal, VerticalOptions = vertical, WidthRequest = 60 };
            boxes[sign] = flx;
            grid.Children.Add(flx, column, row);
        }

        private void LoadChart(List<Dictionary<string, string>> lst)
        {
            // As in SouthChart, Rashi is matched as the text "0".."11"; other values are not plotted.
            for (int i = 0; i < 12; i++)
            {
                foreach (var xp in lst.Where(px => px["Rashi"] == i.ToString()))
                {
                    string item = xp["Planets"];
                    Label lblplnt = new Label { Text = arrplnts[Convert.ToInt32(item)], FontSize = 12 };
                    lblplnt.Margin = new Thickness(2, 0, 2, -5);
                    lblplnt.TextColor = Gen_Classes.clsGen.getPlanetColor(item);
                    boxes[i].Children.Add(lblplnt);
                }
            }
        }
    }
}
