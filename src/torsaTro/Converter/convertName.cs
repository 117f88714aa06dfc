using System;
using System.Globalization;
using torsaTro.Pages;
using Xamarin.Forms;

namespace torsaTro.Converter
{
    /// <summary>
    /// Shows a linked account in the account pickers by its app name.
    /// </summary>
    public class convertName : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            linkedAccounts account = value as linkedAccounts;
            return account == null ? "" : account.AppName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
