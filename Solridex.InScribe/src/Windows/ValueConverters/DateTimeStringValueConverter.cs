using System;
using System.Globalization;
using System.Windows.Data;

namespace Solridex.InScribe.ValueConverters
{
    /// <summary>
    /// Shows a DateTime as short date text (one way; anything else passes through).
    /// </summary>
    public class DateTimeStringValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime dateTime ? dateTime.ToString("d", culture) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
