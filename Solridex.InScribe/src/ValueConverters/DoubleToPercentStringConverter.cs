/*
 * Shows a fraction as a whole-number percent string and parses such a string back into a fraction.
 * It falls back to "100%" and 1.0 when the input is missing or unreadable.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Solridex.InScribe.ValueConverters
{
    public class DoubleToPercentStringConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double source)
            {
                return source.ToString("P0");
            }
            return "100%";
        }

        public object ConvertBack(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string strvalue)
            {
                if (!string.IsNullOrWhiteSpace(strvalue))
                {
                    // Strips the percent sign and any space before it, so "75 %" and "75%" both
                    // parse to 75 and return 0.75.
                    strvalue = strvalue.TrimEnd('%').TrimEnd();
                    if (double.TryParse(strvalue, out double value2))
                    {
                        return value2 / 100.0;
                    }
                }
            }
            return 1.0;
        }
    }
}
