using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace Solridex.InScribe.ValueConverters
{
    /// <summary>
    /// Shows a key gesture as text: its own display string when it has one, else the gesture
    /// formatted for the culture (such as "Ctrl+P"). Anything that is not a gesture gives null.
    /// </summary>
    public class KeyGestureToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not KeyGesture keyGesture)
            {
                return null;
            }
            return string.IsNullOrWhiteSpace(keyGesture.DisplayString) ? keyGesture.GetDisplayStringForCulture(culture) : keyGesture.DisplayString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
