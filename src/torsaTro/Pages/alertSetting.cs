/*
 * Edits the start-up alert settings, with the alert field as the state that both buttons work on.
 * The constructor loads the saved clsAlert JSON, or keeps a fresh clsAlert, then sets the switches
 * from it and from the "alertOnstatup" preference and builds the page. Adding a birthday changes
 * only the in-memory alert and redraws the list. Nothing reaches the file until Save, which copies
 * the switches into alert, writes the JSON and the preference, and then leaves the page.
 */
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
    /// The start-up alerts: Amavasya, Purnima and rashi switches and the birthdays to greet, saved
    /// as clsAlert JSON in clsSetting.alertFile, and "alertOnstatup" in Preferences, which
    /// HomePage.readAlertFile reads.
    /// </summary>
    public class alertSetting : ContentPage
    {
        /// <summary>
        /// Replaced by the saved settings when the file reads; otherwise clsAlert's own defaults
        /// fill the switches.
        /// </summary>
        clsAlert alert = new clsAlert();
        Switch swStartup = new Switch();
        Switch swAmavasya = new Switch();
        Switch swPurnima = new Switch();
        Switch swRashi = new Switch();
        Entry entBdName = new Entry { Placeholder = "Name" };
        DatePicker dpBd = new DatePicker();
        StackLayout stkBd = new StackLayout();

        public alertSetting()
        {
            Title = clsLanguage.getLanguageString("Alert Settings");
            if (File.Exists(clsSetting.alertFile))
            {
                try
                {
                    // A file whose text deserializes to null falls back to a new clsAlert; a read
                    // or parse exception leaves the default in place.
                    alert = JsonConvert.DeserializeObject<clsAlert>(File.ReadAllText(clsSetting.alertFile)) ?? new clsAlert();
                }
                catch (Exception) { }
            }
            // The startup switch is kept in Preferences rather than in the alert file, so it is
            // read on its own.
            swStartup.IsToggled = Preferences.Get("alertOnstatup", false);
            swAmavasya.IsToggled = alert.alertAmavasya;
            swPurnima.IsToggled = alert.alertPurnima;
            swRashi.IsToggled = alert.alertrashi;
            var btnSave = new Button { Text = clsLanguage.getLanguageString("Save") };
            btnSave.Clicked += btnSave_Clicked;
            var btnAddBd = new Button { Text = clsLanguage.getLanguageString("Add Birthday") };
            btnAddBd.Clicked += btnAddBd_Clicked;
            // Fills stkBd before the layout below places it, so saved birthdays show at once.
            showBirthdays();
            Content = new StackLayout
            {
                Padding = 10,
                Children =
                {
                    new Label { Text = clsLanguage.getLanguageString("Show alerts on startup") }, swStartup,
                    new Label { Text = clsLanguage.getLanguageString("Amavasya") }, swAmavasya,
                    new Label { Text = clsLanguage.getLanguageString("Purnima") }, swPurnima,
                    new Label { Text = clsLanguage.getLanguageString("Rashi change") }, swRashi,
                    new Label { Text = clsLanguage.getLanguageString("Birthdays") }, stkBd, entBdName, dpBd, btnAddBd,
                    btnSave
                }
            };
        }

        void showBirthdays()
        {
            // Cleared first because this runs again after each add; without it the earlier labels
            // would repeat.
            stkBd.Children.Clear();
            foreach (var b in alert.lstBd)
            {
                // Shows day and month only, so a dob of 5 March reads "05 Mar".
                stkBd.Children.Add(new Label { Text = b.Name + "  " + b.dob.ToString("dd MMM") });
            }
        }

        void btnAddBd_Clicked(object sender, EventArgs e)
        {
            // A blank or whitespace-only name adds nothing; the same name may still be added more
            // than once.
            if (string.IsNullOrWhiteSpace(entBdName.Text)) return;
            alert.lstBd.Add(new clsBirthdayAlert { Name = entBdName.Text, dob = dpBd.Date });
            // Clears the name for the next entry; the date picker keeps its date.
            entBdName.Text = "";
            showBirthdays();
        }

        async void btnSave_Clicked(object sender, EventArgs e)
        {
            // The switches are copied into alert only here, so leaving without Save drops both the
            // switch changes and any added birthdays.
            alert.alertAmavasya = swAmavasya.IsToggled;
            alert.alertPurnima = swPurnima.IsToggled;
            alert.alertrashi = swRashi.IsToggled;
            // Overwrites the whole file with the current alert, birthdays included.
            File.WriteAllText(clsSetting.alertFile, JsonConvert.SerializeObject(alert));
            Preferences.Set("alertOnstatup", swStartup.IsToggled);
            await Navigation.PopAsync();
        }
    }
}
