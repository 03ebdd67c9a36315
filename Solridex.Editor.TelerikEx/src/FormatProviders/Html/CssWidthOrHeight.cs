/*
 * Normalises a CSS width or height value into either "auto" or a number followed by its unit.
 * Blank or unparsable input returns false with an empty result.
 */
namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public static class CssWidthOrHeight
    {
        public static bool TryGetComputedValue(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            var lowerValue = specifiedValue.ToLowerInvariant().Trim();
            if (lowerValue == "auto")
            {
                computedValue = lowerValue;
                return true;
            }

            CssLength length;
            if (CssLength.TryParse(lowerValue, out length))
            {
                // Formatted with the invariant culture, so a fractional value such as 12.5 is
                // written with a dot whatever the current culture.
                computedValue = System.FormattableString.Invariant($"{length.Value}{length.Unit}");
                return true;
            }

            computedValue = string.Empty;
            return false;
        }
    }
}
