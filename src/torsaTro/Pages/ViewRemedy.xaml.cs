/*
 * Displays a topic and remedy under a category title, records its name in a shared static page
 * field, and returns to the navigation root when the home image is tapped.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewRemedy : ContentPage
    {
               public ViewRemedy(string Topic, string Remedy, string Category)
        {
            InitializeComponent();
            Title = Category;
            lbltopic.Text = Topic;
            lblRemedi.Text = Remedy;
            Gen_Classes.clsGen.CurrentPage = "ViewRemedy";
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }
    }
}
