/*
 * Contact page whose tap handlers pass the phone, email and website label texts to the device's
 * URI opener, building WhatsApp or mailto links. Only the WhatsApp handler catches failures,
 * showing a toast instead.
 */
using torsaTro.Interfaces;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUs : ContentPage
    {
        public ContactUs()
        {
            InitializeComponent();
        }


        private void tapPhone_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The label text is appended unencoded, so a Uri constructor failure also reaches
                // the catch.
                Device.OpenUri(new Uri("whatsapp://send?phone=" + lblPhone.Text));
            }
            catch (Exception)
            {
                DependencyService.Get<IToastMessage>().Show("Whatsapp Not Found", false);
            }
        }

        private void tapMail_Tapped(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("mailto:"+ lblEmail.Text));
        }

        private void tapWebsite_Tapped(object sender, EventArgs e)
        {
            // The label must hold an absolute URI, or the Uri constructor throws uncaught here.
            Device.OpenUri(new Uri(lblWebsite.Text));
        }
    }
}
