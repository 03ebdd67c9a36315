/*
 * Turns a decimal rate into a display label by walking ascending upper bounds and returning the
 * label of the first bound the rate does not exceed. The conversion is one-way, since ConvertBack
 * throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Solridex.InScribe.ValueConverters
{
    public class RateToDescriptionConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is decimal rate)
            {
                // Zero, negative and non-decimal values yield no label.
                if (rate <= 0)
                    return null;

                // Each range covers values above the previous bound up to this one, so a rate
                // between bounds gets the label of the next step up. For example, 0.85 passes 0.8
                // and stops at 0.9, giving "90%", and 1.01 gives "110%".
                if (rate <= 0.5m)
                {
                    return "50% - Slowest";
                }
                else if (rate <= 0.6m)
                {
                    return "60%";
                }
                else if (rate <= 0.7m)
                {
                    return "70% - Slower";
                }
                else if (rate <= 0.75m)
                {
                    return "75%";
                }
                else if (rate <= 0.8m)
                {
                    return "80% - Slow";
                }
                else if (rate <= 0.9m)
                {
                    return "90%";
                }
                else if (rate <= 1m)
                {
                    return "100% - Normal";
                }
                else if (rate <= 1.1m)
                {
                    return "110%";
                }
                else if (rate <= 1.25m)
                {
                    return "125% - Fast";
                }
                else if (rate <= 1.4m)
                {
                    return "140%";
                }
                else if (rate <= 1.5m)
                {
                    return "150% - Faster";
                }
                else if (rate <= 1.75m)
                {
                    return "175%";
                }
                else if (rate <= 2.0m)
                {
                    return "200% - Fastest";
                }

                // Rates above 2.0 fall outside every step and also yield null.
                return null;
            }
            return null;
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
