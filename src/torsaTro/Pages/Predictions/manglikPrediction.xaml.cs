/*
 * Displays a prediction page from a string array: headings come from localized lookups, the first
 * two entries fill labels, and a remedies frame appears only when a non-empty third entry exists.
 */
using System;
using System.Linq;
using torsaTro.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Predictions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class manglikPrediction : ContentPage
    {
        public manglikPrediction(string[] res)
        {
            InitializeComponent();
            clsGen.CurrentPage = "manglikPrediction";
            lblremedies.Text = clsLanguage.getLanguageString("Remedies");
            lblGt.Text = clsLanguage.getLanguageString("General Theory");
            lblos.Text = clsLanguage.getLanguageString("Our Study");
            // res needs at least two entries, or this indexing throws IndexOutOfRangeException.
            lbldes.Text = res[0];
            lblobs.Text = res[1];
            if (res.Count() > 2)
            {
                if (!string.IsNullOrEmpty(res[2]))
                {
                    // The frame is shown only here; an empty third entry leaves it as the markup
                    // set it.
                    framerem.IsVisible = true;
                    lblrem.Text = res[2];
                }
            }
        }
    }
}
