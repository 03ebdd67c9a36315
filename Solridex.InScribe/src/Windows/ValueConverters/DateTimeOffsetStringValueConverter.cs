using System;
using System.Globalization;
using System.Windows.Data;

namespace Solridex.InScribe.ValueConverters
{
    /// <summary>
    /// Shows a DateTimeOffset as local date and time text (one way; anything else passes through).
    /// </summary>
    public class DateTimeOffsetStringValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTimeOffset dateTimeOffset ? dateTimeOffset.LocalDateTime.ToString("g", culture) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
