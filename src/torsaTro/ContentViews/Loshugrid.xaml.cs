/*
 * Builds a digit grid from a date of birth: each non-zero digit of the combined day, month and
 * year strings is appended to its numbered label, and that digit's placeholder label is hidden.
 * The fill runs only on the first size change, so dd, mm, yy, name, personno and
 * showmissingnumbers must be set before the view is laid out. Afterwards the generated handler is
 * raised.
 */
using torsaTro.Gen_Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Loshugrid : ContentView
    {
        /// <summary>
        /// Raised once, after the grid is filled, with the sender and arguments of the size change
        /// that triggered the fill.
        /// </summary>
        public EventHandler generated;
        public string dd;
        public string mm;
        public string yy;
        public string name;

        public string personno;
        /// <summary>
        /// Set true after the first fill so that later size changes don't append the digits a
        /// second time.
        /// </summary>
        public bool appear = false;
        /// <summary>
        /// Digits not yet seen in the date; each digit found is removed, so what remains are the
        /// missing numbers.
        /// </summary>
        public List<String> nos = new List<String> { "1", "2", "3", "4", "5", "6", "7", "8", "9" };
        public bool showmissingnumbers;

        public Loshugrid()
        {
            this.InitializeComponent();

            this.lbljupiter.Text = clsLanguage.getLanguageString("Jupiter");
            this.lblketu.Text = clsLanguage.getLanguageString("Ketu");
            this.lblmars.Text = clsLanguage.getLanguageString("Mars");
            this.lblrahu.Text = clsLanguage.getLanguageString("Rahu");
            this.lblmercury.Text = clsLanguage.getLanguageString("Mercury");
            this.lblMoon.Text = clsLanguage.getLanguageString("Moon");
            this.lblsaturn.Text = clsLanguage.getLanguageString("Saturn");
            this.lblsun.Text = clsLanguage.getLanguageString("Sun");
            this.lblvenus.Text = clsLanguage.getLanguageString("Venus");
        }

        private void ContentView_SizeChanged(object sender, EventArgs e)
        {
            if (appear == false)
            {

                // Example: "12" + "05" + "1990" gives "12051990"; zeros are skipped, so lbl1 gains
                // "11", lbl9 gains "99", and nos ends as 3,4,6,7,8.
                string value = dd + mm + yy;
                lblName.Text = name;
                lblDOB.Text = dd + "/" + mm + "/" + yy;

                foreach (char c in value)
                {
                    if (c.ToString() != "0")
                    {
                        this.FindByName<Label>("lbl" + c.ToString()).Text = this.FindByName<Label>("lbl" + c.ToString()).Text + c.ToString();
                        this.FindByName<Label>("lbln" + c.ToString()).IsVisible = false;

                        // A repeated digit was already removed on its first occurrence, so the
                        // Contains check leaves the list unchanged.
                        if (nos.Contains(c.ToString()))
                        {
                            nos.Remove(c.ToString());
                        }

                    }
                }
                appear = true;

                if (showmissingnumbers == true)
                {
                    // personno is placed directly before the comma-joined list, with no separator
                    // between them.
                    this.lblmissingnos.Text = clsLanguage.getLanguageString("Missing Numbers") + " " + personno + String.Join(",", nos);
                    this.lblmissingnos.IsVisible = true;
                }

                if (generated != null)
                {
                    generated(sender, e);
                }
            }
        }
    }
}
