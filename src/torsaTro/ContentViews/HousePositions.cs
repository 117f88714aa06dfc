using System;
using System.Collections.Generic;
using System.Linq;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.ContentViews
{
    /// <summary>
    /// House table beside PlanetPositions (kund): one row per house with the sign and degree of
    /// the house middle (rows of clsAstroCalc.getBhavMiddle), and, when showsignifications is set,
    /// the planets signifying the house (clsSignificators.getSignificationPL, as PlanetPositions).
    /// rotate counts houses from the sign the North chart was turned to.
    /// </summary>
    public class HousePositions : ContentView
    {
        public bool showsignifications = false;
        public int rotate = 0;

        List<Dictionary<string, string>> lstbhav;
        List<Dictionary<string, string>> lstpp;
        string[] plnames;
        string[] rashinames;
        Label lblName;
        Grid grid;

        public HousePositions(List<Dictionary<string, string>> bhav, List<Dictionary<string, string>> pp, string Title)
        {
            lstbhav = bhav;
            lstpp = pp;
            plnames = clsAstroCalc.getPlanetNames();
            rashinames = clsAstroCalc.getRashiNames();
            // Starts as the PlanetPositions significators checkbox starts.
            showsignifications = torsaTro.Pages.kund.blnCheckSignificator || Xamarin.Essentials.Preferences.Get("ppSignificatorCheck", false);

            lblName = new Label { Text = string.IsNullOrEmpty(Title) ? clsLanguage.getLanguageString("House Positions") : Title, Margin = new Thickness(10, 0, 0, 0), FontSize = 14, FontAttributes = FontAttributes.Bold, TextColor = clsGen.headingColor, TextDecorations = TextDecorations.Underline };
            grid = new Grid { VerticalOptions = LayoutOptions.Start, RowSpacing = 2, ColumnSpacing = 5 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 50 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 70 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 80 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var stk = new StackLayout();
            stk.Children.Add(lblName);
            stk.Children.Add(new Frame { HasShadow = true, BorderColor = Color.Black, Padding = new Thickness(10, 5), Margin = new Thickness(5, 0, 5, 5), CornerRadius = 10, Content = grid });
            Content = stk;
            rotationPosition();
        }

        /// <summary>
        /// Redraws the table with the current rotate.
        /// </summary>
        public void rotationPosition()
        {
            grid.Children.Clear();
            setLabel(clsLanguage.getLanguageString("House"), 0, 0);
            setLabel(clsLanguage.getLanguageString("Sign"), 0, 1);
            setLabel(clsLanguage.getLanguageString("D:M:S"), 0, 2);
            setLabel(clsLanguage.getLanguageString("Significators"), 0, 3).ClassId = "sig";

            // The houses each planet signifies: element 0 its position, the rest the houses it owns.
            var sig = new Dictionary<int, int[]>();
            for (int p = 0; p < 13 && p < lstpp.Count; p++)
                sig.Add(p, clsSignificators.getSignificationPL(p, lstpp, rotate, false));

            for (int i = 0; i < lstbhav.Count && i < 12; i++)
            {
                var dict = lstbhav[i];
                int house = ((i - rotate) % 12 + 12) % 12 + 1;
                int row = house;
                setLabel(house.ToString(), row, 0);
                setLabel(rashinames[Convert.ToInt16(dict["Rashi"])], row, 1);
                setLabel(dict["Degree"], row, 2);
                var planets = sig.Where(x => x.Key > 0 && x.Value.Contains(house)).Select(x => plnames[x.Key]);
                setLabel(string.Join(", ", planets), row, 3).ClassId = "sig";
            }
            showSignifications();
        }

        /// <summary>
        /// Shows or hides the significators column as showsignifications says.
        /// </summary>
        public void showSignifications()
        {
            grid.Children.OfType<Label>().Where(x => x.ClassId == "sig").ToList().ForEach(x => x.IsVisible = showsignifications);
        }

        Label setLabel(string text, int row, int col)
        {
            var lbl = new Label { Text = text, HorizontalTextAlignment = TextAlignment.Center };
            if (row == 0) lbl.FontAttributes = FontAttributes.Bold;
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            grid.Children.Add(lbl);
            return lbl;
        }
    }
}
