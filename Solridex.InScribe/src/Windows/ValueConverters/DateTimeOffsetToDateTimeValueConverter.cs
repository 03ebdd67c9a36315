using System;
using System.Globalization;
using System.Windows.Data;

namespace Solridex.InScribe.ValueConverters
{
    /// <summary>
    /// Lets a date picker edit a DateTimeOffset: shows its local date and time, and turns the
    /// picked date back into a DateTimeOffset at the local offset. Null stays null both ways.
    /// </summary>
    public class DateTimeOffsetToDateTimeValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTimeOffset dateTimeOffset ? dateTimeOffset.LocalDateTime : (DateTime?)null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime dateTime ? new DateTimeOffset(DateTime.SpecifyKind(dateTime, DateTimeKind.Local)) : (DateTimeOffset?)null;
        }
    }
}
