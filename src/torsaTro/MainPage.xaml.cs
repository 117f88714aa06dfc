/*
 * Main Xamarin.Forms page whose content is built from its XAML markup.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace torsaTro
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
