/*
 * Shows a 13 by 13 grid of aspects between planets, with planet names heading the top row and left
 * column. On its first appearance the page turns on an activity indicator and queues init and
 * setData to the main thread. init builds the header labels. setData replaces the body cells with
 * values from clsAstroCalc.GetAspect on the shared clsAstroCalc.pp, then sets appear so later
 * appearances skip the rebuild. QuickShow_ChangeData reruns setData, which keeps the headers and
 * redraws only the body. getresultfromApi posts the stored birth details to a web service and
 * parses the reply.
 */
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using GARVOZA.ContentViews;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Aspects : ContentPage
    {
        /// <summary>
        /// Latest aspect table, where the first index picks the grid column and the second picks
        /// the row.
        /// </summary>
        string[,] aspectres;
        /// <summary>
        /// Birth record that getresultfromApi overwrites from the "bd" application property.
        /// </summary>
        Models.torsatro bd = new Models.torsatro();
        public Aspects()
        {
            InitializeComponent();
            Gen_Classes.clsGen.CurrentPage = "Aspects";
        }
        void init()
        {
            // Clear removes only child views, so row and column definitions from earlier calls
            // remain.
            grid.Children.Clear();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            // Blank white label filling the corner cell at row 0, column 0.
            var v = new Label()
            {
                BackgroundColor = Color.White,
                
            };
            Grid.SetColumn(v, 0); Grid.SetRow(v, 0);
            grid.Children.Add(v);
            // Planet index i-1 is written twice, at row 0 of column i and at column 0 of row i, so
            // the headers on both axes match. Each pass adds one column and one row definition.
            for (int i = 1; i <= 13; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                var plnt = Gen_Classes.clsGen.getPlnetLangwise(i - 1, true);
                var clr = Gen_Classes.clsGen.getPlanetColor((i - 1).ToString());
                var plntlbl = new Label()
                {
                    Text=plnt,
                    WidthRequest=50,
                    FontSize=13,
                    TextColor=clr,
                    BackgroundColor=Color.White,
                    HorizontalTextAlignment=TextAlignment.Center,
                    VerticalTextAlignment=TextAlignment.Center,
                    HorizontalOptions=LayoutOptions.FillAndExpand,
                    VerticalOptions=LayoutOptions.FillAndExpand
                };
                Grid.SetRow(plntlbl, 0); Grid.SetColumn(plntlbl, i);
                grid.Children.Add(plntlbl);
                grid.RowDefinitions.Add(new RowDefinition());
                var plntlbl1 = new Label()
                {
                    Text = plnt,
                    TextColor=clr,
                    WidthRequest = 50,
                    FontSize = 13,
                    BackgroundColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };                   
                Grid.SetColumn(plntlbl1, 0);Grid.SetRow(plntlbl1, i);
                grid.Children.Add(plntlbl1);
            }
        }
        string[,] getresultfromApi()
        {
            // Parses the JSON birth record saved under "bd" in the application properties.
            bd = JsonConvert.DeserializeObject<Models.torsatro>(Xamarin.Forms.Application.Current.Properties["bd"].ToString());
            // Copies the birth fields and API key into a bdshort, posts it as JSON, and parses the
            // reply as a two-dimensional string array.
            return JsonConvert.DeserializeObject<string[,]>(clsApi.webResponsePost(JsonConvert.SerializeObject(new Models.bdshort
            {
                Name=bd.Name,
                Date=bd.Date,
                Month=bd.Month,
                Year=bd.Year,
                Hour=bd.Hour,
                Minutes=bd.Minutes,
                Seconds=bd.Seconds,
                Lattitude=bd.Lattitude,
                Longitude=bd.Longitude,
                TimeZone=bd.TimeZone,
                MyAPIKey = clsApi.MyAPIKey
            }), "https://astro.example/Horo/getAspects"));
        }
        public bool appear = false;
        protected override async void OnAppearing()
        {           
            // Once setData has set appear, returning to the page keeps the existing grid.
            if (!appear)
            {
                await startindicator();
                Task.Run(() =>
                {
                    // Grid changes must run on the UI thread, so the background task hands init
                    // and setData back to the dispatcher.
                    this.Dispatcher.BeginInvokeOnMainThread(() =>
                    {
                        this.init();
                        this.setData();
                    });
                });
                stopindicator();
            }

        }
        async Task startindicator()
        {
            activity.IsRunning = true; activity.IsEnabled = true; activity.IsVisible = true;
        }
        void stopindicator()
        {
            activity.IsEnabled = false; activity.IsVisible = false; activity.IsRunning = false;
        }
        public void setData()
        {
            // ToList takes a snapshot, so removing from grid.Children does not alter the sequence
            // being iterated. Only cells with both row and column above 0 are removed, which
            // leaves the headers in place.
            grid.Children.OfType<Label>().ToList().ForEach(x =>
            {
                if (Grid.GetRow(x) > 0 && Grid.GetColumn(x) > 0)
                {
                    grid.Children.Remove(x);                    
                }
            });
            vbasic.SetValues(AstroClasses.clsAstroCalc.currentBirthdta);
            AstroClasses.clsAstroCalc ac = new AstroClasses.clsAstroCalc();
            aspectres = ac.GetAspect(AstroClasses.clsAstroCalc.pp);
            for (int i = 1; i <= 13; i++)
            {
                for (int j = 1; j <= 13; j++)
                {
                    // The cell at row i, column j reads aspectres[j-1, i-1]. For example, row 1
                    // and column 3 show aspectres[2, 0].
                    string aspect = aspectres[j - 1, i - 1];
                    var aspectsplit = aspect.Split('\n');
                    Color clr = Color.White;
                    // The cell gets a colour only when the text has a non-empty first line and a
                    // second line. That second line must parse as an integer for getaspectColor.
                    // Otherwise the cell stays white.
                    if (!string.IsNullOrEmpty(aspectsplit[0]) && aspectsplit.Count()>1)
                    {                       
                            clr = torsaTro.AstroClasses.clsAstroCalc.getaspectColor(Convert.ToInt32(aspectsplit[1]));
                    }
                    var aspctlbl = new Label()
                    {
                        FontSize = 13,
                        Text = aspect,WidthRequest=50,
                     BackgroundColor=clr,
                    HorizontalTextAlignment=TextAlignment.Center,
                    VerticalTextAlignment=TextAlignment.Center,
                    HorizontalOptions=LayoutOptions.FillAndExpand,
                    VerticalOptions=LayoutOptions.FillAndExpand
                    };
                    Grid.SetColumn(aspctlbl, j); Grid.SetRow(aspctlbl, i);
                    grid.Children.Add(aspctlbl);
                }
            }
            appear = true;
        }
        private void QuickShow_ChangeData(object sender, EventArgs e)
        {
            this.setData();
        }
    }
}
