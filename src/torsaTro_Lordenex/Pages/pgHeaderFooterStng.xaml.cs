/*
 * Lets the user edit a header and a footer, each with an on/off checkbox and three text lines, and
 * stores them together as one JSON string-to-string map under the "HeaderFooter" preference.
 * OnAppearing fills the controls from that map, and the save button rebuilds it from the controls,
 * then leaves the page.
 */
#pragma warning disable CS0108

using torsaTro.Render;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace torsaTro_Lordenex.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class pgHeaderFooterStng : ContentPage
{
    public pgHeaderFooterStng()
    {
        InitializeComponent();
        torsaTro.Gen_Classes.clsGen.CurrentPage = "pgHeaderFooterStng";
    }


    protected override void OnAppearing()
    {
        if (Preferences.ContainsKey("HeaderFooter"))
        {
            var data = JsonConvert.DeserializeObject<Dictionary<string,string>>(Preferences.Get("HeaderFooter",""));
            // Convert.ToBoolean parses the "True"/"False" text that bool.ToString produced when
            // saving; a key absent from the stored map makes the indexer throw.
            cbHeader.IsChecked =Convert.ToBoolean(data["header"]);
            entryHLine1.Text = data["hLine1"];
            entryHLine2.Text = data["hLine2"];
            entryHLine3.Text = data["hLine3"];
            cbFooter.IsChecked = Convert.ToBoolean(data["footer"]);
            entryFLine1.Text = data["fLine1"];
            entryFLine2.Text = data["fLine2"];
            entryFLine3.Text = data["fLine3"];
        }
        base.OnAppearing();
    }
    private void btnSave_Clicked(object sender, EventArgs e)
    {
        // Keys here must match the ones read in OnAppearing; an empty entry's Text may be null and
        // is stored as JSON null.
        var data = new Dictionary<string, string>();
        data.Add("footer",cbFooter.IsChecked.ToString());
        data.Add("header", cbHeader.IsChecked.ToString());
        data.Add("hLine1", entryHLine1.Text);
        data.Add("hLine2", entryHLine2.Text);
        data.Add("hLine3", entryHLine3.Text);
        data.Add("fLine1", entryFLine1.Text);
        data.Add("fLine2", entryFLine2.Text);
        data.Add("fLine3", entryFLine3.Text);
        Preferences.Set("HeaderFooter", JsonConvert.SerializeObject(data), "");
        Navigation.PopAsync();
    }
}
