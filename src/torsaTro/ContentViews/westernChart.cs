using System;
using System.Collections.Generic;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace torsaTro.ContentViews
{
    /// <summary>
    /// Western wheel (pgWesternWheel): a ring of the twelve signs with the ascendant at the left,
    /// signs running counter-clockwise, and each body of the lagna chart rows placed inside the
    /// ring at its longitude (Rashi * 30 + the degree part of "Degree").
    /// </summary>
    public class westernChart : ContentView
    {
        double size = 330;

        public westernChart(List<Dictionary<string, string>> lst)
        {
            var absolute = new AbsoluteLayout { WidthRequest = size, HeightRequest = size, BackgroundColor = Color.White };
            double c = size / 2, R = size / 2 - 5, r = R - 30;
            string[] rashinames = clsAstroCalc.getRashiNames(true);
            string[] plnames = clsAstroCalc.getPlanetNames(true);

            double asc = longitude(lst[0]);

            absolute.Children.Add(new Ellipse { Stroke = Brush.Black, StrokeThickness = 1 }, new Xamarin.Forms.Rectangle(c - R, c - R, 2 * R, 2 * R));
            absolute.Children.Add(new Ellipse { Stroke = Brush.Black, StrokeThickness = 1 }, new Xamarin.Forms.Rectangle(c - r, c - r, 2 * r, 2 * r));

            for (int k = 0; k < 12; k++)
            {
                Point p1 = point(c, r, k * 30, asc), p2 = point(c, R, k * 30, asc);
                absolute.Children.Add(new Line { X1 = p1.X, Y1 = p1.Y, X2 = p2.X, Y2 = p2.Y, Stroke = Brush.Black, StrokeThickness = 1 }, new Xamarin.Forms.Rectangle(0, 0, size, size));
                Point pt = point(c, (R + r) / 2, k * 30 + 15, asc);
                absolute.Children.Add(new Label { Text = rashinames[k], FontSize = 11, TextColor = Color.Black }, new Xamarin.Forms.Rectangle(pt.X - 12, pt.Y - 8, 30, 16));
            }

            // The ascendant line across the wheel.
            Point a1 = point(c, R, asc, asc), a2 = point(c, R, asc + 180, asc);
            absolute.Children.Add(new Line { X1 = a1.X, Y1 = a1.Y, X2 = a2.X, Y2 = a2.Y, Stroke = Brush.Gray, StrokeThickness = 1 }, new Xamarin.Forms.Rectangle(0, 0, size, size));

            // Bodies close to one placed before them go one step further in, so labels don't overlap.
            var placed = new List<double>();
            foreach (var dict in lst)
            {
                string planet = dict["Planets"];
                if (planet == "0") continue;
                double lon = longitude(dict);
                int step = 0;
                foreach (var l in placed)
                    if (Math.Abs(((lon - l) % 360 + 540) % 360 - 180) < 8) step++;
                placed.Add(lon);
                Point pp = point(c, r - 18 - step * 18, lon, asc);
                absolute.Children.Add(new Label { Text = plnames[Convert.ToInt32(planet)], FontSize = 12, TextColor = clsGen.getPlanetColor(planet) }, new Xamarin.Forms.Rectangle(pp.X - 12, pp.Y - 8, 30, 16));
            }
            Content = absolute;
        }

        static double longitude(Dictionary<string, string> dict)
        {
            string[] arr = clsGen.DMStoArray(dict["Degree"]);
            return Convert.ToInt32(dict["Rashi"]) * 30 + Convert.ToDouble(arr[0]) + Convert.ToDouble(arr[1]) / 60;
        }

        /// <summary>
        /// The point at radius rad for a longitude: the ascendant at the left, later longitudes
        /// counter-clockwise.
        /// </summary>
        static Point point(double c, double rad, double lon, double asc)
        {
            double phi = (180 + lon - asc) * Math.PI / 180;
            return new Point(c + rad * Math.Cos(phi), c - rad * Math.Sin(phi));
        }
    }
}
