/*
 * Parses and checks the table border properties border-spacing and border-collapse, and reports
 * that they apply only when the computed display is table or inline-table. Both parsers take the
 * raw specified text and ignore their two style arguments. For anything they reject, they return
 * false with an empty computed value.
 */
namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// https://drafts.csswg.org/css2/#borders (border-spacing and border-collapse)
    /// </summary>
    public static class CssTable
    {
        public static bool BorderSpacingAppliesTo(CssStyle computedStyle)
        {
            return IsTable(computedStyle);
        }

        public static bool BorderCollapseAppliesTo(CssStyle computedStyle)
        {
            return IsTable(computedStyle);
        }

        private static bool IsTable(CssStyle computedStyle)
        {
            // A missing display reads as null and so counts as not a table.
            var display = computedStyle[CssProperty.Display]?.ToLowerInvariant();
            return display == "table" || display == "inline-table";
        }

        /// <summary>
        /// One or two non-negative lengths (horizontal, then vertical), each rebuilt as value plus
        /// unit; percentages are not allowed.
        /// </summary>
        public static bool TryGetComputedBorderSpacing(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            computedValue = string.Empty;
            // Null, empty or blank input is rejected before splitting.
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                return false;
            }

            var tokens = specifiedValue.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Three or more lengths, as in "1px 2px 3px", are rejected.
            if (tokens.Length > 2)
            {
                return false;
            }

            var lengths = new List<string>();
            foreach (var token in tokens)
            {
                // Each token is lower-cased first, so "2PX" is parsed as "2px"; any negative or
                // percentage token rejects the whole value.
                if (!CssLength.TryParse(token.ToLowerInvariant(), out var length) || length.Value < decimal.Zero || length.Unit == "%")
                {
                    return false;
                }
                // Invariant formatting keeps "." as the decimal separator in any culture, so
                // "1.5px" is never written as "1,5px".
                lengths.Add(System.FormattableString.Invariant($"{length.Value}{length.Unit}"));
            }

            computedValue = string.Join(" ", lengths);
            return true;
        }

        public static bool TryGetComputedBorderCollapse(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            var v = specifiedValue?.Trim().ToLowerInvariant();
            if (v == "collapse" || v == "separate")
            {
                computedValue = v;
                return true;
            }

            computedValue = string.Empty;
            return false;
        }
    }
}
