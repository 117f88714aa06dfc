/*
 * Three Xamarin.Forms value converters turn a bound clsTransitAspects item into display text: a
 * heading built from planet names and the aspect, the period it covers, and its text. Each
 * converter returns an empty string for any other value. Each ConvertBack throws, so a two-way
 * binding to any of them fails when it writes back.
 */
using System;
using System.Globalization;
using torsaTro.AstroClasses;
using torsaTro.Models;
using Xamarin.Forms;

namespace torsaTro.Converter
{
    /// <summary>
    /// The heading of a transit aspect (TransitAspects.xaml): "transit planet aspect birth planet".
    /// </summary>
    public class clsTransitAspectConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is clsTransitAspects a)) return "";
            string[] plnames = clsAstroCalc.getPlanetNamesFull();
            // transitPlanet and natalPlanet are used as indexes into the full planet-name array
            // from clsAstroCalc, so an index outside that array throws instead of giving a blank.
            return plnames[a.transitPlanet] + " " + a.aspect + " " + plnames[a.natalPlanet];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The period of a transit aspect: "from - to".
    /// </summary>
    public class clsTransAspectDate : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is clsTransitAspects a)) return "";
            // ToString with only a format string uses the current thread culture, because the
            // culture argument is not passed on, so the month abbreviations follow the device
            // language.
            return a.fromDate.ToString("dd-MMM-yyyy") + " - " + a.toDate.ToString("dd-MMM-yyyy");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The text of a transit aspect.
    /// </summary>
    public class clsTransAspectText : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is clsTransitAspects a)) return "";
            // The text is returned unchanged, so a null text shows as empty.
            return a.text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
