/*
 * Converts a TimeSpan to its total minutes as a double for binding, and turns text back into a
 * TimeSpan by reading it as a number of minutes.
 */
using System.Globalization;
using System.Windows.Data;

namespace Solridex.InScribe.ValueConverters
{
    public class TimeSpanMinutesConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value is System.TimeSpan timeSpan)
            {
                return timeSpan.TotalMinutes;
            }
            // Null or any non-TimeSpan value gives a boxed int 0, not a double.
            return 0;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // The value is turned into text first, so "90" becomes 1 hour 30 minutes.
            if (value != null && double.TryParse(value.ToString(), out var minutes))
            {
                return System.TimeSpan.FromMinutes(minutes);
            }
            return System.TimeSpan.Zero;
        }
    }
}
