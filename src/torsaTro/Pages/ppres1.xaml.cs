/*
 * On its first appearance, the page reads birth details stored as JSON under "bd" in the
 * application properties and posts a trimmed copy to "horo/getPP". It saves the raw reply under
 * "ppResult" and adds one grid row of labels for each item in the returned JSON array. A reply
 * that is not a JSON array shows an alert and pops the page. The appearing flag stops the request
 * from running again once rows have been filled.
 */
using torsaTro.Models;
using torsaTro.Service;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ppres1 : ContentPage
	{
        /// <summary>
        /// Set true only after a successful fill, so if "bd" is missing or the reply fails to
        /// parse, the next appearance tries again.
        /// </summary>
        private bool appearing;
        private torsatro bd = new torsatro();
        public ppres1()
		{
			InitializeComponent();
			Gen_Classes.clsGen.CurrentPage = "ppres1"; 
		}

        async void ContentPage_Appearing(object sender, System.EventArgs e)
        {
            if (!appearing)
            {
                activity.IsRunning = true; activity.IsVisible = true; activity.IsEnabled = true;
                await System.Threading.Tasks.Task.Delay(200);
                if (Application.Current.Properties.ContainsKey("bd"))
                {
                    // The stored value is a JSON string, so it is parsed back into the model
                    // before use.
                    bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());

                    string st = JsonConvert.SerializeObject(setbdShortVal());

                    string ss = ApiService.PostApijson("horo/getPP", st);
                    Application.Current.Properties["ppResult"] = ss;

                    // Response received
                    JArray arrResponse = null;
                    int iValidError = 0;
                    try
                    {
                        arrResponse = JArray.Parse(ss);
                    }
                    catch (JsonReaderException)
                    {
                        iValidError = 1;
                    }

                    // Check Error , Send Message and return (any reply that is not a JSON array)
                    if (iValidError == 1)
                    {
                        await DisplayAlert("Error", "Required Field Empty", "Ok");
                        await Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
                        return;
                    }

                    // No Error  , set data
                    for (int i = 0; i < arrResponse.Count; i++)
                    {
                        // Item i is placed in grid row i + 1, which leaves row 0 free; for
                        // example, the third item (i = 2) goes to row 3, columns 1 to 4.
                        JObject eachItem = JObject.Parse(arrResponse[i].ToString());

                        if (eachItem == null) { return; }

                        // Set Data
                        setLabel((string)eachItem.SelectToken("Rashi"), i + 1, 1);
                        setLabel((string)eachItem.SelectToken("Degree"), i + 1, 2);
                        setLabel((string)eachItem.SelectToken("SignLord"), i + 1, 3);
                        setLabel((string)eachItem.SelectToken("Nakshatra"), i + 1, 4);
                    }
                    appearing = true;
                }
                // This runs when "bd" is missing and after a fill, but not on the error path,
                // which returns earlier.
                activity.IsRunning = false;
            }
        }

        /// <summary>
        /// Copies the date, time, time zone and coordinates from bd and adds the API key to build
        /// the request body.
        /// </summary>
        torsaTro.Models.bdshort setbdShortVal()
        {
            torsaTro.Models.bdshort bdshort1 = new bdshort
            {
                Date = bd.Date,
                Month = bd.Month,
                Year = bd.Year,

                Hour = bd.Hour,
                Minutes = bd.Minutes,
                Seconds = bd.Seconds,

                TimeZone = bd.TimeZone,
                Lattitude = bd.Lattitude,
                Longitude = bd.Longitude,
                MyAPIKey = clsSetting.MyAPIKey
            };
            return bdshort1;
        }
        /// <summary>
        /// Each call adds a new Label to the grid, and nothing here removes labels that were added
        /// before.
        /// </summary>
        private void setLabel(string str,int row,int col)
        {
            Label _label = new Label();
            _label.Text = str; 
            Grid.SetRow(_label,row); Grid.SetColumn(_label,col);
            grid.Children.Add(_label);
        }
    }
}
