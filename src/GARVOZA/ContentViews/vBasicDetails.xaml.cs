/*
 * Header view that shows a person's name, formatted date and time, and city and country, and opens
 * an edit popup. SetValues fills the header label, and ChangeIndex stores an index that each edit
 * tap copies onto the popup as horoscopeIndex. An edit tap builds a new popup only when needed and
 * awaits its result on the page that holds this view.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Gen_Classes;
using torsaTro.Models;

using Rg.Plugins.Popup.Services;
using torsaTro.Popups;





namespace GARVOZA.ContentViews
 {  
   [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vBasicDetails : ContentView
    {
        clsLanguage lang = new clsLanguage();
      
        int Index;
        PopupBD popupBd;
        bool appear;
        bool blnOpen;
        public int selectedpage = 0;
        
        public vBasicDetails()
        {
            InitializeComponent();
          
        }

        public void SetValues(torsaTro.Models.torsatro bd)
        {
            if (bd != null)
            {
                // If bd is null, the label keeps its previous text.
                lblNameHeader.Text = bd.Name + "  " + clsGen.getDateTime(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds) + " " + bd.City + "," + bd.Country;
               

            }
        }

        public void ChangeIndex(int indexvalue=0)
        {
            this.Index = indexvalue;
        }
        private void btnEditTorsaTro_Clicked(object sender, EventArgs e)
        {
            blnOpen = false;

            // A new popup is built only when none exists or the last one has left the popup stack,
            // so repeated taps don't open duplicates.
            if (popupBd == null || !(PopupNavigation.Instance.PopupStack.Any(x => x == popupBd)))
            {
                popupBd = new PopupBD(0);
                chkPopResult();

            }
            popupBd.horoscopeIndex = Index;
        }
        private async void chkPopResult()
        {
            // shown again over this header's page after Search Place
            Element page = this;
            while (!(page is Page)) page = page.Parent;
            if (await popupBd.ShowUntilClosed((Page)page) == "Ok")
            {
                // This is only true after an "Ok" result, and each new tap sets it back to false.
                blnOpen = true;
                
            }
           
        }

    }
 }
