using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// A match making carousel page: on each appearance, and when the carousel has fetched the
    /// match result, it shows its part of the two persons in Properties["bdMM"] and of the result
    /// the carousel stored under Properties["MatchMakinResult"] (match/getMatchpg).
    /// </summary>
    public abstract class MatchMakingResultPage : ContentPage
    {
        protected StackLayout stk = new StackLayout { Padding = 20 };

        protected MatchMakingResultPage(string title)
        {
            Title = clsLanguage.getLanguageString(title);
            Content = new ScrollView { Content = stk };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            setData();
        }

        public void setData()
        {
            stk.Children.Clear();
            try
            {
                var bdMM = JsonConvert.DeserializeObject<clsTorsatroMM>(Application.Current.Properties["bdMM"].ToString());
                var res = JsonConvert.DeserializeObject<Dictionary<string, string>>(Application.Current.Properties["MatchMakinResult"].ToString());
                show(bdMM, res);
            }
            catch (Exception)
            {
                // no result yet (or the service did not answer): the page stays empty
            }
        }

        protected abstract void show(clsTorsatroMM bdMM, Dictionary<string, string> res);

        protected void AddLine(string text, bool heading = false)
        {
            stk.Children.Add(new Label { Text = text, TextColor = heading ? Color.FromHex("#0067EB") : Color.Black, FontSize = heading ? 18 : 15 });
        }
    }
}
