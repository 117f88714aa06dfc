/*
 * Shows three 9-by-9 planet relationship tables for a stored birth record. On the first appearance
 * with a network connection, it loads localized relationship names, draws planet-name headers in
 * row 0 and column 0 of each grid, then calls setData. setData clears the body cells and fetches
 * the tables on a worker thread through GetResult, which posts the birth details to a web service.
 * It then writes each returned string into its cell, translating it through arrmaitri when it
 * matches one of five relationship keys. setData also runs from the Quickshow_ChangeData handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
using torsaTro.Models;
using Rg.Plugins.Popup.Extensions;
using torsaTro.Gen_Classes;
using Xamarin.Forms.Xaml;
using torsaTro.Render;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Maitri : ContentPage
    {
        /// <summary>
        /// Becomes true only after setData fills all three grids, so a failed load or an offline
        /// alert leaves it false and the next OnAppearing builds and loads again.
        /// </summary>
        public bool appear = false;
        /// <summary>
        /// Localized text for the relationship keys in the fixed order Mitra, Shatru, Ati-Shatru,
        /// Ati-Mitra, Sam, which both SetLabelToGrid overloads index into; it is filled in
        /// OnAppearing before any cell is drawn.
        /// </summary>
        string[] arrmaitri = new string[5];
        /// <summary>
        /// Latest service response; setData reads entries 0, 1 and 2 for grid1, grid2 and grid3.
        /// </summary>
        List<string[,]> lstres = new List<string[,]>();
        torsatro bd = new torsatro();
        public Maitri()
        {
            InitializeComponent();
            // Each title is a localized prefix, then a space, then the localized Maitri word.
            string prstr = " " + clsLanguage.getLanguageString("Maitri");
            lbl3.Text = clsLanguage.getLanguageString("Panchda") + prstr;
            lbl2.Text = clsLanguage.getLanguageString("Tatkalik") + prstr;
            lbl1.Text = clsLanguage.getLanguageString("Naisargik") + prstr;
            clsGen.CurrentPage = "Maitri";
        }
        private void CreateGrid()
        {
            // Blank label for the corner cell at column 0, row 0, where the two header lines meet.
            SetLabelToGrid("", 0, 0, grid1, Color.White);
            SetLabelToGrid("", 0, 0, grid2, Color.White);
            SetLabelToGrid("", 0, 0, grid3, Color.White);

            string[] planetsNames = clsAstroCalc.getPlanetNames(true);
            for (int i = 1; i <= 9; i++)
            {
                // planetsNames is read from index 1, so the list must hold at least ten entries;
                // planet i takes its own colour, e.g. planetsNames[1] (Sun) takes colour "1".
                string prstr = planetsNames[i];
                Color color = clsGen.getPlanetColor(i.ToString());
                // The same name heads column i in row 0 and row i in column 0, so each grid gets a
                // 10-by-10 frame.
                SetLabelToGrid(prstr, i, 0, grid1, color);
                SetLabelToGrid(prstr, i, 0, grid2, color);
                SetLabelToGrid(prstr, i, 0, grid3, color);

                SetLabelToGrid(prstr, 0, i, grid1, color);
                SetLabelToGrid(prstr, 0, i, grid2, color);
                SetLabelToGrid(prstr, 0, i, grid3, color);
            }
        }
        /// <summary>
        /// Places a body-cell label in the default text colour; text equal to one of the five raw
        /// relationship keys is swapped for its localized form, any other text is shown unchanged,
        /// and null becomes empty.
        /// </summary>
        private void SetLabelToGrid(string text, int column, int row, Grid grid)
        {
            if (text == "Mitra") { text = arrmaitri[0]; }
            else if (text == "Shatru") { text = arrmaitri[1]; }
            else if (text == "Ati-Shatru") { text = arrmaitri[2]; }
            else if (text == "Ati-Mitra") { text = arrmaitri[3]; }
            else if (text == "Sam") { text = arrmaitri[4]; }
            Label label = new Label
            {
                Text = string.IsNullOrEmpty(text) ? "" : text,
                WidthRequest = 50,
                BackgroundColor = Color.White,
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(label, column);
            Grid.SetRow(label, row);
            grid.Children.Add(label);
        }
        /// <summary>
        /// Works like the four-argument overload but also sets the text colour; CreateGrid uses it
        /// for the coloured planet headers.
        /// </summary>
        private void SetLabelToGrid(string text, int column, int row, Grid grid, Color color)
        {
            if (text == "Mitra") { text = arrmaitri[0]; }
            else if (text == "Shatru") { text = arrmaitri[1]; }
            else if (text == "Ati-Shatru") { text = arrmaitri[2]; }
            else if (text == "Ati-Mitra") { text = arrmaitri[3]; }
            else if (text == "Sam") { text = arrmaitri[4]; }
            Label label = new Label
            {
                Text = string.IsNullOrEmpty(text) ? "" : text,
                WidthRequest = 50,
                FontSize = 12,
                TextColor = color,
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(label, column);
            Grid.SetRow(label, row);
            grid.Children.Add(label);
        }

        private List<string[,]> GetResult()
        {
            // Runs on a worker thread from setData; the birth record is JSON stored under the "bd"
            // application property, and a missing key or bad JSON throws into setData's catch.
            bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
            // Only the listed birth fields and the API key go into the request object that is
            // serialized and posted.
            bdshort bds = new bdshort();
            bds.Name = bd.Name;bds.Date= bd.Date;bds.Month = bd.Month;bds.Year = bd.Year;
            bds.Hour = bd.Hour;bds.Minutes = bd.Minutes;bds.Seconds = bd.Seconds;
            bds.Lattitude = bd.Lattitude;bds.Longitude = bd.Longitude;bds.TimeZone = bd.TimeZone;
            bds.MyAPIKey = clsApi.MyAPIKey;
            // vbasic is a page element, so its update is sent to the main thread instead of
            // running on this worker thread.
            Device.BeginInvokeOnMainThread(() => vbasic.SetValues(bd));
            return JsonConvert.DeserializeObject<List<string[,]>>(clsApi.webResponsePost(JsonConvert.SerializeObject(bds), "https://astro.example/Horo/getMaitri"));
        }
        protected override void OnAppearing()
        {
            // The offline check runs on every appearance, even after a successful load, and skips
            // loading.
            if (!clsGen.NetConnected) { DisplayAlert("Kundli Chakra 2023", "Internet Required", "Ok"); return; }
            if (appear == false)
            {
                arrmaitri[0] = clsLanguage.getLanguageString("Mitra");
                arrmaitri[1] = clsLanguage.getLanguageString("Shatru");
                arrmaitri[2] = clsLanguage.getLanguageString("Ati-Shatru");
                arrmaitri[3] = clsLanguage.getLanguageString("Ati-Mitra");
                arrmaitri[4] = clsLanguage.getLanguageString("Sam");

                // Headers are drawn before setData, so its clearing pass, which keeps row 0 and
                // column 0, leaves them in place.
                CreateGrid();
                setData();
            }
        }
        public async void setData()
        {
            // ToList takes a snapshot so labels can be removed while iterating; only cells whose
            // row and column are both above 0 are removed.
            grid1.Children.OfType<Label>().ToList().ForEach(x =>
            {
                if (Grid.GetRow(x) > 0 && Grid.GetColumn(x) > 0)
                    grid1.Children.Remove(x);
            });
            grid2.Children.OfType<Label>().ToList().ForEach(x =>
            {
                if (Grid.GetRow(x) > 0 && Grid.GetColumn(x) > 0)
                    grid2.Children.Remove(x);
            });
            grid3.Children.OfType<Label>().ToList().ForEach(x =>
            {
                if (Grid.GetRow(x) > 0 && Grid.GetColumn(x) > 0)
                    grid3.Children.Remove(x);
            });
            try
            {
                // The blocking web call runs off the UI thread, and the await resumes here before
                // the grids are touched.
                lstres = await Task.Run(() => GetResult());
            }
            catch (Exception)
            {
                // Any failure in GetResult ends here with the same alert, not only a lost
                // connection, and the grids stay cleared.
                await DisplayAlert("Kundli Chakra 2023", "Internet Required", "Ok");
                return;
            }
            for (int i = 1; i <= 9; i++)
            {
                for (int j = 1; j <= 9; j++)
                {
                    // The first matrix index is the column and the second is the row, so
                    // lstres[0][3, 1] fills column 3, row 1 of grid1; the list must hold at least
                    // three matrices of at least 10 by 10.
                    string st1 = lstres[0][j, i];
                    string st2 = lstres[1][j, i];
                    string st3 = lstres[2][j, i];
                    SetLabelToGrid(st1, j, i, grid1);
                    SetLabelToGrid(st2, j, i, grid2);
                    SetLabelToGrid(st3, j, i, grid3);
                }
            }
            appear = true;
        }

        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            // Reloads all three grids from the service using the currently stored birth record.
            setData();
        }
    }
}
