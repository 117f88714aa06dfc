/*
 * Builds a menu-and-detail shell where picking a menu entry replaces the detail pane with a new
 * page of that entry's type, placed inside its own navigation stack, and then closes the menu.
 */
using System;
using torsaTro.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static System.Convert;
using static System.String;
using static System.Math;
using static System.DateTime;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageNavigation : MasterDetailPage
    {

        public PageNavigation()
        {
            InitializeComponent();
            MasterPage.ListView.ItemSelected += ListView_ItemSelected;
            clsGen.CurrentPage = nameof(PageNavigation);



        }

        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as PageNavigationMasterMenuItem;
            if (item == null)
                return;

            // The target type needs a public parameterless constructor and must derive from Page,
            // or this call or the cast throws.
            var page = (Page)Activator.CreateInstance(item.TargetType);
            page.Title = item.Title;

            Detail = new NavigationPage(page);
            IsPresented = false;

            // Clearing the selection lets the same entry fire again on its next tap, and the null
            // check above skips the event this raises.
            MasterPage.ListView.SelectedItem = null;
        }
    }
}
