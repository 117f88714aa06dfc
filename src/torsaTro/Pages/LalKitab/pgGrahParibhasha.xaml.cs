/*
 * A Xamarin.Forms page that posts the current birth record as JSON to a remote endpoint and turns
 * the reply into a stack of heading-and-text cards. The reply is a dictionary whose values are
 * JSON-encoded two-dimensional string arrays. Four of them are checked for a "true" flag, and
 * their planet indexes are turned into names. The constructor localises the fixed labels and loads
 * the planet-name table. OnAppearing, guarded by the appear flag, does the request and calls
 * addTevaDetails once per matching entry.
 */
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.LalKitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgGrahParibhasha : ContentPage
    {
        /// <summary>
        /// Set only after the try/catch, so a failed parse still stops the request from being
        /// repeated on later appearances.
        /// </summary>
        bool appear;
        torsaTro.Models.torsatro bd;
        string[] arrplnames;
        public pgGrahParibhasha()
        {
            InitializeComponent();

            lbltevaStatus.Text = clsLanguage.getLanguageString("Teva Status");
            lblRatAndhTeva.Text = clsLanguage.getLanguageString("Ratandh Teva");
            lbldharmiTeva.Text = clsLanguage.getLanguageString("Dharmi Teva");
            lblAndhaTeva.Text = clsLanguage.getLanguageString("Andha Teva");
            lblnabalikTeva.Text = clsLanguage.getLanguageString("Naabalik Teva");


            // Indexed by the integer planet codes in the server reply, so it must be filled before
            // OnAppearing converts those codes.
            arrplnames = clsAstroCalc.getPlanetNames();


            clsGen.CurrentPage = "pgGrahParibhasha";
        }
        protected override void OnAppearing()
        {

            // The request and card building run only on the first appearance.
            if (!appear)
            {
                bd = clsAstroCalc.currentBirthdta;

                // A missing key, a malformed array or an out-of-range planet index throws inside
                // the try, and any cards not yet added are skipped.
                string strdata = clsApi.PostApijson("Lalkitab/getParibhasha", JsonConvert.SerializeObject(bd), "https://api.horoscope.example/", false);
                try
                {
                    Dictionary<string, string> dicres = JsonConvert.DeserializeObject<Dictionary<string, string>>(strdata);
                    string res = dicres["andheGrah"];
                    string res1 = dicres["ratandhgrah"];
                    string res2 = dicres["dharmigrah"];
                    string res3 = dicres["dharmiteva"];
                    string res4 = dicres["muqablekgrah"];
                    string res5 = dicres["takravkegrah"];
                    string res6 = dicres["soyahuagrah"];
                    string res7 = dicres["nabalingteva"];


                    // Row 0 holds the flag in column 0, two planet indexes in columns 1 and 2, and
                    // the text in column 3. For example, [["true","1","4","x"]] yields the heading
                    // "Andhe Grah " + arrplnames[1] + " - " + arrplnames[4].
                    string[,] result = JsonConvert.DeserializeObject<String[,]>(res);

                    // The match is exact and case-sensitive, so "True" adds no card.
                    if (result[0, 0] == "true")
                    {
                        string pln1 = arrplnames[Convert.ToInt32(result[0, 1])];
                        string pln2 = arrplnames[Convert.ToInt32(result[0, 2])];

                        addTevaDetails("Andhe Grah " + pln1 + " - " + pln2, result[0, 3]);
                    }
                    string[,] result1 = JsonConvert.DeserializeObject<String[,]>(res1);
                    if (result1[0, 0] == "true")
                    {
                        string pln1 = arrplnames[Convert.ToInt32(result1[0, 1])];
                        string pln2 = arrplnames[Convert.ToInt32(result1[0, 2])];
                        addTevaDetails("Ratandh Grah " + pln1 + " - " + pln2, result1[0, 3]);
                    }
                    string[,] result2 = JsonConvert.DeserializeObject<String[,]>(res2);
                    if (result2[0, 0] == "true")
                    {

                        // This entry names a single planet, so its text sits in column 2 rather
                        // than 3.
                        string pln1 = arrplnames[Convert.ToInt32(result2[0, 1])];
                        addTevaDetails("Dharmi Grah " + pln1, result2[0, 2]);
                    }
                    string[,] result3 = JsonConvert.DeserializeObject<String[,]>(res3);
                    if (result3[0, 0] == "true")
                    {
                        string pln1 = arrplnames[Convert.ToInt32(result3[0, 1])];
                        string pln2 = arrplnames[Convert.ToInt32(result3[0, 2])];
                        addTevaDetails("Dharmi Teva " + pln1 + " - " + pln2, result3[0, 3]);
                    }
                }
                catch (Exception ex)
                {
                }
                appear = true;

            }
        }
        void addTevaDetails(string heading, string text)
        {
            Frame frm1 = new Frame() { HasShadow = true, Margin = 10, Padding = 5 };
            StackLayout stk1 = new StackLayout() { };
            Label lbl1 = new Label() { Text = heading };
            lbl1.TextColor = Color.FromHex("#0068eb");
            lbl1.HorizontalOptions = LayoutOptions.CenterAndExpand;
            stk1.Children.Add(lbl1);
            // Null or empty text gives a card with only the heading.
            if (!string.IsNullOrEmpty(text))
            {
                Label lbl2 = new Label() { Text = text };
                lbl2.HorizontalOptions = LayoutOptions.CenterAndExpand;
                stk1.Children.Add(lbl2);
            }
            frm1.Content = stk1;
            // Cards are appended in call order, so they appear in the order the reply is checked
            // above.
            stkMain.Children.Add(frm1);
        }

    }
}
