using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// A match making carousel page: shows the match result the carousel stored under
    /// Properties["MatchMakinResult"], one "name: value" line per field, under its own title.
    /// </summary>
    public class MatchMakingResultPage : ContentPage
    {
        Label lblResult = new Label { TextColor = Color.Black, FontSize = 15 };

        public MatchMakingResultPage(string title)
        {
            Title = clsLanguage.getLanguageString(title);
            Content = new ScrollView { Content = new StackLayout { Padding = 20, Children = { lblResult } } };
        }

        public void setData()
        {
            if (!Application.Current.Properties.ContainsKey("MatchMakinResult") || Application.Current.Properties["MatchMakinResult"] == null)
                return;
            string res = Application.Current.Properties["MatchMakinResult"].ToString();
            try
            {
                var dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(res);
                List<string> lines = new List<string>();
                foreach (var item in dict)
                    lines.Add(clsLanguage.getLanguageString(item.Key) + ": " + item.Value);
                lblResult.Text = string.Join(Environment.NewLine, lines);
            }
            catch (Exception)
            {
                lblResult.Text = res;
            }
        }
    }
}
