using System;
using System.IO;
using Newtonsoft.Json;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// The start-up alerts: Amavasya, Purnima and rashi switches saved as clsAlert JSON in
    /// clsSetting.alertFile, and "alertOnstatup" in Preferences, which HomePage.readAlertFile reads.
    /// </summary>
    public class alertSetting : ContentPage
    {
        clsAlert alert = new clsAlert();
        Switch swStartup = new Switch();
        Switch swAmavasya = new Switch();
        Switch swPurnima = new Switch();
        Switch swRashi = new Switch();

        public alertSetting()
        {
            Title = clsLanguage.getLanguageString("Alert Settings");
            if (File.Exists(clsSetting.alertFile))
            {
                try
                {
                    alert = JsonConvert.DeserializeObject<clsAlert>(File.ReadAllText(clsSetting.alertFile)) ?? new clsAlert();
                }
                catch (Exception) { }
            }
            swStartup.IsToggled = Preferences.Get("alertOnstatup", false);
            swAmavasya.IsToggled = alert.alertAmavasya;
            swPurnima.IsToggled = alert.alertPurnima;
            swRashi.IsToggled = alert.alertrashi;
            var btnSave = new Button { Text = clsLanguage.getLanguageString("Save") };
            btnSave.Clicked += btnSave_Clicked;
            Content = new StackLayout
            {
                Padding = 10,
                Children =
                {
                    new Label { Text = clsLanguage.getLanguageString("Show alerts on startup") }, swStartup,
                    new Label { Text = clsLanguage.getLanguageString("Amavasya") }, swAmavasya,
                    new Label { Text = clsLanguage.getLanguageString("Purnima") }, swPurnima,
                    new Label { Text = clsLanguage.getLanguageString("Rashi change") }, swRashi,
                    btnSave
                }
            };
        }

        async void btnSave_Clicked(object sender, EventArgs e)
        {
            alert.alertAmavasya = swAmavasya.IsToggled;
            alert.alertPurnima = swPurnima.IsToggled;
            alert.alertrashi = swRashi.IsToggled;
            File.WriteAllText(clsSetting.alertFile, JsonConvert.SerializeObject(alert));
            Preferences.Set("alertOnstatup", swStartup.IsToggled);
            await Navigation.PopAsync();
        }
    }
}
