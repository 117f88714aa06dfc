using System;
using System.Globalization;
using torsaTro.Pages;
using Xamarin.Forms;

namespace torsaTro.Converter
{
    /// <summary>
    /// Shows a linked account in the account pickers by its app name and e-mail (the user's own
    /// account and the accounts linked to it share the app name).
    /// </summary>
    public class convertName : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            linkedAccounts account = value as linkedAccounts;
            if (account == null) return "";
            return string.IsNullOrEmpty(account.email) ? account.AppName : account.AppName + " (" + account.email + ")";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
