/*
 * Maps a double to a WPF GridLength for binding row or column sizes, with any negative number
 * standing for one star share. ConvertBack reverses this: a pixel size comes back as itself and
 * any star size comes back as -1.0.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Solridex.InScribe.ValueConverters
{
    public class DoubleToGridLengthValueConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is double?)
            {
                var nDbl = (double?)value;
                if (nDbl.HasValue)
                {
                    // Negative values mean proportional sizing, and the magnitude is not kept: -5
                    // becomes 1*, the same as -1.
                    if (nDbl.Value < 0)
                    {
                        //star!
                        return new GridLength(1.0, GridUnitType.Star);
                    }
                    return new GridLength(nDbl.Value);
                }
                return null;
            }
            if (value is double)
            {
                if ((double)value < 0)
                {
                    //star!
                    return new GridLength(1.0, GridUnitType.Star);
                }
                return new GridLength((double)value);
            }
            return null;
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is GridLength)
            {
                var nDbl = (GridLength)value;
                if (nDbl.IsAbsolute)
                    return nDbl.Value;
                // Any star factor, such as 1* or 3*, comes back as -1.0, which Convert then turns
                // into 1*. Auto sizes fall through to null.
                if (nDbl.IsStar)
                    return -1.0; //treat as star

            }
            return null;
        }
    }
}
