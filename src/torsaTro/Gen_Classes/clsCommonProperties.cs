/*
 * Static helpers that report whether the device is a phone and show a message in an alert on the
 * current main page.
 */
using System;
using Xamarin.Forms;

namespace torsaTro.Gen_Classes
{
    public class clsCommonProperties
    {
        public static bool IsMobilePhone()
        {
            return Device.Idiom == TargetIdiom.Phone;
        }

        public static void showAlertOnScreen(DateTime d)
        {
            showMessage(d.ToString());
        }

        public static void showMessage(string message)
        {
            // The DisplayAlert task is not awaited, so callers carry on before the alert is
            // dismissed.
            Application.Current.MainPage.DisplayAlert("Kundli Chakra 2023", message, "OK");
        }
    }
}
