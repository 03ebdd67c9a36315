using System.Globalization;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// Computed colours for color, background-color and the border colours.
    /// </summary>
    public static class CssColor
    {
        /// <summary>
        /// Any colour CssColorTranslator reads computes to one form, so equal colours compare
        /// equal as text: "transparent" when fully transparent, "#RRGGBB" when opaque (as the
        /// export writes them), rgba(r,g,b,a) otherwise. "currentcolor" is kept as the keyword.
        /// </summary>
        public static bool TryGetComputedValue(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            var v = specifiedValue.Trim().ToLowerInvariant();
            if (v == "currentcolor")
            {
                computedValue = v;
                return true;
            }

            if (!CssColorTranslator.TryParse(v, out var color))
            {
                computedValue = string.Empty;
                return false;
            }

            if (color.A == 0)
            {
                computedValue = "transparent";
            }
            else if (color.A == 255)
            {
                computedValue = $"#{color.R:X2}{color.G:X2}{color.B:X2}";
            }
            else
            {
                computedValue = string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3:0.###})", color.R, color.G, color.B, color.A / 255d);
            }

            return true;
        }
    }
}
