using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Solridex.InScribe.ValueConverters
{
    /// <summary>
    /// Picks the first bound value that is a non-empty string (e.g. the client's label before the
    /// localized default); null when there is none. One way only.
    /// </summary>
    public class NonEmptyStringMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values?.OfType<string>().FirstOrDefault(i => i.Length != 0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
