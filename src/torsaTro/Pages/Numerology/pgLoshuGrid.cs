/*
 * Holds the numerology details in the field numero, which is loaded from stored data first and
 * replaced after a saved edit, and redraws the Loshugrid view from it. Editing pushes a
 * bdShortInput popup filled with the current values and awaits its close result. Only "save"
 * builds a new bdshort and redraws; any other result leaves the page as it was.
 */
using System;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.Popups;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace torsaTro.Pages.Numerology
{
    /// <summary>
    /// Loshu grid of the stored numerology input (clsGen.getNumeroData), with its missing numbers.
    /// "Edit" asks for other details through bdShortInput; with directlyopen the input popup opens
    /// on the first appearance.
    /// </summary>
    public class pgLoshuGrid : ContentPage
    {
        public bool directlyopen;
        /// <summary>
        /// Set on the first OnAppearing, so the direct-open popup shows once and not on every
        /// return to the page.
        /// </summary>
        bool appear;
        bdshort numero;
        StackLayout stkGrid = new StackLayout();

        public pgLoshuGrid()
        {
            Title = clsLanguage.getLanguageString("Loshu Grid");
            numero = clsGen.getNumeroData();
            var btnEdit = new Button { Text = clsLanguage.getLanguageString("Edit"), HorizontalOptions = LayoutOptions.End };
            btnEdit.Clicked += btnEdit_Clicked;
            Content = new ScrollView { Content = new StackLayout { Children = { btnEdit, stkGrid } } };
            showGrid();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!appear)
            {
                appear = true;
                if (directlyopen)
                {
                    editDetails();
                }
            }
        }

        void showGrid()
        {
            // Cleared first, so a redraw replaces the old grid instead of adding a second one
            // below it.
            stkGrid.Children.Clear();
            stkGrid.Children.Add(new Loshugrid { dd = numero.Date, mm = numero.Month, yy = numero.Year, name = numero.Name, showmissingnumbers = true, personno = "" });
        }

        void btnEdit_Clicked(object sender, EventArgs e)
        {
            editDetails();
        }

        async void editDetails()
        {
            var popup = new bdShortInput { dd = numero.Date, mm = numero.Month, yy = numero.Year, name = numero.Name, gender = numero.gender };
            await PopupNavigation.Instance.PushAsync(popup, true);
            if (await popup.PopupClosedTask == "save")
            {
                // The edited values replace only this page's field; nothing in this method writes
                // them back to the stored numerology data.
                numero = new bdshort { Name = popup.name, Date = popup.dd, Month = popup.mm, Year = popup.yy, gender = popup.gender };
                showGrid();
            }
        }
    }
}
