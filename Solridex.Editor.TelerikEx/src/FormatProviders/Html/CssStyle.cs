using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// Holds declarations as name-to-text pairs, either as specified on an element or as computed.
    /// Instances are mutable, and Merge and the indexer setter change them in place.
    /// </summary>
    public class CssStyle
    {
        private Dictionary<string, string> _cssDeclarations = new Dictionary<string, string>();

        /// <summary>
        /// Keys are lower-cased while values keep their case. A later duplicate replaces an earlier
        /// one, e.g. "color:red;color:blue" gives color = blue. Pieces without a colon are skipped,
        /// and only the text between the first and second colon is kept as the value.
        /// </summary>
        public static Dictionary<string, string> ParseCssDeclarations(string style)
        {
            var result = new Dictionary<string, string>();

            if (!string.IsNullOrWhiteSpace(style))
            {
                foreach (var declaration in style.Split(';'))
                {
                    var tokens = declaration.Split(':');

                    if (tokens.Length > 1)
                    {
                        var key = tokens[0].Trim().ToLowerInvariant();
                        var value = tokens[1].Trim();

                        result[key] = value;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Contains longhands only, each set to its initial text before computation.
        /// </summary>
        public static CssStyle GetInitialCssStyle()
        {
            return new CssStyle(CssProperty.GetCssProperties().Where(p => !p.IsShorthand).ToDictionary(p => p.Name, v => v.InitialValue));
        }

        public CssStyle()
        {
        }

        public CssStyle(Dictionary<string, string> cssDeclarations) : this()
        {
            SetProperties(cssDeclarations);
        }

        /// <summary>
        /// Copies the entries into a new dictionary, so later edits do not affect the source style.
        /// </summary>
        public CssStyle(CssStyle clone) : this(clone._cssDeclarations)
        {
        }

        public CssStyle(CssStyle clone, Dictionary<string, string> cssDeclarations) : this(clone)
        {
            SetProperties(cssDeclarations);
        }

        private void SetProperties(Dictionary<string, string> cssDeclarations)
        {
            if (cssDeclarations == null)
            {
                return;
            }

            foreach (var kv in cssDeclarations)
            {
                if (_cssDeclarations.ContainsKey(kv.Key))
                {
                    _cssDeclarations[kv.Key] = kv.Value;
                }
                else
                {
                    _cssDeclarations.Add(kv.Key, kv.Value);
                }
            }
        }

        /// <summary>
        /// Computes every registered longhand: explicit keywords are resolved, unset properties are
        /// inherited or reset, and shorthands are expanded.
        /// </summary>
        public CssStyle GetComputedStyle(CssStyle computedParentStyle)
        {
            if (computedParentStyle == null)
            {
                // This must be the <html> element, there is no parent, so its parent's style must be set to the initial style.
                return GetComputedStyle(CssStyle.GetInitialCssStyle());
            }

            var computedStyle = new Dictionary<string, string>();

            // The first pass covers every property, including unspecified ones, which read as ""
            // and so inherit or take their initial value.
            foreach (var cssProperty in CssProperty.GetCssProperties())
            {
                foreach (var kv in cssProperty.GetComputedValue(this[cssProperty.Name], this, computedParentStyle))
                {
                    computedStyle[kv.Key.Name] = kv.Value;
                }
            }

            // The second pass replays the element's own declarations in their stored order, so a
            // later declaration wins over an earlier one. For example, "border:1px solid;
            // border-left-width:2px" leaves the left width at 2px.
            foreach (var kv in _cssDeclarations)
            {
                var cssProperty = CssProperty.GetCssProperty(kv.Key);

                // Names that are not registered are left out of the computed style.
                if (cssProperty != null)
                {
                    foreach (var result in cssProperty.GetComputedValue(kv.Value, this, computedParentStyle))
                    {
                        computedStyle[result.Key.Name] = result.Value;
                    }
                }
            }

            return new CssStyle(computedStyle);
        }

        public string this[string propertyName]
        {
            // Missing entries read as "", never null. This is what lets GetComputedValue treat
            // them as unspecified.
            get { return _cssDeclarations.ContainsKey(propertyName) ? _cssDeclarations[propertyName] : string.Empty; }
            set { _cssDeclarations[propertyName] = value; }
        }

        public string this[CssProperty property]
        {
            // A null property looks up a null key. The ContainsKey call then throws instead of
            // returning "".
            get { return this[property?.Name]; }
            set { if (property != null) this[property.Name] = value; }
        }

        public override string ToString()
        {
            var builder = new StringBuilder();

            foreach (var kv in _cssDeclarations)
            {
                // Output form is "name:value;" with no spaces, e.g. "color:#123;".
                builder.Append($"{kv.Key.ToLowerInvariant()}:{kv.Value};");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Overwrites this style's entries with those of newStyle and returns this same instance,
        /// not a copy.
        /// </summary>
        public CssStyle Merge(CssStyle newStyle)
        {
            foreach (var kv in newStyle._cssDeclarations)
            {
                _cssDeclarations[kv.Key] = kv.Value;
            }

            return this;
        }

        /// <summary>
        /// Produces the smallest declaration set that computes to the same style under parentStyle.
        /// A null parent means the root element, whose values are compared against initial values.
        /// </summary>
        public CssStyle Minify(CssStyle parentStyle)
        {
            var minifiedStyle = new CssStyle();

            // First store the computed values
            var computedStyle = GetComputedStyle(parentStyle);

            foreach (var kv in computedStyle._cssDeclarations)
            {
                var display = computedStyle[CssProperty.Display];

                var cssProperty = CssProperty.GetCssProperty(kv.Key);

                // Applicability is judged on the computed style, so it can depend on display even
                // though display itself is never written out.
                if (cssProperty != null && cssProperty.AppliesTo(computedStyle))
                {
                    if (parentStyle == null || !cssProperty.IsInheritedByDefault)
                    {
                        // If this css property is not inherited by default, and the parentStyle is null, it means this is the root element, and we should always include the declaration.
                        // If this is an element after the root element, but the property is not inherited, we just need to check to see if the property's value is different from the initial value.
                        // If the specifiedValue == initialValue, there's no need to include the declaration.
                        // Force a GetComputedValue() with the NULL styles, and if we find there's no change from the root element (whose specified value === computed value) then we know we can remove the declaration.
                        // For example a <div style="color:#000;"/> there's no need to include the 'color' attribute because it's the exact same value as set on the root element.
                        // whereas <div style="color:#123;"/> must include the style="color" attribute because it is different from the initial color (#000)
                        var initialValue = cssProperty.GetComputedValue(cssProperty.InitialValue, null, null)
                            .Where(icv => string.Equals(icv.Key.Name, kv.Key, StringComparison.OrdinalIgnoreCase))
                            .Select(icv => icv.Value)
                            .FirstOrDefault();

                        if (!string.Equals(kv.Value, initialValue, StringComparison.OrdinalIgnoreCase))
                        {
                            minifiedStyle[kv.Key] = kv.Value;
                        }
                    }
                    else
                    {
                        // IF this is an inherited css property, check to see if the computed value is the same as the parent. If yes, don't include the declaration (as it would be inheritted anyway)
                        if (!string.Equals(kv.Value, parentStyle[cssProperty], StringComparison.OrdinalIgnoreCase))
                        {
                            minifiedStyle[kv.Key] = kv.Value;
                        }
                    }
                }
            }

            // Border needs to be minified using the specified values for width, style and color, so that we can shorthand it if they are all the same on all sides.
            var brders = CssBorder.Minify(minifiedStyle).ToList();
            minifiedStyle._cssDeclarations.Remove(CssProperty.Border.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderLeft.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderRight.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderTop.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderBottom.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderLeftWidth.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderLeftStyle.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderLeftColor.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderRightWidth.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderRightStyle.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderRightColor.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderTopWidth.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderTopStyle.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderTopColor.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderBottomWidth.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderBottomStyle.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.BorderBottomColor.Name);

            // Only the merged shorthand or per-side declarations returned by CssBorder.Minify
            // remain for borders.
            foreach (var kvb in brders)
            {
                minifiedStyle[kvb.Key] = kvb.Value;
            }

            // Padding also has to be minified in the same way.
            var paddings = CssPadding.Minify(minifiedStyle).ToList();
            minifiedStyle._cssDeclarations.Remove(CssProperty.Padding.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.PaddingTop.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.PaddingRight.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.PaddingBottom.Name);
            minifiedStyle._cssDeclarations.Remove(CssProperty.PaddingLeft.Name);

            foreach (var kvp in paddings)
            {
                minifiedStyle[kvp.Key] = kvp.Value;
            }

            // The display property must be removed so that it does not get saved.
            minifiedStyle._cssDeclarations.Remove(CssProperty.Display.Name);

            return minifiedStyle;
        }

        /// <summary>
        /// The output is relative to parentStyle, so the same style can print differently under
        /// different parents.
        /// </summary>
        public string ToString(CssStyle parentStyle)
        {
            return Minify(parentStyle).ToString();
        }
    }
}
