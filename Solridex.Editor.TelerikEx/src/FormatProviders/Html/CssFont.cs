/*
 * Parses the CSS font shorthand into its seven longhand properties, and validates or computes each
 * font longhand value. ParseFontShorthand splits the value on whitespace and classifies each token
 * with the IsValid* checks. Everything after the size token is treated as the family list, and any
 * token it cannot place makes it return an empty sequence. Each IsValid* method calls the matching
 * TryGetComputed* method with no styles, so only the keyword or length check runs.
 * TryGetComputedSize is the only one that uses a parent style: it resolves em and % against the
 * parent's font size and converts every accepted size to points.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public static class CssFont
    {
        /// <summary>
        /// Returns either an empty sequence, meaning the value was rejected, or a dictionary
        /// holding all seven font longhands.
        /// </summary>
        public static IEnumerable<KeyValuePair<CssProperty, string?>> ParseFontShorthand(CssProperty shorthandProperty, string? specifiedValue)
        {
            // handle font shorthands (caption, icon, or regular). font-size, line-height and font-family are required
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                return Enumerable.Empty<KeyValuePair<CssProperty, string?>>();
            }

            // Lowercased and trimmed only for the system-font keyword test; the token loop below
            // reads the original specifiedValue, so stored tokens keep their written case.
            var v = specifiedValue.ToLowerInvariant().Trim();

            if (v == "caption" || v == "icon" || v == "menu" || v == "message-box" || v == "small-caption" || v == "status-bar")
            {
                // System font keywords are recognized but not expanded, so the caller gets no
                // longhands for them.
                return Enumerable.Empty<KeyValuePair<CssProperty, string?>>();
            }

            string? fontStyle = null;
            string? fontVariant = null;
            string? fontWeight = null;
            string? fontStretch = null;
            string? fontSize = null;
            string? lineHeight = null;
            string? fontFamily = null;

            var sb = new StringBuilder();

            // Characters build up in sb and are classified only when whitespace ends a token; the
            // text after the last whitespace is never classified here and becomes the family.
            foreach (var c in specifiedValue)
            {
                if (!char.IsWhiteSpace(c))
                {
                    sb.Append(c);
                    continue;
                }

                // once we've found the size, just append the rest of the string
                if (fontSize != null)
                {
                    // Keeping the whitespace once the size is known lets a multi-word family list
                    // such as Times New Roman, serif stay in one piece.
                    sb.Append(c);
                    continue;
                }

                // Example: for bold 12px Arial, sans-serif the tokens bold and 12px are classified
                // here, and sb then collects Arial, sans-serif with its inner space.
                var s = sb.ToString();
                sb.Clear();

                // https://drafts.csswg.org/css-fonts-4/#font-prop
                // The syntax of this property is as follows:
                // font shorthand:
                // [ [ <‘font-style’> || <font-variant-css21> ||<‘font-weight’> || <‘font-stretch’> ]? <‘font-size’>
                //   [ / <‘line-height’> ]? <‘font-family’> ]
                //   | caption | icon | menu | message-box |
                //   small-caption | status-bar
                if (IsValidStyle(s))
                {
                    // The checks run in this order, so normal always lands in fontStyle; a later
                    // token of the same kind overwrites an earlier one, so italic oblique keeps
                    // oblique.
                    fontStyle = s;
                    continue;
                }

                if (IsValidVariant(s))
                {
                    fontVariant = s;
                    continue;
                }

                if (IsValidWeight(s))
                {
                    fontWeight = s;
                    continue;
                }

                if (IsValidStretch(s))
                {
                    fontStretch = s;
                    continue;
                }

                if (s.Contains("/"))
                {
                    // Example: 12px/1.5 gives size 12px and line-height 1.5, while 12px/ leaves
                    // one part after empties are removed and is rejected.
                    var parts = s.Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);

                    if (parts.Length != 2)
                    {
                        return Enumerable.Empty<KeyValuePair<CssProperty, string?>>();
                    }

                    // IsValidSize gets no parent style, so em and % sizes fail it; the
                    // CssLength.TryParse fallback still accepts them and stores the size as
                    // written.
                    if (!IsValidSize(parts[0]) && !CssLength.TryParse(parts[0], out _))
                    {
                        return Enumerable.Empty<KeyValuePair<CssProperty, string?>>();
                    }

                    if (!IsValidLineHeight(parts[1]))
                    {
                        return Enumerable.Empty<KeyValuePair<CssProperty, string?>>();
                    }

                    fontSize = parts[0];
                    lineHeight = parts[1];

                    continue;
                }

                // The same two-way size check as in the slash case, for a size with no
                // line-height.
                if (IsValidSize(s) || CssLength.TryParse(s, out _))
                {
                    fontSize = s;
                    continue;
                }

                // Any token that is neither a pre-size keyword nor a size rejects the whole
                // shorthand, for example Arial in Arial 12px, because it comes before the size.
                return Enumerable.Empty<KeyValuePair<CssProperty, string?>>();
            }

            // sb now holds everything after the size token, or the last token if no whitespace
            // followed it.
            var finalPart = sb.ToString();

            // generic font family required
            if (!IsValidFamily(finalPart))
            {
                // IsValidFamily accepts any non-blank text, so this rejects only a blank family
                // part, for example bold 12px followed by a trailing space.
                return Enumerable.Empty<KeyValuePair<CssProperty, string?>>();
            }

            fontFamily = finalPart;

            // Starting from each property's initial value means longhands not named in the
            // shorthand are reset rather than left out.
            var dict = new Dictionary<CssProperty, string?>
            {
                { CssProperty.FontStyle, CssProperty.FontStyle.InitialValue },
                { CssProperty.FontVariant, CssProperty.FontVariant.InitialValue },
                { CssProperty.FontStretch, CssProperty.FontStretch.InitialValue },
                { CssProperty.FontWeight, CssProperty.FontWeight.InitialValue },
                { CssProperty.FontSize, CssProperty.FontSize.InitialValue },
                { CssProperty.LineHeight, CssProperty.LineHeight.InitialValue },
                { CssProperty.FontFamily, CssProperty.FontFamily.InitialValue },
            };

            if (fontStyle != null)
            {
                dict[CssProperty.FontStyle] = fontStyle;
            }

            if (fontVariant != null)
            {
                dict[CssProperty.FontVariant] = fontVariant;
            }

            if (fontWeight != null)
            {
                dict[CssProperty.FontWeight] = fontWeight;
            }

            if (fontStretch != null)
            {
                dict[CssProperty.FontStretch] = fontStretch;
            }

            if (fontSize != null)
            {
                dict[CssProperty.FontSize] = fontSize;
            }

            if (lineHeight != null)
            {
                dict[CssProperty.LineHeight] = lineHeight;
            }

            if (fontFamily != null)
            {
                dict[CssProperty.FontFamily] = fontFamily;
            }

            return dict;
        }
        /// <summary>
        /// Any non-blank text counts as a family; names and quoting are not checked.
        /// </summary>
        public static bool IsValidFamily(string s)
        {
            return TryGetComputedFamily(s, null!, null, out _);
        }
        public static bool IsValidLineHeight(string s)
        {
            return TryGetComputedLineHeight(s, null!, null, out _);
        }
        public static bool IsValidSize(string s)
        {
            return TryGetComputedSize(s, null!, null, out _);
        }
        public static bool IsValidStretch(string s)
        {
            return TryGetComputedStretch(s, null!, null, out _);
        }
        public static bool IsValidWeight(string s)
        {
            return TryGetComputedWeight(s, null!, null, out _);
        }
        public static bool IsValidVariant(string s)
        {
            return TryGetComputedVariant(s, null!, null, out _);
        }
        public static bool IsValidStyle(string s)
        {
            return TryGetComputedStyle(s, null!, null, out _);
        }
        /// <summary>
        /// https://drafts.csswg.org/css-fonts-4/#propdef-font-variant-css21
        /// </summary>
        /// <param name="specifiedValue"></param>
        /// <param name="currentStyle"></param>
        /// <param name="computedParentStyle"></param>
        /// <param name="computedValue"></param>
        /// <returns></returns>
        public static bool TryGetComputedVariant(string specifiedValue, CssStyle? currentStyle, CssStyle? computedParentStyle, out string computedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            // Only the two CSS 2.1 variant keywords are accepted, matched case-insensitively and
            // returned lowercased.
            switch (specifiedValue.ToLowerInvariant().Trim())
            {
                case "normal":
                    computedValue = "normal";
                    return true;
                case "small-caps":
                    computedValue = "small-caps";
                    return true;
                default:
                    computedValue = string.Empty;
                    return false;
            }
        }
        /// <summary>
        /// https://drafts.csswg.org/css-fonts-4/#propdef-font-family
        /// </summary>
        /// <param name="specifiedValue"></param>
        /// <param name="currentStyle"></param>
        /// <param name="computedParentStyle"></param>
        /// <param name="computedValue"></param>
        /// <returns></returns>
        public static bool TryGetComputedFamily(string specifiedValue, CssStyle? currentStyle, CssStyle? computedParentStyle, out string computedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            // Returned trimmed with its case kept, unlike the keyword properties, which are
            // lowercased.
            computedValue = specifiedValue.Trim();

            return true;
        }
        /// <summary>
        /// https://drafts.csswg.org/css-fonts-4/#propdef-font-size
        /// </summary>
        /// <param name="specifiedValue"></param>
        /// <param name="currentStyle"></param>
        /// <param name="computedParentStyle"></param>
        /// <param name="computedValue"></param>
        /// <returns></returns>
        public static bool TryGetComputedSize(string specifiedValue, CssStyle? currentStyle, CssStyle? computedParentStyle, out string computedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            var v = specifiedValue.ToLowerInvariant().Trim();

            // The parent's size is computed first by a nested call with no parent, so an em or %
            // parent size cannot resolve there; when that call fails, the parent's raw value is
            // used as the reference.
            if (!TryGetComputedSize(computedParentStyle?[CssProperty.FontSize], null, null, out var parentFontSize))
            {
                parentFontSize = computedParentStyle?[CssProperty.FontSize];
            }

            switch (v)
            {
                case "xx-small":
                    // Absolute-size keywords map to fixed point sizes and ignore the parent.
                    computedValue = $"6pt";
                    return true;
                case "x-small":
                    computedValue = $"8pt";
                    return true;
                case "small":
                    computedValue = $"10pt";
                    return true;
                case "medium":
                    computedValue = $"12pt";
                    return true;
                case "large":
                    computedValue = $"14pt";
                    return true;
                case "x-large":
                    computedValue = $"18pt";
                    return true;
                case "xx-large":
                    computedValue = $"24pt";
                    return true;
                case "smaller":
                case "larger":
                    // smaller and larger are rejected rather than resolved against the parent
                    // size.
                    computedValue = string.Empty;
                    return false;
                default:
                    if (!CssLength.TryParse(v, out var length))
                    {
                        computedValue = string.Empty;
                        return false;
                    }

                    // A null reference still lets absolute units convert, while em and % then fail
                    // in ToPoints.
                    if (!CssLength.TryParse(parentFontSize, out var eLength))
                    {
                        eLength = null;
                    }

                    // Worked: 1.5em with a parent of 12pt gives 1.5 × 12 = 18pt, 150% with the
                    // same parent also gives 18pt, and 16px gives 16 × 0.75 = 12pt.
                    var points = length.ToPoints(eLength);

                    if (!points.HasValue)
                    {
                        computedValue = string.Empty;
                        return false;
                    }

                    // Every accepted length comes out in points with invariant formatting, so the
                    // decimal separator is a period.
                    computedValue = System.FormattableString.Invariant($"{points}pt");
                    return true;
            }
        }
        /// <summary>
        /// https://drafts.csswg.org/css-fonts-4/#propdef-font-stretch
        /// </summary>
        /// <param name="specifiedValue"></param>
        /// <param name="currentStyle"></param>
        /// <param name="computedParentStyle"></param>
        /// <param name="computedValue"></param>
        /// <returns></returns>
        public static bool TryGetComputedStretch(string specifiedValue, CssStyle? currentStyle, CssStyle? computedParentStyle, out string computedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            switch (specifiedValue.ToLowerInvariant().Trim())
            {
                case "normal":
                case "ultra-condensed":
                case "extra-condensed":
                case "condensed":
                case "semi-condensed":
                case "extra-expanded":
                case "ultra-expanded":
                case "semi-expanded":
                case "expanded":
                    // Returns the trimmed, lowercased keyword; percentages fall to default and are
                    // rejected.
                    computedValue = specifiedValue.ToLowerInvariant().Trim();
                    return true;
                default:
                    computedValue = string.Empty;
                    return false;
            }
        }
        /// <summary>
        /// https://drafts.csswg.org/css-fonts-4/#propdef-font-style
        /// </summary>
        /// <param name="specifiedValue"></param>
        /// <param name="currentStyle"></param>
        /// <param name="computedParentStyle"></param>
        /// <param name="computedValue"></param>
        /// <returns></returns>
        public static bool TryGetComputedStyle(string specifiedValue, CssStyle? currentStyle, CssStyle? computedParentStyle, out string computedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            switch (specifiedValue.ToLowerInvariant().Trim())
            {
                case "normal":
                case "italic":
                case "oblique":
                    computedValue = specifiedValue.ToLowerInvariant().Trim();
                    return true;
                default:
                    computedValue = string.Empty;
                    return false;
            }
        }
        /// <summary>
        /// https://drafts.csswg.org/css-fonts-4/#propdef-font-weight
        /// </summary>
        /// <param name="specifiedValue"></param>
        /// <param name="currentStyle"></param>
        /// <param name="computedParentStyle"></param>
        /// <param name="computedValue"></param>
        /// <returns></returns>
        public static bool TryGetComputedWeight(string specifiedValue, CssStyle? currentStyle, CssStyle? computedParentStyle, out string computedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            switch (specifiedValue.ToLowerInvariant().Trim())
            {
                case "normal":
                case "bold":
                    computedValue = specifiedValue.ToLowerInvariant().Trim();
                    return true;
                case "100":
                case "200":
                case "300":
                case "400":
                case "500":
                case "600":
                case "700":
                case "800":
                case "900":
                    // Only the nine multiples of 100 are accepted as numbers, so a value such as
                    // 450 falls to default and is rejected.
                    computedValue = specifiedValue.ToLowerInvariant().Trim();
                    return true;
                case "bolder":
                case "lighter":
                    // bolder and lighter depend on the parent weight and are rejected rather than
                    // resolved.
                    computedValue = string.Empty;
                    return false;
                default:
                    computedValue = string.Empty;
                    return false;
            }
        }
        /// <summary>
        /// https://drafts.csswg.org/css-fonts-4/#propdef-line-height
        /// </summary>
        /// <param name="specifiedValue"></param>
        /// <param name="currentStyle"></param>
        /// <param name="computedParentStyle"></param>
        /// <param name="computedValue"></param>
        /// <returns></returns>
        public static bool TryGetComputedLineHeight(string specifiedValue, CssStyle? currentStyle, CssStyle? computedParentStyle,
            out string computedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            var v = specifiedValue.ToLowerInvariant().Trim();

            if (v == "normal")
            {
                computedValue = v;
                return true;
            }

            // Plain numbers are tried before lengths, so a unitless factor such as 1.5 is kept as
            // a number; the decimal keeps its written scale, so 1.50 stays 1.50.
            if (decimal.TryParse(v, NumberStyles.Number, CultureInfo.InvariantCulture, out var decimalValue))
            {
                computedValue = decimalValue.ToString(CultureInfo.InvariantCulture);
                return true;
            }

            if (CssLength.TryParse(v, out var length))
            {
                // Value and unit are rejoined with no space, and CssLength drops the unit of a
                // zero, so 0px becomes 0 while 150% stays 150%.
                computedValue = System.FormattableString.Invariant($"{length.Value}{length.Unit}");
                return true;
            }

            computedValue = string.Empty;
            return false;
        }
    }
}
