using System;
using System.Linq;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.ContentViews
{
    /// <summary>
    /// House aspects (pgHouseAspects): one row per planet of clsAstroCalc.lagnachart, one column
    /// per house; a cell is marked where the planet casts its drishti on the house
    /// (clsSignificators.getDrishtiHouse, as the North chart's aspect lines).
    /// </summary>
    public class viewAspectsHouse : ContentView
    {
        public viewAspectsHouse()
        {
            var lagnachart = clsAstroCalc.lagnachart;
            var grid = new Grid { BackgroundColor = Color.LightGray, Padding = 0, ColumnSpacing = 1, RowSpacing = 1 };
            for (int i = 0; i <= 12; i++)
                grid.ColumnDefinitions.Add(new ColumnDefinition());

            grid.Children.Add(getLabel("", Color.Black), 0, 0);
            for (int h = 1; h <= 12; h++)
                grid.Children.Add(getLabel(h.ToString(), Color.Black), h, 0);

            int row = 1;
            foreach (var dict in lagnachart)
            {
                string planet = dict["Planets"];
                // The ascendant casts no aspect.
                if (planet == "0") continue;
                // [0] is the planet's own house, the rest the houses it aspects.
                int[] houses = clsSignificators.getDrishtiHouse(planet, lagnachart, 0);
                grid.Children.Add(getLabel(clsGen.getPlnetLangwise(Convert.ToInt32(planet), true), clsGen.getPlanetColor(planet)), 0, row);
                for (int h = 1; h <= 12; h++)
                    grid.Children.Add(getLabel(houses.Skip(1).Contains(h) ? "✓" : "", clsGen.getPlanetColor(planet)), h, row);
                row++;
            }
            Content = grid;
        }

        Label getLabel(string text, Color textcolor)
        {
            return new Label
            {
                Text = text,
                FontSize = 13,
                WidthRequest = 40,
                TextColor = textcolor,
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }
    }
}
