using System.Text;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// https://drafts.csswg.org/css2/#border-properties: the border shorthands, the border
    /// widths and styles, and the shortening of the per-side declarations for export.
    /// </summary>
    public static class CssBorder
    {
        private static readonly string[] CssWideKeywords = { "inherit", "initial", "unset" };

        /// <summary>Width, style and colour property of each side, in top, right, bottom, left order.</summary>
        private static (CssProperty Width, CssProperty Style, CssProperty Color)[] AllSides => new[]
        {
            (CssProperty.BorderTopWidth, CssProperty.BorderTopStyle, CssProperty.BorderTopColor),
            (CssProperty.BorderRightWidth, CssProperty.BorderRightStyle, CssProperty.BorderRightColor),
            (CssProperty.BorderBottomWidth, CssProperty.BorderBottomStyle, CssProperty.BorderBottomColor),
            (CssProperty.BorderLeftWidth, CssProperty.BorderLeftStyle, CssProperty.BorderLeftColor),
        };

        private static readonly CssProperty[] SideShorthands = { CssProperty.BorderTop, CssProperty.BorderRight, CssProperty.BorderBottom, CssProperty.BorderLeft };

        /// <summary>
        /// Expands border, border-top, border-right, border-bottom or border-left: a width, a style
        /// and a colour in any order, each at most once. The parts left out are reset to their
        /// initial values; an unknown or repeated part makes the whole value empty.
        /// </summary>
        public static IEnumerable<KeyValuePair<CssProperty, string>> ParseBorderShorthand(CssProperty shorthandProperty, string specifiedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                return Enumerable.Empty<KeyValuePair<CssProperty, string>>();
            }

            string width = null;
            string style = null;
            string color = null;
            var value = specifiedValue.Trim();

            if (CssWideKeywords.Contains(value.ToLowerInvariant()))
            {
                // Each longhand resolves the keyword on its own.
                width = style = color = value;
            }
            else
            {
                foreach (var token in Tokenize(value))
                {
                    if (style == null && TryGetComputedStyle(token, null, null, out _))
                    {
                        style = token;
                    }
                    else if (width == null && TryGetComputedWidth(token, null, null, out _))
                    {
                        width = token;
                    }
                    else if (color == null && CssColor.TryGetComputedValue(token, null, null, out _))
                    {
                        color = token;
                    }
                    else
                    {
                        return Enumerable.Empty<KeyValuePair<CssProperty, string>>();
                    }
                }
            }

            int side = Array.IndexOf(SideShorthands, shorthandProperty);
            var sides = side < 0 ? AllSides : new[] { AllSides[side] };

            var result = new List<KeyValuePair<CssProperty, string>>();
            foreach (var (widthProperty, styleProperty, colorProperty) in sides)
            {
                result.Add(new KeyValuePair<CssProperty, string>(widthProperty, width ?? widthProperty.InitialValue));
                result.Add(new KeyValuePair<CssProperty, string>(styleProperty, style ?? styleProperty.InitialValue));
                result.Add(new KeyValuePair<CssProperty, string>(colorProperty, color ?? colorProperty.InitialValue));
            }

            return result;
        }

        /// <summary>
        /// Expands border-color: one to four colours in the side order of the margin shorthand.
        /// </summary>
        public static IEnumerable<KeyValuePair<CssProperty, string>> ParseBorderColorShorthand(CssProperty shorthandProperty, string specifiedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                return Enumerable.Empty<KeyValuePair<CssProperty, string>>();
            }

            var values = Tokenize(specifiedValue.Trim()).ToArray();
            bool isKeyword = values.Length == 1 && CssWideKeywords.Contains(values[0].ToLowerInvariant());
            if (values.Length == 0 || values.Length > 4 || (!isKeyword && values.Any(v => !CssColor.TryGetComputedValue(v, null, null, out _))))
            {
                return Enumerable.Empty<KeyValuePair<CssProperty, string>>();
            }

            // Top, right, bottom, left: a missing right copies top, bottom copies top, left copies right.
            string top = values[0];
            string right = values.Length > 1 ? values[1] : top;
            string bottom = values.Length > 2 ? values[2] : top;
            string left = values.Length > 3 ? values[3] : right;

            return new Dictionary<CssProperty, string>
            {
                { CssProperty.BorderTopColor, top },
                { CssProperty.BorderRightColor, right },
                { CssProperty.BorderBottomColor, bottom },
                { CssProperty.BorderLeftColor, left },
            };
        }

        /// <summary>
        /// thin, medium and thick are 1px, 3px and 5px; a length must not be negative or a
        /// percentage and is rebuilt as value plus unit.
        /// </summary>
        public static bool TryGetComputedWidth(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            computedValue = string.Empty;
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                return false;
            }

            var v = specifiedValue.Trim().ToLowerInvariant();
            switch (v)
            {
                case "thin":
                    computedValue = "1px";
                    return true;
                case "medium":
                    computedValue = "3px";
                    return true;
                case "thick":
                    computedValue = "5px";
                    return true;
            }

            if (!CssLength.TryParse(v, out var length) || length.Value < decimal.Zero || length.Unit == "%")
            {
                return false;
            }

            computedValue = System.FormattableString.Invariant($"{length.Value}{length.Unit}");
            return true;
        }

        public static bool TryGetComputedStyle(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            var v = specifiedValue?.Trim().ToLowerInvariant();
            switch (v)
            {
                case "none":
                case "hidden":
                case "dotted":
                case "dashed":
                case "solid":
                case "double":
                case "groove":
                case "ridge":
                case "inset":
                case "outset":
                    computedValue = v;
                    return true;
                default:
                    computedValue = string.Empty;
                    return false;
            }
        }

        /// <summary>
        /// Shortens the per-side border declarations of a style: one border shorthand when all four
        /// sides have the same width, style and colour; else one side shorthand for each side that
        /// has all three; else the longhands that are set. A shorthand would reset the parts it
        /// leaves out, so it is only used when all its parts are set.
        /// </summary>
        public static IEnumerable<KeyValuePair<CssProperty, string>> Minify(CssStyle style)
        {
            var sides = AllSides.Select(p => (Properties: p, Width: style[p.Width], Style: style[p.Style], Color: style[p.Color])).ToList();

            static bool IsComplete(string width, string borderStyle, string color) =>
                !string.IsNullOrWhiteSpace(width) && !string.IsNullOrWhiteSpace(borderStyle) && !string.IsNullOrWhiteSpace(color);

            if (sides.All(s => IsComplete(s.Width, s.Style, s.Color))
                && sides.Select(s => $"{s.Width} {s.Style} {s.Color}").Distinct(StringComparer.OrdinalIgnoreCase).Count() == 1)
            {
                yield return new KeyValuePair<CssProperty, string>(CssProperty.Border, $"{sides[0].Width} {sides[0].Style} {sides[0].Color}");
                yield break;
            }

            for (int i = 0; i < sides.Count; i++)
            {
                var side = sides[i];
                if (IsComplete(side.Width, side.Style, side.Color))
                {
                    yield return new KeyValuePair<CssProperty, string>(SideShorthands[i], $"{side.Width} {side.Style} {side.Color}");
                    continue;
                }

                if (!string.IsNullOrWhiteSpace(side.Width))
                {
                    yield return new KeyValuePair<CssProperty, string>(side.Properties.Width, side.Width);
                }
                if (!string.IsNullOrWhiteSpace(side.Style))
                {
                    yield return new KeyValuePair<CssProperty, string>(side.Properties.Style, side.Style);
                }
                if (!string.IsNullOrWhiteSpace(side.Color))
                {
                    yield return new KeyValuePair<CssProperty, string>(side.Properties.Color, side.Color);
                }
            }
        }

        /// <summary>Splits on whitespace outside parentheses, so "rgb(1, 2, 3)" stays one token.</summary>
        private static IEnumerable<string> Tokenize(string value)
        {
            var sb = new StringBuilder();
            int depth = 0;
            foreach (var c in value)
            {
                if (char.IsWhiteSpace(c) && depth == 0)
                {
                    if (sb.Length > 0)
                    {
                        yield return sb.ToString();
                        sb.Clear();
                    }
                    continue;
                }

                if (c == '(') depth++;
                if (c == ')') depth--;
                sb.Append(c);
            }

            if (sb.Length > 0)
            {
                yield return sb.ToString();
            }
        }
    }
}
