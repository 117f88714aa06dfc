/*
 * Builds a 14 by 14 grid of labels showing how each pair of planets 0..12 relates, from the aspect
 * table that clsAstroCalc.GetAspect computes for the current clsAstroCalc.pp. Row 0 and column 0
 * carry the planet names in planet colours, and every other cell carries the raw aspect text on a
 * background picked from its code. The light gray grid background shows through the one-unit
 * spacing as cell borders.
 */
using System;
using System.Linq;
using torsaTro.AstroClasses;
using Xamarin.Forms;

namespace torsaTro.ContentViews
{
    /// <summary>
    /// The planet-to-planet aspect grid of the Aspects page as a view (pgWesternWheel): planets
    /// 0..12 across and down, each cell a clsAstroCalc.GetAspect entry "text\ncode" coloured by
    /// getaspectColor(code).
    /// </summary>
    public class viewAspects : ContentView
    {
        Grid grid;

        public viewAspects()
        {
            grid = new Grid { BackgroundColor = Color.LightGray, Padding = 0, ColumnSpacing = 1, RowSpacing = 1 };
            // Index 0 is the header row and column and 1..13 are the planets, so planet p sits at
            // row and column p + 1.
            for (int i = 0; i <= 13; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            grid.Children.Add(new Label { BackgroundColor = Color.White }, 0, 0);
            for (int i = 1; i <= 13; i++)
            {
                grid.Children.Add(getLabel(Gen_Classes.clsGen.getPlnetLangwise(i - 1, true), Color.White, Gen_Classes.clsGen.getPlanetColor((i - 1).ToString())), i, 0);
                grid.Children.Add(getLabel(Gen_Classes.clsGen.getPlnetLangwise(i - 1, true), Color.White, Gen_Classes.clsGen.getPlanetColor((i - 1).ToString())), 0, i);
            }

            // The table must be at least 13 by 13, because indices 0..12 are read in both
            // dimensions.
            string[,] aspectres = new clsAstroCalc().GetAspect(clsAstroCalc.pp);
            for (int i = 1; i <= 13; i++)
            {
                for (int j = 1; j <= 13; j++)
                {
                    // Read transposed, as the Aspects page does.
                    string aspect = aspectres[j - 1, i - 1];
                    var aspectsplit = aspect.Split('\n');
                    Color clr = Color.White;
                    // A cell is coloured only when it has text before the newline and a part after
                    // it. For "x\n3", code 3 goes to getaspectColor, while an empty or one-part
                    // cell stays white.
                    if (!string.IsNullOrEmpty(aspectsplit[0]) && aspectsplit.Count() > 1)
                        clr = clsAstroCalc.getaspectColor(Convert.ToInt32(aspectsplit[1]));
                    grid.Children.Add(getLabel(aspect, clr, Color.Black), j, i);
                }
            }
            Content = grid;
        }

        Label getLabel(string text, Color back, Color textcolor)
        {
            return new Label
            {
                Text = text,
                FontSize = 13,
                WidthRequest = 50,
                TextColor = textcolor,
                BackgroundColor = back,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }
    }
}
