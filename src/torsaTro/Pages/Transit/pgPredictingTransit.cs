/*
 * Builds the whole page once, in the constructor. It posts the current birth data with the
 * language index and a detailed flag, groups the returned rows by planet, and puts each group's
 * texts in one framed card. The protected constructor lets a subclass ask for the detailed form
 * under its own title; the public one asks for the short form.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xamarin.Forms;

namespace torsaTro.Pages.Transit
{
    /// <summary>
    /// Transit Predictions for the current birth data (clsAstroCalc.currentBirthdta): heading, the person's
    /// birth details, and one card per planet of Transit/getTransitPred (rows of transGenralDetailed).
    /// </summary>
    public class pgPredictingTransit : ContentPage
    {
        public pgPredictingTransit() : this("Transit Predictions", false) { }

        protected pgPredictingTransit(string title, bool detailed)
        {
            Title = clsLanguage.getLanguageString(title);
            var bd = torsaTro.AstroClasses.clsAstroCalc.currentBirthdta;
            var stk = new StackLayout { Padding = 10 };
            stk.Children.Add(new Label { Text = Title, FontSize = 20 });
            // Without birth data, only the heading is shown and no request is made.
            if (bd != null)
            {
                stk.Children.Add(new Label { Text = bd.Name + "  " + clsGen.getDateTime(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds) + " " + bd.City + "," + bd.Country });
                // Only JSON errors are caught below; this call sits outside that try.
                string res = clsApi.PostApijson("Transit/getTransitPred?lang=" + clsGen.getselectLangIndex() + "&detailed=" + (detailed ? "1" : "0"), JsonConvert.SerializeObject(bd), "https://api.example/", false);
                try
                {
                    string[] plnames = torsaTro.AstroClasses.clsAstroCalc.getPlanetNamesFull();
                    // GroupBy keeps first-appearance order, so cards follow the server's order:
                    // rows for planets 2, 0 and 2 give a card for 2 holding both texts, then one
                    // for 0.
                    foreach (var g in JsonConvert.DeserializeObject<List<transGenralDetailed>>(res).GroupBy(x => x.planet))
                    {
                        var card = new StackLayout();
                        // g.Key indexes both the symbol table and the full-name array, so every
                        // planet number must fall within both.
                        card.Children.Add(new Label { Text = torsaTro.AstroClasses.clsAstroCalc.unicodePlanets[g.Key] + "  " + plnames[g.Key], TextColor = Color.FromHex("#0068eb"), FontSize = 20, HorizontalTextAlignment = TextAlignment.Center });
                        card.Children.Add(new Label { Text = string.Join("\n", g.Select(x => x.text)) });
                        stk.Children.Add(new Frame { CornerRadius = 10, Margin = 10, Padding = 5, Content = card });
                    }
                }
                catch (JsonException) { }
            }
            Content = new ScrollView { Content = stk };
        }
    }
}
