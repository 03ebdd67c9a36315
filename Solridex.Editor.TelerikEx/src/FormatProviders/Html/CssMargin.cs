using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Media;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public static class CssMargin
    {
        /// <summary>
        /// Splits on whitespace and expands one to four values into the four sides. All values must
        /// be valid, otherwise nothing is returned. Only the four longhands are set.
        /// </summary>
        public static IEnumerable<KeyValuePair<CssProperty, string>> ParseMarginShorthand(CssProperty shorthandProperty, string specifiedValue)
        {
            // at least one value needed
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                return Enumerable.Empty<KeyValuePair<CssProperty, string>>();
            }

            // Splitting on whitespace keeps each value intact only if values contain no spaces; a
            // calc() with spaces would be split apart.
            var values = specifiedValue.Split(new[] { ' ', '\r', '\n', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);

            // must have between 1 and 4, inclusive
            if (values.Length == 0 || values.Length > 4)
            {
                return Enumerable.Empty<KeyValuePair<CssProperty, string>>();
            }

            // Validation uses the raw token, but the dictionary stores the original token, not the
            // normalised computed value.
            if (values.Any(p => !CssMargin.IsValid(p)))
            {
                return Enumerable.Empty<KeyValuePair<CssProperty, string>>();
            }

            var dict = new Dictionary<CssProperty, string>();

            // https://developer.mozilla.org/en-US/docs/Web/CSS/margin

            // the one-value syntax sets the same margin on all four sides.
            if (values.Length == 1)
            {
                dict[CssProperty.MarginLeft] = values[0];
                dict[CssProperty.MarginRight] = values[0];
                dict[CssProperty.MarginTop] = values[0];
                dict[CssProperty.MarginBottom] = values[0];
            }
            // the two-value syntax sets the top & bottom margins to the first value,
            // then the left & right.
            else if (values.Length == 2)
            {
                dict[CssProperty.MarginLeft] = values[1];
                dict[CssProperty.MarginRight] = values[1];
                dict[CssProperty.MarginTop] = values[0];
                dict[CssProperty.MarginBottom] = values[0];
            }
            // the three-value syntax sets the top to the first value,
            // then the left & right to the second,
            // then the bottom to the third.
            else if (values.Length == 3)
            {
                dict[CssProperty.MarginLeft] = values[1];
                dict[CssProperty.MarginRight] = values[1];
                dict[CssProperty.MarginTop] = values[0];
                dict[CssProperty.MarginBottom] = values[2];
            }
            // the four-value syntax sets the top to the first value,
            // then the right, bottom, and left to 2,3, and 4.
            else if (values.Length == 4)
            {
                dict[CssProperty.MarginLeft] = values[3];
                dict[CssProperty.MarginRight] = values[1];
                dict[CssProperty.MarginTop] = values[0];
                dict[CssProperty.MarginBottom] = values[2];
            }

            return dict;
        }
        public static bool IsValid(string value)
        {
            return TryGetComputedValue(value, null, null, out _);
        }
        /// <summary>
        /// https://drafts.csswg.org/css2/#value-def-margin-width
        /// </summary>
        /// <param name="specifiedValue"></param>
        /// <param name="currentStyle"></param>
        /// <param name="computedParentStyle"></param>
        /// <param name="computedValue"></param>
        /// <returns></returns>
        public static bool TryGetComputedValue(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            // Negative margins are allowed here, unlike padding.
            var v = specifiedValue.ToLowerInvariant().Trim();

            if (v == "auto")
            {
                computedValue = v;
                return true;
            }

            if (CssLength.TryParse(v, out var result))
            {
                // The output is rebuilt from the parsed parts, so the unit keeps the case it was
                // written with and any trailing text is dropped. For example, "0px" gives "0".
                computedValue = System.FormattableString.Invariant($"{result.Value}{result.Unit}");
                return true;
            }

            computedValue = string.Empty;
            return false;
        }
        /// <summary>
        /// https://drafts.csswg.org/css2/#propdef-margin-top
        /// </summary>
        /// <param name="computedStyle"></param>
        /// <returns></returns>
        public static bool AppliesTo(CssStyle computedStyle)
        {
            // A null style value for display falls to the default case and counts as applicable.
            switch (computedStyle[CssProperty.Display]?.ToLowerInvariant())
            {
                case "table-row-group":
                case "table-header-group":
                case "table-footer-group":
                case "table-column-group":
                case "table-row":
                case "table-cell":
                case "table-column":
                    return false;
                default:
                    return true;
            }
        }
    }
}
