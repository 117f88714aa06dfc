/*
 * Shows eight titled result cards for the pair stored as JSON under the "bdMM" application
 * property. OnAppearing decides whether to rebuild, and setData then deserializes the stored pair
 * into bdMM and hands it to SetAshkoot. SetAshkoot posts that pair to the prediction service and
 * fills grdPred. The bdMM field doubles as a change marker, because OnAppearing compares its
 * serialized form with the stored string. The reply's "Prediction" entry is itself a JSON string,
 * decoded into a second dictionary of per-factor text.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using bdshort = torsaTro.Models.bdshort;
using torsaTro.Interfaces;
using System.Threading.Tasks;
using torsaTro;

namespace GARVOZA.Pages.MatchMaking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgAshtkootPred : ContentPage
    {
        bool appear = false;
        clsLanguage lang = new clsLanguage();
        bdshort bdsMale;
        bdshort bdsFemale;
        /// <summary>
        /// Pair last loaded by setData; OnAppearing serializes it and compares the result with the
        /// stored property to detect a new pair.
        /// </summary>
        clsTorsatroMM bdMM;

        public pgAshtkootPred()
        {
            InitializeComponent();
            // Sets the shared clsGen.CurrentPage once, when the page is constructed, not on each
            // appearance.
            clsGen.CurrentPage = "AshtkootGuna Prediction";
        }
        void LoadDefaultLabels()
        {
        }
        void LoadResultLabels()
        {
        }
        protected override async void OnAppearing()
        {
           
            try
            {
                // Shown before the reload check, so every appearance shows the indicator until the
                // finally block hides it, even one that reloads nothing.
                DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");


                // The appear flag is set in finally, so the data loads on the first appearance
                // and again when the carousel has stored another partner's details, even when
                // loading fails; returning to the page for the same pair keeps the old grid.
                if (!appear || Application.Current.Properties["bdMM"].ToString() != JsonConvert.SerializeObject(bdMM))
                {
                    // The task only queues work to the main thread, so the await can finish and
                    // the finally block can hide the indicator before setData has run.
                    await Task.Run(() =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Any language other than English asks for label reloading before and
                            // after the data is set.
                            if (clsAppSettings.DefaultLanguage != language.English)
                            {
                                this.LoadDefaultLabels();
                            }
                       

                                this.setData();
                        });
                    });
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                appear = true;
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            }

        }

        public void setData()
        {
            // Reads the property directly, so a missing "bdMM" key throws here; the value stored
            // in bdMM is what the next OnAppearing comparison uses.
            bdMM = JsonConvert.DeserializeObject<clsTorsatroMM>(Application.Current.Properties["bdMM"].ToString());
            // SetAshkoot is async void, so setData continues at its first await, and
            // LoadResultLabels runs before grdPred has been rebuilt.
            SetAshkoot(bdMM);
            if (clsAppSettings.DefaultLanguage != language.English)
            {
                LoadResultLabels();
            }
        }

        private async void SetAshkoot(clsTorsatroMM bdmm)
        {
            // Titles are matched to result texts by index: entry 0, "Inclination", pairs with
            // VaranText, and entry 7, "Stability", pairs with NadiText. Changing the order here or
            // in the list below shifts every card.
            string[] strarr = new string[] {
                clsLanguage.getLanguageString("Inclination"),
                clsLanguage.getLanguageString("Harmony"),

                clsLanguage.getLanguageString("Fortune"),

                clsLanguage.getLanguageString("Attachment"),
                clsLanguage.getLanguageString("Co-operation"),
                clsLanguage.getLanguageString("Relationship"),

                clsLanguage.getLanguageString("Happiness"),
                clsLanguage.getLanguageString("Stability")};

            // The request runs on a background task so the page stays responsive; the grid is
            // updated back on the main thread once the service answers.
            string response = null;
            try
            {
                // The body is the pair serialized as JSON, and the query carries
                // clsGen.getselectLangIndex(). Any exception is swallowed here and leaves response
                // null.
                response = await Task.Run(() => torsaTro.clsApi.webResponsePost(JsonConvert.SerializeObject(bdmm), "https://astro.example/match/AstkootPred?lang=" + clsGen.getselectLangIndex()));
            }
            catch (Exception)
            {
            }
            // The grid is cleared before the reply is parsed, so a null or unparsable response
            // leaves it empty instead of showing the previous pair's cards.
            grdPred.Children.Clear();
            grdPred.RowDefinitions.Clear();

            try
            {
                // Deserializing a null response throws, and so does a reply without a "Prediction"
                // key. Both are caught below, and the method ends with the grid empty.
                string strresult = JsonConvert.DeserializeObject<Dictionary<string, string>>(response)["Prediction"];
                if (!string.IsNullOrEmpty(strresult))
                {
                    Dictionary<string, string> _dictAshtkoot = new Dictionary<string, string>();
                    // The "Prediction" value is a nested JSON string, decoded here into the
                    // per-factor dictionary.
                    _dictAshtkoot = JsonConvert.DeserializeObject<Dictionary<string, string>>(strresult);


                    List<string> _lstresult = new List<string>();

                    // Each key must be present, because the indexer throws on a missing one before
                    // any card is built. A null or empty value becomes "", which yields a card
                    // with a blank body.
                    _lstresult.Add(!string.IsNullOrEmpty(_dictAshtkoot["VaranText"]) ? _dictAshtkoot["VaranText"] : "");
                    _lstresult.Add(!string.IsNullOrEmpty(_dictAshtkoot["VashyaText"]) ? _dictAshtkoot["VashyaText"] : "");
                    _lstresult.Add(!string.IsNullOrEmpty(_dictAshtkoot["TaraText"]) ? _dictAshtkoot["TaraText"] : "");
                    _lstresult.Add(!string.IsNullOrEmpty(_dictAshtkoot["YoniText"]) ? _dictAshtkoot["YoniText"] : "");
                    _lstresult.Add(!string.IsNullOrEmpty(_dictAshtkoot["GrahaMatriText"]) ? _dictAshtkoot["GrahaMatriText"] : "");
                    _lstresult.Add(!string.IsNullOrEmpty(_dictAshtkoot["GanaText"]) ? _dictAshtkoot["GanaText"] : "");
                    _lstresult.Add(!string.IsNullOrEmpty(_dictAshtkoot["BhakootText"]) ? _dictAshtkoot["BhakootText"] : "");
                    _lstresult.Add(!string.IsNullOrEmpty(_dictAshtkoot["NadiText"]) ? _dictAshtkoot["NadiText"] : "");


                    // Runs once per title, eight times. Each pass reads _lstresult[i] from the
                    // first eight entries, which were added above.
                    for (int i = 0; i < strarr.Length; i++)
                    {
                        RowDefinition _row00 = new RowDefinition();
                        _row00.Height = GridLength.Auto;
                        grdPred.RowDefinitions.Add(_row00);

                        string title = strarr[i];
                        string body = _lstresult[i];
                        _lstresult.Add(body);

                        //Inner Grid
                        Grid innerGrid = new Grid();
                        // Three Auto rows inside each card: title in row 0, divider in row 1,
                        // result text in row 2.
                        for (int ia = 0; ia < 3; ia++)
                        {
                            RowDefinition _row01 = new RowDefinition();
                            _row01.Height = GridLength.Auto;
                            innerGrid.RowDefinitions.Add(_row01);
                        }
                       //Title
                        Label lblText1String = new Label
                        {
                            Text = title,
                            HorizontalTextAlignment = TextAlignment.Center,
                            FontAttributes = FontAttributes.Bold,
                            FontSize = 18,
                            TextColor = Color.Black

                        };

                        Label lblText2String = new Label
                        {
                            Text = body,
                            HorizontalTextAlignment = TextAlignment.Center,
                            FontAttributes = FontAttributes.Bold,
                            FontSize = 14
                        };

                        BoxView box = new BoxView
                        {
                            BackgroundColor = Color.LightGray,

                            HeightRequest = 1.5,
                            Margin = new Thickness(3, 0, 3, 0)
                        };

                        Grid.SetRow(lblText1String, 0);
                        Grid.SetRow(box, 1);
                        Grid.SetRow(lblText2String, 2);
                        innerGrid.Children.Add(lblText1String);
                        innerGrid.Children.Add(box);
                        innerGrid.Children.Add(lblText2String);

                        // The frame gives each card its border, shadow and spacing, and it is the
                        // only child placed in that card's row of grdPred.
                        Frame innerFrame = new Frame
                        {
                            HasShadow = true,
                            Padding = 3,
                            BorderColor = Color.Gray,
                            CornerRadius = 3,
                            Margin = 3,
                            Content = innerGrid
                        };

                        Grid.SetRow(innerFrame, grdPred.RowDefinitions.Count - 1);
                        grdPred.Children.Add(innerFrame);

                    }
                }



            }
            catch (Exception ex)
            {
            }


        }

    }
}
