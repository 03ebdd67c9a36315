/*
 * Expands the CSS padding shorthand into the four side properties, validates padding widths, tells
 * whether padding applies to a display type, and folds the four sides back into the shortest
 * shorthand. Both the expansion and the per-side check go through TryGetComputedValue, which
 * accepts only non-negative CSS lengths. Minify works in the opposite direction to
 * ParsePaddingShorthand and uses the same top, right, bottom, left order in the shorthand text it
 * writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Media;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public static class CssPadding
    {
        /// <summary>
        /// Returns an empty sequence unless the value has one to four tokens that are all valid;
        /// the side values stored are the tokens as written, not the normalized forms from
        /// TryGetComputedValue.
        /// </summary>
        public static IEnumerable<KeyValuePair<CssProperty, string>> ParsePaddingShorthand(CssProperty shorthandProperty, string specifiedValue)
        {
            // at least one value needed
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                return Enumerable.Empty<KeyValuePair<CssProperty, string>>();
            }

            // Splitting on space, CR, LF and tab with empty entries removed makes any run of
            // whitespace act as one separator.
            var values = specifiedValue.Split(new[] { ' ', '\r', '\n', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);

            // must have between 1 and 4, inclusive
            if (values.Length == 0 || values.Length > 4)
            {
                return Enumerable.Empty<KeyValuePair<CssProperty, string>>();
            }

            // A single invalid token, such as auto or a negative length, rejects the whole
            // shorthand rather than setting only some sides.
            if (values.Any(p => !CssPadding.IsValid(p)))
            {
                return Enumerable.Empty<KeyValuePair<CssProperty, string>>();
            }

            var dict = new Dictionary<CssProperty, string>();

            // https://developer.mozilla.org/en-US/docs/Web/CSS/padding

            // the one-value syntax sets the same padding on all four sides.
            if (values.Length == 1)
            {
                dict[CssProperty.PaddingLeft] = values[0];
                dict[CssProperty.PaddingRight] = values[0];
                dict[CssProperty.PaddingTop] = values[0];
                dict[CssProperty.PaddingBottom] = values[0];
            }
            // the two-value syntax sets the top & bottom padding to the first value,
            // then the left & right.
            else if (values.Length == 2)
            {
                dict[CssProperty.PaddingLeft] = values[1];
                dict[CssProperty.PaddingRight] = values[1];
                dict[CssProperty.PaddingTop] = values[0];
                dict[CssProperty.PaddingBottom] = values[0];
            }
            // the three-value syntax sets the top to the first value,
            // then the left & right to the second,
            // then the bottom to the third.
            else if (values.Length == 3)
            {
                // Example: 1px 2px 3px gives top 1px, left and right 2px, and bottom 3px.
                dict[CssProperty.PaddingLeft] = values[1];
                dict[CssProperty.PaddingRight] = values[1];
                dict[CssProperty.PaddingTop] = values[0];
                dict[CssProperty.PaddingBottom] = values[2];
            }
            // the four-value syntax sets the top to the first value,
            // then the right, bottom, and left to 2,3, and 4.
            else if (values.Length == 4)
            {
                dict[CssProperty.PaddingLeft] = values[3];
                dict[CssProperty.PaddingRight] = values[1];
                dict[CssProperty.PaddingTop] = values[0];
                dict[CssProperty.PaddingBottom] = values[2];
            }

            return dict;
        }

        public static bool IsValid(string value)
        {
            // Styles are passed as null because the check looks only at the value itself.
            return TryGetComputedValue(value, null, null, out _);
        }
        /// <summary>
        /// https://drafts.csswg.org/css2/#value-def-padding-width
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

            // Lowercasing before parsing means 5PX is accepted and normalized to 5px.
            var v = specifiedValue.ToLowerInvariant().Trim();

            // Only a CSS length passes here; a keyword such as auto falls through and is rejected.
            if (CssLength.TryParse(v, out var parsedValue))
            {
                // require positive values
                if (parsedValue.Value < decimal.Zero)
                {
                    computedValue = string.Empty;
                    return false;
                }

                // The value keeps its written decimal scale, so 0.50em stays 0.50em, while 0px
                // comes back as 0 because CssLength drops the unit of a zero.
                computedValue = System.FormattableString.Invariant($"{parsedValue.Value}{parsedValue.Unit}");
                return true;
            }

            computedValue = string.Empty;
            return false;
        }
        /// <summary>
        /// https://drafts.csswg.org/css2/#propdef-padding-bottom
        /// </summary>
        /// <param name="computedStyle"></param>
        /// <returns></returns>
        public static bool AppliesTo(CssStyle computedStyle)
        {
            // A missing display value gives null, which falls through to true.
            var c = computedStyle[CssProperty.Display]?.ToLowerInvariant();
            // table-cell is not in this list, so padding is reported to apply to cells, while row,
            // row-group, column and column-group displays are excluded.
            if (c == "table-row-group" ||
                c == "table-header-group" ||
                c == "table-footer-group" ||
                c == "table-row" ||
                c == "table-column-group" ||
                c == "table-column")
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// https://drafts.csswg.org/css2/#propdef-padding-bottom
        /// </summary>
        /// <param name="style"></param>
        /// <returns></returns>
        public static IEnumerable<KeyValuePair<CssProperty, string>> Minify(CssStyle style)
        {
            // Sides are lowercased so values that differ only in case still compress; as an
            // iterator, this method reads the style when the result is enumerated, not when Minify
            // is called.
            var r = style[CssProperty.PaddingRight]?.ToLowerInvariant();
            var t = style[CssProperty.PaddingTop]?.ToLowerInvariant();
            var b = style[CssProperty.PaddingBottom]?.ToLowerInvariant();
            var l = style[CssProperty.PaddingLeft]?.ToLowerInvariant();

            // can compress all four sides?
            if (!string.IsNullOrWhiteSpace(t) &&
                t == r &&
                t == b &&
                t == l)
            {
                // Example: all four sides at 4px yield padding: 4px.
                yield return new KeyValuePair<CssProperty, string>(CssProperty.Padding, t);
                yield break;
            }

            // can compress two sides?
            if (!string.IsNullOrWhiteSpace(t) &&
                !string.IsNullOrWhiteSpace(r) &&
                r == l &&
                t == b)
            {
                // Example: top and bottom at 1px with left and right at 2px yield padding: 1px
                // 2px.
                yield return new KeyValuePair<CssProperty, string>(CssProperty.Padding, t + " " + r);
                yield break;
            }

            // can compress three sides?
            if (!string.IsNullOrWhiteSpace(t) &&
                !string.IsNullOrWhiteSpace(r) &&
                !string.IsNullOrWhiteSpace(b) &&
                r == l)
            {
                // Example: 1px 2px 3px 2px yields 1px 2px 3px. Each shorthand form is reached only
                // when all four sides are set, because every test requires the sides it leaves out
                // to equal sides it checks as non-blank.
                yield return new KeyValuePair<CssProperty, string>(CssProperty.Padding, t + " " + r + " " + b);
                yield break;
            }

            // can't compress?
            if (!string.IsNullOrWhiteSpace(t) &&
                !string.IsNullOrWhiteSpace(r) &&
                !string.IsNullOrWhiteSpace(b) &&
                !string.IsNullOrWhiteSpace(l))
            {
                // Sides are written top, right, bottom, left, the order ParsePaddingShorthand
                // reads back.
                yield return new KeyValuePair<CssProperty, string>(CssProperty.Padding, $"{t} {r} {b} {l}");
                yield break;
            }

            // With at least one side missing, each present side is emitted as its own longhand, so
            // no shorthand sets the absent side.
            if (!string.IsNullOrWhiteSpace(t))
            {
                yield return new KeyValuePair<CssProperty, string>(CssProperty.PaddingTop, t);
            }

            if (!string.IsNullOrWhiteSpace(r))
            {
                yield return new KeyValuePair<CssProperty, string>(CssProperty.PaddingRight, r);
            }

            if (!string.IsNullOrWhiteSpace(b))
            {
                yield return new KeyValuePair<CssProperty, string>(CssProperty.PaddingBottom, b);
            }

            if (!string.IsNullOrWhiteSpace(l))
            {
                yield return new KeyValuePair<CssProperty, string>(CssProperty.PaddingLeft, l);
            }
        }
    }
}
