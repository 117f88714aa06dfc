/*
 * A page that, on first appearance with a network connection, sets localized section headings,
 * posts the JSON held in the application property "bd" to a prediction endpoint and shows the five
 * returned strings in five labels. setData runs the request off the UI thread while an activity
 * spinner is visible. getResult parses the reply and marshals the label writes to the main thread.
 * The appear flag stops later appearances from reloading, and getText reads the labels back.
 */
using torsaTro.ContentViews;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Gen_Classes;

namespace torsaTro.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgNakPhal : ContentPage
    {
        
        /// <summary>
        /// Set to true once getResult returns inside setData, so later OnAppearing calls skip both
        /// the headings and the request.
        /// </summary>
        public bool appear;
        /// <summary>
        /// Builds a new array on each read, ordered lbl1 to lbl5 to match result indexes 0 to 4 in
        /// getResult.
        /// </summary>
        public string[] getText => new string[] {lbl1.Text,lbl2.Text,lbl3.Text,lbl4.Text,lbl5.Text};
        public pgNakPhal()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Shows and starts the spinner, then waits 200 ms before completing.
        /// </summary>
        async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            await Task.Delay(200);
        }
        void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }

        protected override void OnAppearing()
        {
            // Without a connection the alert is shown each time the page appears and nothing
            // loads, so appear stays false and a later appearance retries.
            if (!clsGen.NetConnected)
            {
                DisplayAlert("Kundli Chakra 2023", "Internet Required", "Ok");
                return;
            }
            if (!appear)
            {
                lblpf.Text = clsLanguage.getLanguageString("Physical Features");
                lblcharacter.Text = clsLanguage.getLanguageString("Character & Events");
                lbleducation.Text = clsLanguage.getLanguageString("Education & Profession");
                lblfamily.Text = clsLanguage.getLanguageString("Family Life");
                lblhealth.Text = clsLanguage.getLanguageString("Health");
                setData();
            }
        }
        public async void setData()
        {
            startindicator();
            await Task.Run(() => {
                {
                    // Runs on a worker thread, so the network post happens there; getResult hands
                    // the label writes to the UI thread, and the await finishes after the post
                    // returns, so stopindicator hides the spinner once the request is done.
                    var torsatro = Application.Current.Properties["bd"].ToString();
                    // An empty stored value is replaced by writing defaults to the property and
                    // reading it again.
                    if (string.IsNullOrEmpty(torsatro))
                    {
                        clsGen.setDefaultTorsatro();
                        torsatro = Application.Current.Properties["bd"].ToString();
                    }
                    // Round-trips the stored JSON through the model so only fields of
                    // Models.torsatro are posted.
                    var json = JsonConvert.DeserializeObject<Models.torsatro>(torsatro);
                    var postdta = JsonConvert.SerializeObject(json);
                    getResult(postdta);
                    appear = true;
                }
            });
            stopindicator();
        }
        private void getResult(string postdta)
        {
            try
            {
                // The selected language index is passed as the lang query parameter.
                var data = clsApi.PostApijson("pred/getNakphal?lang=" + clsGen.getselectLangIndex(), postdta, "https://predictions.example/", false);
                // The reply must be a JSON array of strings; with only three entries, lbl1 to lbl3
                // are set and the index error on result[3] is caught, leaving lbl4 and lbl5
                // unchanged.
                var result = JsonConvert.DeserializeObject<string[]>(data);
                Device.BeginInvokeOnMainThread(() => {
                    try
                    {
                        lbl1.Text = result[0];
                        lbl2.Text = result[1];
                        lbl3.Text = result[2];
                        lbl4.Text = result[3];
                        lbl5.Text = result[4];
                    } catch (Exception)
                    {
                    }
                });
            } catch (Exception)
            {
            }
        }
    }
}
