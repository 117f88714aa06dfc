/*
 * Builds a three-column grid of dasha periods from a string table, below a two-row heading. The
 * constructor loads planet names and derives the heading from the first row's planet and the last
 * row's date. It then fills one grid row per table row. Column 0 of each table row is a position
 * in the Dasavimyogini planet sequence, whose entry indexes the planet-name list.
 */
using System;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.ContentViews {
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class dashaDisplay : ContentView {

        String[] DashaplNames;
        int[] DashaPlSeq;
        String[] PlNames;

        public dashaDisplay(String[,] arrDasha, DateTime startingDate, String[] DahsaPLnames, bool showtime = false) {

            InitializeComponent();

            PlNames = clsAstroCalc.getPlanetNames(true);
            DashaPlSeq = AstroClass.Dasavimyogini.PlanetSeq;

            int outerlength = arrDasha.GetLength(0);
            DashaplNames = DahsaPLnames;


            String startingdt = (startingDate == DateTime.MinValue ? "" : ConvertDatetimetoString(startingDate));


            // The last row's date is the overall end date. An empty table makes this index -1,
            // which throws.
            DateTime endingdate = Convert.ToDateTime(arrDasha[outerlength - 1, 1]);

            // Only the calendar years are subtracted, so 2010-11-05 to 2029-02-01 reads "19 Year".
            // With no starting date, the year part is a single space.
            String heading = PlNames[getDashaPLName(Convert.ToInt16(arrDasha[0, 0]))] + " - " + (String.IsNullOrEmpty(startingdt) ? " " : (endingdate.Year - startingDate.Year).ToString() + " Year");

            String fulldates = clsLanguage.getLanguageString("Period") + ": " + startingdt + " - " + ConvertDatetimetoString(endingdate);

            AddHeading(heading, fulldates);

            loadControl(arrDasha, startingdt, outerlength,showtime);
        }

        /// <summary>
        /// Maps a sequence position to a planet number, which then indexes PlNames.
        /// </summary>
        private int getDashaPLName(int index) {
            return DashaPlSeq[index];
        }

        private void loadControl(String[,] dasha, String starting, int outerlength,bool showtime) {


            // Grid rows 0 and 1 hold the heading, so table row i goes to grid row i + 2.
            if (!showtime) {
                addTexBlock(2, 1, starting);
            }

            for (int i = 0; i < outerlength; i++) {
                addTexBlock(i + 2, 0, getDashaPLName(Convert.ToInt16(dasha[i, 0])));

                if (!showtime) {
                    addTexBlock(i + 2, 2, ConvertDatetimetoString(Convert.ToDateTime(dasha[i, 1])));

                    // Each later row starts where the previous one ended: end dates 01/01/2020 and
                    // 01/06/2021 give grid row 3 the span 01/01/2020 to 01/06/2021.
                    if (i != 0) {
                        addTexBlock(i + 2, 1, ConvertDatetimetoString(Convert.ToDateTime(dasha[i - 1, 1])));

                    }
                }
                else {
                    // In showtime mode, column 1 shows the row's own date and column 2 shows its
                    // third field as raw text.
                    addTexBlock(i + 2, 1, ConvertDatetimetoString(Convert.ToDateTime(dasha[i, 1])));
                    addTexBlock(i + 2, 2, dasha[i, 2]);

                }
            }
        }

        private void addTexBlock(int row, int col, int plno) {
            Label lbl = new Label { Text = PlNames[plno], Padding = new Thickness(5) };
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            maingrid.Children.Add(lbl);
        }

        private void addTexBlock(int row, int col, String text) {
            Label lbl = new Label { Text = text, Padding = new Thickness(5) };
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);

            maingrid.Children.Add(lbl);
        }

        private String ConvertDatetimetoString(DateTime dt) {
            return dt.ToString("dd/MM/yyyy");
        }

        private void AddHeading(String textheading, String textperiod) {
            // The negative bottom margin pulls the period label up against the heading. Both
            // labels span all three columns.
            Label lbl = new Label { Text = textheading, FontSize = 20, Padding = new Thickness(5, 5, 5, 5), Background = Brush.AliceBlue, Margin = new Thickness(0, 0, 0, -5) };
            Grid.SetRow(lbl, 0);
            Grid.SetColumnSpan(lbl, 3);
            Grid.SetColumn(lbl, 0);
            maingrid.Children.Add(lbl);

            lbl = new Label { Text = textperiod, FontSize = 14, Padding = new Thickness(5), Background = Brush.AliceBlue };
            Grid.SetRow(lbl, 1);
            Grid.SetColumnSpan(lbl, 3);
            Grid.SetColumn(lbl, 0);
            maingrid.Children.Add(lbl);



        }
    }


}
