/*
 * Turns a bound byte array into an image source, or null when the value is null; converting back
 * throws. The stream factory builds a fresh stream over the same bytes each time it is called.
 */
using System;
using Xamarin.Forms;
using System.Globalization;
using System.IO;

namespace LanriZo.Plumbing.Translation
{
		public class StringToFileImageNullSourceConverter : IValueConverter
		{
				public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
				{
						var fileBytes = (byte[])value;
						if (fileBytes != null) {
								return ImageSource.FromStream (() => new MemoryStream (fileBytes));
						}
						return null;
				}
				public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
				{
						throw new NotSupportedException ();
				}

		}
}
