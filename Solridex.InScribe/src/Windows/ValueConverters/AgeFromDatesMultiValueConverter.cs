using System;
using System.Globalization;
using System.Windows.Data;

namespace Solridex.InScribe.ValueConverters
{
    /// <summary>
    /// Values: birth date, then appointment date. Gives the age in whole years on the appointment
    /// date (today when there is none), or an empty text when the birth date is missing.
    /// </summary>
    public class AgeFromDatesMultiValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var birthDate = ToDate(values.Length > 0 ? values[0] : null, culture);
            if (birthDate == null)
            {
                return string.Empty;
            }

            var onDate = ToDate(values.Length > 1 ? values[1] : null, culture) ?? DateTime.Today;
            var age = onDate.Year - birthDate.Value.Year;
            if (onDate < birthDate.Value.AddYears(age))
            {
                age--;
            }

            return age < 0 ? string.Empty : age.ToString(culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static DateTime? ToDate(object value, CultureInfo culture)
        {
            switch (value)
            {
                case DateTime dateTime:
                    return dateTime.Date;
                case DateTimeOffset dateTimeOffset:
                    return dateTimeOffset.Date;
                case string text when DateTime.TryParse(text, culture, DateTimeStyles.None, out var parsed):
                    return parsed.Date;
                default:
                    return null;
            }
        }
    }
}
