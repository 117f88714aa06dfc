/*
 * Builds a Yogini dasha table in a Xamarin.Forms grid as soon as the view is constructed.
 * setYogini reads the current birth record and the Moon position from clsAstroCalc's static state
 * and works out the starting yogini and its remaining balance. It then writes a title row, a
 * balance row, a header row and 24 period rows through addCell. Each period's end date becomes the
 * next period's start, and the row whose span contains today gets a highlight box behind its
 * labels.
 */
using System;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.Pages;
using Newtonsoft.Json;
using SkiaSharp;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace torsaTro.ContentViews
{
    public partial class viewYogniDasha : ContentView
    {
        /// <summary>
        /// The table is built here, so birth data and planet positions must already be set before
        /// this view is created.
        /// </summary>
        public viewYogniDasha()
        {
            InitializeComponent();
            setYogini();
        }

        // The eight yoginis, their lords (planet index) and years (36 in all).
        static readonly string[] yoginis = { "Mangala", "Pingala", "Dhanya", "Bhramari", "Bhadrika", "Ulka", "Siddha", "Sankata" };
        static readonly int[] yoginiLords = { 2, 1, 5, 3, 4, 7, 6, 8 };
        const double daysInYear = 365.25;

        /// <summary>
        /// Yogini dasha of the current birth data: the first yogini is (Moon's nakshatra + 3) mod 8
        /// (nakshatras counted from 1, Ashwini), cut to the part of the nakshatra the Moon has still
        /// to cross (the balance); the others follow in order, three rounds of the 36 years from
        /// the start of the first. The row holding today is marked.
        /// </summary>
        private void setYogini()
        {
            torsatro bd = AstroClasses.clsAstroCalc.currentBirthdta;
            // Each nakshatra spans 13.333 degrees; pp[3] is read as the Moon's longitude in
            // degrees. For example, a longitude of 100 gives nak 7, first (7+3)%8 = 2 and left
            // 0.5.
            double span = 360.0 / 27.0, moon = AstroClasses.clsAstroCalc.pp[3];
            int nak = (int)(moon / span);
            int first = (nak + 3) % 8;
            double left = 1 - (moon - nak * span) / span;
            DateTime birth = new DateTime(Convert.ToInt32(bd.Year), Convert.ToInt32(bd.Month), Convert.ToInt32(bd.Date));
            // Backdates the first period by its elapsed part. In the example, 0.5 * 3 * 365.25 =
            // 547.875 days before birth, so that period ends 1.5 years after birth.
            DateTime start = birth.AddDays(-(1 - left) * (first + 1) * daysInYear);
            string[] plnames = AstroClasses.clsAstroCalc.getPlanetNames(false);

            // Four columns are added on each call, so the table must be built only once per
            // instance.
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition());
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition());
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition());
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition());
            double balance = left * (first + 1);
            // The fraction of a year becomes months, and the remaining fraction of a month becomes
            // days at 30.4375 days (365.25 / 12). Each part is truncated, so 1.5 years gives 1Y 6M
            // 0D.
            int years = (int)balance, months = (int)((balance - years) * 12), days = (int)(((balance - years) * 12 - months) * 30.4375);
            addCell(0, 0, clsLanguage.getLanguageString("Yogini Dasha"), 4);
            addCell(1, 0, clsLanguage.getLanguageString("Balance") + ": " + clsLanguage.getLanguageString(yoginis[first]) + " " + years + "Y " + months + "M " + days + "D", 4);
            string[] heads = { "Yogini", "Lord", "Start", "End" };
            for (int c = 0; c < 4; c++)
                addCell(2, c, clsLanguage.getLanguageString(heads[c]));
            // The 24 rows are three rounds of eight; data rows start at row 3, after the title,
            // balance and header rows.
            for (int i = 0; i < 24; i++)
            {
                int y = (first + i) % 8;
                DateTime end = start.AddDays((y + 1) * daysInYear);
                int row = i + 3;
                addCell(row, 0, clsLanguage.getLanguageString(yoginis[y]) + " (" + (y + 1) + ")");
                addCell(row, 1, plnames[yoginiLords[y]]);
                // The first period's computed start falls before birth, so birth is shown instead.
                addCell(row, 2, i == 0 ? birth.ToString("dd-MM-yyyy") : start.ToString("dd-MM-yyyy"));
                addCell(row, 3, end.ToString("dd-MM-yyyy"));
                // The interval is half-open, so a boundary day highlights only the period that
                // starts on it.
                if (DateTime.Today >= start && DateTime.Today < end)
                {
                    BoxView marker = new BoxView { Color = Color.FromHex("#e7ff89") };
                    Grid.SetRow(marker, row);
                    Grid.SetColumnSpan(marker, 4);
                    mainGrid.Children.Add(marker);
                    // Lowering the highlight box keeps it behind the labels that were added before
                    // it.
                    mainGrid.LowerChild(marker);
                }
                start = end;
            }
        }

        private void addCell(int row, int col, string text, int colspan = 1)
        {
            Label lbl = new Label { Text = text, Padding = new Thickness(3) };
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            Grid.SetColumnSpan(lbl, colspan);
            mainGrid.Children.Add(lbl);
        }

        private void dnd(BoxView x)
        {

            x.Color = Color.Transparent;
            mainGrid.Children.Remove(x);

        }


    }
}
