/*
 * Builds a page listing predictions for the planets marked retrograde in the natal chart. On the
 * first appearance it loads the saved chart input from the application properties, or builds one
 * from the current time and fixed place values, and passes it to vbasic. It then scans
 * clsAstroCalc.lagnachart for retrograde rows. If there are any, it posts the current chart to the
 * transit API and adds one frame per planet to stkPredcition. If there are none, or the reply says
 * none were found, it shows a single message frame instead.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgRetroGration : ContentPage
    {
        /// <summary>
        /// Guards setData so it runs once per page instance, however often the page reappears.
        /// </summary>
        public bool appear = false;
        String[] plnames = clsAstroCalc.getPlanetNamesFull();
        public pgRetroGration()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            // OnAppearing fires each time the page is shown again. Without this check, every
            // return would append another full set of frames to stkPredcition.
            if (!appear)
            {
                setData();
                appear = true;
            }
        }
        public void setData()
        {
            torsatro bd = null;
            // bd stays null when the "bd" property is missing or deserializes to null, which
            // triggers the fallback below.
            if (clsGen.CheckPropertiesContains("bd"))
            {
                string bds = App.Current.Properties["bd"].ToString();
                bd = JsonConvert.DeserializeObject<torsatro>(bds);
            }

            if (bd == null)
            {
                bd = new torsatro();
                // Birth and transit fields both take this same moment as unpadded strings. For
                // example, 9:05:07 gives Hour "9", Minutes "5" and Seconds "7".
                DateTime dt1 = DateTime.Now;

                bd.Date = dt1.Day.ToString();
                bd.Month = dt1.Month.ToString();
                bd.Year = dt1.Year.ToString();
                bd.Hour = dt1.Hour.ToString();
                bd.Minutes = dt1.Minute.ToString();
                bd.Seconds = dt1.Second.ToString();

                bd.Lattitude = "28.40N";
                bd.Longitude = "77.13E";
                bd.TimeZone = "5.30";
                // Ayanamsha and rahuketu come from app settings, so the fallback chart follows the
                // user's current choices.
                bd.ayanmasa = clsAppSettings.Ayanamsha;
                bd.rahuketu = clsAppSettings.rahuketu;
                bd.WarTimeHour = 0;
                bd.WarTimeMin = 0;
                bd.WartimeSign = "0";
                bd.TransitDate = dt1.Day.ToString();
                bd.TransitMonth = dt1.Month.ToString();
                bd.TransitYear = dt1.Year.ToString();
                bd.TransitHour = dt1.Hour.ToString();
                bd.TransitMinutes = dt1.Minute.ToString();
                bd.TransitSeconds = dt1.Second.ToString();

                bd.TransitLattitude = "28.40N";
                bd.TransitLongitude = "77.13E";
                bd.TransitTimeZone = "5.30";
            }
            vbasic.SetValues(bd);

            List<int> lst = new List<int>();
            // Each lagnachart row is a dictionary. A row counts as retrograde only when its
            // "Retrograde" entry exists and is non-empty, and its "Planets" value is then parsed
            // as an integer index. That parse sits outside the try below, so non-numeric text
            // throws out of setData.
            foreach (Dictionary<String, String> dct in clsAstroCalc.lagnachart)
            {
                if (dct.ContainsKey("Retrograde") && !string.IsNullOrEmpty(dct["Retrograde"]))
                {
                    lst.Add(Convert.ToInt32(dct["Planets"]));
                }
            }
            if (lst.Count > 0)
            {
                String str = getResult(lst);
                // The reply is tested as plain text before JSON parsing, so a reply carrying this
                // phrase shows the same message as having no retrograde planets at all.
                if (str.Contains("No Retrogade Planets Found"))
                {
                    Frame frm1 = new Frame { CornerRadius = 10 };
                    frm1.Margin = new Thickness(10);
                    frm1.Padding = new Thickness(5);

                    Frame fm = frm1;
                    Label lb = new Label { Text = clsLanguage.getLanguageString("No Planets found in Retrograde motion in your Natal Chart") };
                    lb.TextColor = Color.FromHex("#0068eb"); lb.FontSize = 20;
                    lb.HorizontalTextAlignment = TextAlignment.Center;
                    fm.Content = lb;
                    stkPredcition.Children.Add(fm);
                }
                else
                {
                    try
                    {
                        List<transGenralDetailed> lsttrans = JsonConvert.DeserializeObject<List<transGenralDetailed>>(str);

                        // Grouping by planet and taking the keys yields distinct planet numbers in
                        // order of first appearance. Each one indexes unicodePlanets and plnames,
                        // so an out-of-range number throws and is caught below.
                        foreach (int pl in lsttrans.GroupBy(x => x.planet).Select(x => x.Key).ToList())
                        {
                            List<transGenralDetailed> fulllst = lsttrans.Where(x => x.planet == pl).ToList();

                            Frame frm1 = new Frame { CornerRadius = 10 };
                            frm1.Margin = new Thickness(10);
                            frm1.Padding = new Thickness(5);

                            Frame fm = frm1;

                            StackLayout stk = new StackLayout();
                            Label lb1 = new Label { Text = clsAstroCalc.unicodePlanets[pl] + "  " + plnames[pl] };
                            lb1.TextColor = Color.FromHex("#0068eb"); lb1.FontSize = 20;
                            lb1.TextDecorations = TextDecorations.Underline;
                            lb1.HorizontalTextAlignment = TextAlignment.Center;
                            stk.Children.Add(lb1);

                            // Every item is prefixed by a dot and followed by a newline. For
                            // example, texts "A" and "B" give "⬤A\n⬤B\n".
                            Label ll = new Label { Text = "⬤" + String.Join("⬤", fulllst.Select(x => x.text + "\n").ToList()) };
                            stk.Children.Add(ll);

                            fm.Content = stk;
                            stkPredcition.Children.Add(fm);
                        }
                    }
                    catch (Exception)
                    {
                        // Frames added before the failure remain on the page. DisplayAlert is not
                        // awaited, so setData finishes without waiting for the user.
                        DisplayAlert("Retrogration", "Something Went wrong while getting Retrogration", "Return");
                    }
                }
            }
            else
            {
                Frame frm1 = new Frame { CornerRadius = 10 };
                frm1.Margin = new Thickness(10);
                frm1.Padding = new Thickness(5);

                Frame fm = frm1;
                Label lb = new Label { Text = clsLanguage.getLanguageString("No Planets found in Retrograde motion in your Natal Chart") };
                lb.TextColor = Color.FromHex("#0068eb"); lb.FontSize = 20;
                lb.HorizontalTextAlignment = TextAlignment.Center;
                fm.Content = lb;
                stkPredcition.Children.Add(fm);
            }
            // Set here as well, so a direct call to setData also stops OnAppearing from filling
            // the page again.
            appear = true;
        }
        String getResult(List<int> lst)
        {
            // The request body is the chart from clsGen.getCurrnettorsatro, not bd, and the
            // language index goes in the query string. The raw response text is returned unparsed.
            string jsonReq = JsonConvert.SerializeObject(clsGen.getCurrnettorsatro());

            string resstr = clsApi.PostApijson("Transit/getRetPred?lang=" + clsGen.getselectLangIndex(), jsonReq, "https://api.example/", false);
            return resstr;
        }
    }
}
