using System;
using System.Globalization;
using LanriZo.Data;
using Xamarin.Forms;

namespace LanriZo.Plumbing.DependendyStructs
{
    /// <summary>
    /// Converts a state abbreviation to the state picker's index and back. Index 0 is the blank
    /// item, so index N is StatesList[N - 1].
    /// </summary>
    public class StatesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var states = StateHelper.Instance.StatesList;
            if (states == null || string.IsNullOrEmpty(value as string))
            {
                return 0;
            }
            return states.FindIndex(s => s.Abbreviation == (string)value) + 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var states = StateHelper.Instance.StatesList;
            int index = value is int ? (int)value : 0;
            if (states == null || index < 1 || index > states.Count)
            {
                return string.Empty;
            }
            return states[index - 1].Abbreviation;
        }
    }

    /// <summary>
    /// Passes a bool through; anything else is false.
    /// </summary>
    public class BooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value;
        }
    }

    public class BooleanNotConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }

    /// <summary>
    /// A bool to a visibility: true shows.
    /// </summary>
    public class BooleanVisibilityConverter : BooleanConverter
    {
    }
}
