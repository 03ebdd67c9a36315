/*
 * Turns CSS colour text into a System.Drawing.Color. TryParse trims and lowercases the text, then
 * dispatches by form: the transparent keyword, hex digits after '#' to TryParseHex, rgb()/rgba()
 * arguments to TryParseRgb (which reads each value through TryParseNumber), and otherwise a known
 * colour name. Every failure returns false and leaves the colour as Color.Empty.
 */
using System.Globalization;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// Reads a CSS colour: a named colour, "transparent", #rgb, #rgba, #rrggbb, #rrggbbaa, or
    /// rgb()/rgba() with numbers or percentages (comma or space separated, alpha after "/" or as
    /// the fourth value). "currentcolor" and anything else is not a colour here.
    /// </summary>
    public static class CssColorTranslator
    {
        public static bool TryParse(string cssColor, out System.Drawing.Color color)
        {
            color = System.Drawing.Color.Empty;
            if (string.IsNullOrWhiteSpace(cssColor))
            {
                return false;
            }

            var v = cssColor.Trim().ToLowerInvariant();

            if (v == "transparent")
            {
                color = System.Drawing.Color.Transparent;
                return true;
            }

            if (v.StartsWith("#"))
            {
                // "#" on its own passes an empty string, which fails on its length.
                return TryParseHex(v.Substring(1), out color);
            }

            if ((v.StartsWith("rgb(") || v.StartsWith("rgba(")) && v.EndsWith(")"))
            {
                // This takes the text between the first '(' and the final ')'. For
                // "rgba(1,2,3,0.5)", the '(' is at 4 and the length is 15, so 9 characters,
                // "1,2,3,0.5", remain.
                return TryParseRgb(v.Substring(v.IndexOf('(') + 1, v.Length - v.IndexOf('(') - 2), out color);
            }

            // Known colours only; system colours such as "window" are no CSS colour names.
            var named = System.Drawing.Color.FromName(v);
            if (named.IsKnownColor && !named.IsSystemColor)
            {
                // Rebuilding the colour from its ARGB value drops the name, so a named colour
                // equals the same colour parsed from numbers.
                color = System.Drawing.Color.FromArgb(named.ToArgb());
                return true;
            }

            return false;
        }

        private static bool TryParseHex(string hex, out System.Drawing.Color color)
        {
            color = System.Drawing.Color.Empty;
            // An empty string passes this check and is rejected by the length test below.
            if (!hex.All(Uri.IsHexDigit))
            {
                return false;
            }

            // The short forms repeat each digit: #f80 is #ff8800.
            if (hex.Length == 3 || hex.Length == 4)
            {
                // Four digits expand the same way: "f808" becomes "ff880088".
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }

            // Five, seven or more than eight digits are rejected.
            if (hex.Length != 6 && hex.Length != 8)
            {
                return false;
            }

            int r = Convert.ToInt32(hex.Substring(0, 2), 16);
            int g = Convert.ToInt32(hex.Substring(2, 2), 16);
            int b = Convert.ToInt32(hex.Substring(4, 2), 16);
            // Without an alpha pair, the colour is fully opaque.
            int a = hex.Length == 8 ? Convert.ToInt32(hex.Substring(6, 2), 16) : 255;
            color = System.Drawing.Color.FromArgb(a, r, g, b);
            return true;
        }

        private static bool TryParseRgb(string arguments, out System.Drawing.Color color)
        {
            color = System.Drawing.Color.Empty;
            // When a comma is present, only commas split the values. Otherwise whitespace and '/'
            // do, so "10 20 30 / 50%" gives the four parts 10, 20, 30 and 50%.
            var parts = arguments.Contains(',')
                ? arguments.Split(',').Select(p => p.Trim()).ToArray()
                : arguments.Split(new[] { ' ', '\t', '\r', '\n', '/' }, StringSplitOptions.RemoveEmptyEntries);

            // rgb( and rgba( both accept three or four values.
            if (parts.Length != 3 && parts.Length != 4)
            {
                return false;
            }

            var channels = new int[3];
            for (int i = 0; i < 3; i++)
            {
                if (!TryParseNumber(parts[i], 255, out double channel))
                {
                    return false;
                }
                // Out-of-range channels are clamped, so 300 becomes 255. "50%" is 127.5, which
                // Math.Round rounds to even, giving 128.
                channels[i] = (int)Math.Round(Math.Clamp(channel, 0, 255));
            }

            double alpha = 1;
            if (parts.Length == 4 && !TryParseNumber(parts[3], 1, out alpha))
            {
                return false;
            }

            // An alpha of 0.5 is 127.5, which rounds to 128; an alpha above 1 is clamped to 255.
            color = System.Drawing.Color.FromArgb((int)Math.Round(Math.Clamp(alpha, 0, 1) * 255), channels[0], channels[1], channels[2]);
            return true;
        }

        /// <summary>A plain number, or a percentage of full (255 for channels, 1 for alpha).</summary>
        private static bool TryParseNumber(string text, double full, out double value)
        {
            if (text.EndsWith("%"))
            {
                // A failed parse leaves value at 0, and ok carries the failure back to the caller.
                bool ok = double.TryParse(text.TrimEnd('%'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                value = value / 100 * full;
                return ok;
            }

            // The invariant culture keeps '.' as the decimal point, and Float also accepts a sign
            // and an exponent.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
