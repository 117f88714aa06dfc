/*
 * Code-behind for a XAML-defined popup whose close handler removes the topmost popup from the
 * Rg.Plugins.Popup stack.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALLELIN.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popupSignName
    {
        public popupSignName()
        {
            InitializeComponent();
        }
        void Closepopup_Click(object sender, EventArgs e)
        {
            // Passing true animates the removal.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
