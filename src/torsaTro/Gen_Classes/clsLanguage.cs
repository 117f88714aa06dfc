using System.Collections.Generic;
using System.Linq;
using torsaTro.Models;
using Xamarin.Forms;

namespace torsaTro.Gen_Classes
{
    /// <summary>
    /// One row of the language list the server sends: the English text and its translations,
    /// one property per member of the language enum.
    /// </summary>
    public class Language
    {
        public string English { get; set; }
        public string Hindi { get; set; }
        public string Punjabi { get; set; }
        public string Gujarati { get; set; }
        public string Marathi { get; set; }
        public string Bengali { get; set; }
        public string Oriya { get; set; }
        public string Kannad { get; set; }
        public string Malayalam { get; set; }
        public string Tamil { get; set; }
        public string Telgu { get; set; }
        public string French { get; set; }
        public string German { get; set; }
        public string Dutch { get; set; }
        public string Spanish { get; set; }
    }

    /// <summary>
    /// Text lookup in the chosen language (clsAppSettings.DefaultLanguage). Text with no row in
    /// the list, or with an empty translation, is returned as it is.
    /// </summary>
    public class clsLanguage
    {
        public static List<Language> languagelst = new List<Language>();

        static readonly string[] monthnames = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

        public static string getLanguageString(string str)
        {
            if (string.IsNullOrEmpty(str) || languagelst == null || clsAppSettings.DefaultLanguage == language.English)
                return str;
            var row = languagelst.FirstOrDefault(x => x != null && x.English == str);
            if (row == null)
                return str;
            var prop = typeof(Language).GetProperty(clsAppSettings.DefaultLanguage.ToString());
            string ret = prop == null ? null : (string)prop.GetValue(row);
            return string.IsNullOrEmpty(ret) ? str : ret;
        }

        /// <summary>
        /// "day month year", with "hour:minutes:seconds" after it when showtime is true.
        /// </summary>
        public static string getDateofBirthString(string date, string month, string year, string hour, string minutes, string seconds, bool showtime = true)
        {
            string monthname = month;
            int m;
            if (int.TryParse(month, out m) && m >= 1 && m <= 12)
                monthname = getLanguageString(monthnames[m - 1]);
            string ret = date + " " + monthname + " " + year;
            if (showtime)
                ret += " " + hour + ":" + minutes + ":" + seconds;
            return ret;
        }

        /// <summary>
        /// Puts the texts of the labels, buttons and spans inside the layout into the chosen
        /// language.
        /// </summary>
        public void LoadLanguage(Xamarin.Forms.Layout layout)
        {
            if (layout == null)
                return;
            foreach (var child in layout.Children)
            {
                if (child is Label lbl)
                {
                    if (lbl.FormattedText != null)
                    {
                        foreach (var span in lbl.FormattedText.Spans)
                            span.Text = getLanguageString(span.Text);
                    }
                    else
                        lbl.Text = getLanguageString(lbl.Text);
                }
                else if (child is Button btn)
                    btn.Text = getLanguageString(btn.Text);
                else if (child is ContentView cv && cv.Content is Xamarin.Forms.Layout cl)
                    LoadLanguage(cl);
                else if (child is Frame fr && fr.Content is Xamarin.Forms.Layout fl)
                    LoadLanguage(fl);
                else if (child is ScrollView sv && sv.Content is Xamarin.Forms.Layout sl)
                    LoadLanguage(sl);
                else if (child is Xamarin.Forms.Layout l)
                    LoadLanguage(l);
            }
        }
    }
}
