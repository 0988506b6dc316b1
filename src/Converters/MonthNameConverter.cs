using System;
using System.Globalization;
using Xamarin.Forms;

namespace LanriZo.Converters
{
    /// <summary>
    /// Converts a month number into its three letter upper case abbreviation and back.
    /// </summary>
    public class MonthNameConverter : IValueConverter
    {
        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects 1 to 12; other values or non-numeric text throw.
            int month = int.Parse(value.ToString());

            // Substring(0, 3) throws if the culture's abbreviation is shorter than three
            // characters.
            return DateTimeFormatInfo.CurrentInfo.GetAbbreviatedMonthName(month).Substring(0, 3).ToUpper();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Parses the three letter form Convert produces, in any letter case, e.g. "JAN" gives 1.
            return DateTime.ParseExact(value.ToString(), "MMM", CultureInfo.CurrentCulture).Month;
        }

        #endregion
    }
}
