/*
 * Gets the ascendant chart list, either from the astrology calculator's cached list or from the
 * chart endpoint, and uses it to lay out a hidden chart view in the configured style. It then
 * hands the text to the platform share service and resolves taskCompletionSource so that a waiting
 * caller resumes.
 */
using Rg.Plugins.Popup.Services;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using RestSharp;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.ContentViews;
using torsaTro.Models;

namespace torsaTro.Pages
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {

        /// <summary>
        /// Shares the birth chart text after briefly laying out the ascendant chart in the user's
        /// chosen style. It always completes the pending request, even when no
        /// chart list is available.
        /// </summary>
        async void shareKundali(string str, string text)
        {
            // str is only sent as the request body when nothing is cached, and it is then
            // overwritten with the response.
            List<Dictionary<string, string>> list = AstroClasses.clsAstroCalc.lagnachart;

            if (list == null)

            {
                // Boolean.ToString renders the flag as "True" in the query string.
                str = clsApi.PostApijson("horo/getchart?lang=" + clsGen.getselectLangIndex().ToString() + "&blnretnum=" + true.ToString(), str);

                // Only a response whose first status element is "1" is deserialized; otherwise
                // list stays null and sharing is skipped.
                if (clsApi.chkErrstatus(str)[0] == "1")
                {
                    list = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(str);
                }
            }

            if (list != null)
            {

                if (clsAppSettings.ChartStyle == chartstyle.Northern)
                {
                    // The first entry must exist and hold a numeric Rashi, and that value plus one
                    // is passed, so a Rashi of "3" gives 4.
                    var cht = new NorthChart1(list, Convert.ToInt32(list[0]["Rashi"]) + 1, clsLanguage.getLanguageString("Lagna Chart"));

                    cht.VerticalOptions = LayoutOptions.End;

                    cht.HorizontalOptions = LayoutOptions.Center;

                    cht.BackgroundColor = Color.White;

                    // The view is added and hidden, then the 100 ms delay lets layout run before
                    // OnDrawing is invoked. Removing it afterwards leaves the grid as it was.
                    grid.Children.Add(cht);

                    cht.IsVisible = false;

                    await Task.Delay(100);

                    cht.OnDrawing?.Invoke(bytes => { new MemoryStream(bytes); });

                    grid.Children.Remove(cht);

                    cht = null;
                }
                else if (clsAppSettings.ChartStyle == chartstyle.South)
                {
                    // The add, hide, wait, draw and remove sequence is the same as in the northern
                    // branch, but without the Rashi argument.
                    var cht = new SouthChart(list, clsLanguage.getLanguageString("Lagna Chart"));

                    cht.VerticalOptions = LayoutOptions.End;

                    cht.HorizontalOptions = LayoutOptions.Center;

                    cht.BackgroundColor = Color.White;

                    grid.Children.Add(cht);

                    cht.IsVisible = false;

                    await Task.Delay(100);

                    cht.OnDrawing?.Invoke(bytes => { new MemoryStream(bytes); });

                    grid.Children.Remove(cht);

                    cht = null;

                }
                else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
                {
                    // Any other style matches none of the branches, so no view is built, but the
                    // text is still shared.
                    var cht = new BanglaChart(list, clsLanguage.getLanguageString("Lagna Chart"));

                    cht.VerticalOptions = LayoutOptions.End;

                    cht.HorizontalOptions = LayoutOptions.Center;

                    cht.BackgroundColor = Color.White;

                    grid.Children.Add(cht);

                    cht.IsVisible = false;

                    await Task.Delay(100);

                    cht.OnDrawing?.Invoke(bytes => { new MemoryStream(bytes); });

                    grid.Children.Remove(cht);

                    cht = null;

                }

                var p = DependencyService.Get<IShare>();

                p.Share(text);


            }

            // TrySetResult leaves an already completed source unchanged instead of throwing.
            taskCompletionSource.TrySetResult(true);
        }
    }
}
