/*
 * Four one-way value converters turn a bound bool into display text or a colour for subscription
 * and payment status. Each returns its first value only for a boxed true. False, null or any
 * non-bool value gives the second, so an unset binding shows Expired, Red, Renew or Unpaid.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace torsaTro.Converter
{
    /// <summary>
    /// Converters for an order's active flag (Orders.active) and payment status, as the
    /// subscription page binds them.
    /// </summary>
    public class SubscriptionStatusToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool b && b) ? "Active" : "Expired";
        }

        /// <summary>
        /// Converting back throws, so these converters suit only one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class SubscriptionStatusToColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool b && b) ? Color.Green : Color.Red;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Shares Active with SubscriptionStatusToString for true, but shows Renew instead of Expired
    /// for false.
    /// </summary>
    public class SubscriptionStatusToButtonContent : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool b && b) ? "Active" : "Renew";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Same rule on a payment flag: true reads Paid, anything else Unpaid.
    /// </summary>
    public class PaymentStatusToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool b && b) ? "Paid" : "Unpaid";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
