/*
 * Shows a card number as its digits in space-separated groups of four, and turns bound text back
 * into digits only.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using Xamarin.Forms;

namespace LanriZo.Converters
{
    /// <summary>
    /// Concatenator de 4 digitos para las tarjetas de credito
    /// </summary>
    public class CreditCardConverter : IValueConverter
    {
        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            StringBuilder sb = new StringBuilder(Regex.Replace(value.ToString(), @"\D", string.Empty));

            // Groups are handled last to first so earlier insert positions stay valid; 10 digits
            // give i = 1 then 0, inserts at 8 and 4, "1234 5678 90".
            foreach (int i in Enumerable.Reverse(Enumerable.Range(0, sb.Length / 4)))
            {
                sb.Insert(4 * i + 4, " ");
            }
            
            return sb.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Regex.Replace(value.ToString(), @"\D", string.Empty);
        }

        #endregion
    }
}
