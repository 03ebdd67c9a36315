/*
 * Defines the fixed set of CSS properties the HTML format provider models, each with its name,
 * initial value, default inheritance and the delegates that parse or compute its values. A static
 * constructor creates every property once and indexes them by name, and callers reach them through
 * GetCssProperty or GetCssProperties. GetComputedValue turns a specified value into computed
 * name/value pairs. Shorthands are split by their parser and each part is computed again on its
 * own property. Longhands handle the inherit, initial and unset keywords, otherwise call their own
 * computation, and fall back to the parent's value or the initial value when that fails. CssStyle
 * drives this when it builds a computed style and when it minifies one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// All constructors are private, so the static properties below are the only instances, and
    /// code can compare properties by reference.
    /// </summary>
    public class CssProperty
    {
        /// <summary>
        /// Computes a longhand's value and returns false when the specified value can't be
        /// computed, which sends GetComputedValue to its inheritance or initial-value fallback. It
        /// receives both the element's own style and the parent's computed style, so
        /// implementations can read either.
        /// </summary>
        private delegate bool TryGetComputedValueDelegate(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue);
        /// <summary>
        /// Splits a shorthand value into pairs of properties and their specified values. The
        /// property itself is passed in so that one parser can serve several shorthands.
        /// </summary>
        private delegate IEnumerable<KeyValuePair<CssProperty, string>> ParseShorthandDelegate(CssProperty property, string specifiedValue);
        /// <summary>
        /// Decides from an element's computed style whether the property has any effect on it;
        /// CssStyle.Minify drops declarations for which this returns false.
        /// </summary>
        private delegate bool AppliesToDelegate(CssStyle computedStyle);


        public static CssProperty BackgroundColor { get; private set; }

        public static CssProperty Border { get; private set; }
        public static CssProperty BorderLeft { get; private set; }
        public static CssProperty BorderLeftWidth { get; private set; }
        public static CssProperty BorderLeftStyle { get; private set; }
        public static CssProperty BorderLeftColor { get; private set; }
        public static CssProperty BorderRight { get; private set; }
        public static CssProperty BorderRightWidth { get; private set; }
        public static CssProperty BorderRightStyle { get; private set; }
        public static CssProperty BorderRightColor { get; private set; }
        public static CssProperty BorderTop { get; private set; }
        public static CssProperty BorderTopWidth { get; private set; }
        public static CssProperty BorderTopStyle { get; private set; }
        public static CssProperty BorderTopColor { get; private set; }
        public static CssProperty BorderBottom { get; private set; }
        public static CssProperty BorderBottomWidth { get; private set; }
        public static CssProperty BorderBottomStyle { get; private set; }
        public static CssProperty BorderBottomColor { get; private set; }

        public static CssProperty BorderSpacing { get; private set; }
        public static CssProperty BorderCollapse { get; private set; }

        public static CssProperty Color { get; private set; }

        public static CssProperty Display { get; private set; }

        public static CssProperty Font { get; private set; }
        public static CssProperty FontWeight { get; private set; }
        public static CssProperty FontStyle { get; private set; }
        public static CssProperty FontFamily { get; private set; }
        public static CssProperty FontSize { get; private set; }
        public static CssProperty FontStretch { get; private set; }
        public static CssProperty FontVariant { get; private set; }
        public static CssProperty LineHeight { get; private set; }

        public static CssProperty Margin { get; private set; }
        public static CssProperty MarginLeft { get; private set; }
        public static CssProperty MarginRight { get; private set; }
        public static CssProperty MarginTop { get; private set; }
        public static CssProperty MarginBottom { get; private set; }

        public static CssProperty Padding { get; private set; }
        public static CssProperty PaddingLeft { get; private set; }
        public static CssProperty PaddingRight { get; private set; }
        public static CssProperty PaddingTop { get; private set; }
        public static CssProperty PaddingBottom { get; private set; }

        public static CssProperty Position { get; private set; }

        public static CssProperty TextAlign { get; private set; }

        public static CssProperty TextDecorationLine { get; private set; }
        public static CssProperty TextDecorationStyle { get; private set; }
        public static CssProperty TextDecorationColor { get; private set; }

        public static CssProperty Width { get; private set; }
        public static CssProperty Height { get; private set; }

        public static CssProperty VerticalAlign { get; private set; }

        public static CssProperty ListStyleType { get; private set; }

        public static CssProperty BorderColor { get; private set; }

        /// <summary>
        /// Name-to-property index filled at the end of the static constructor. Keys are the
        /// lowercase CSS names, and lookups use the default case-sensitive string comparer.
        /// </summary>
        private static Dictionary<string, CssProperty> _cssProperties;

        /// <summary>
        /// Each property must exist before the dictionary initializer below reads its Name.
        /// Overload resolution picks the constructor from the signature of the method group passed:
        /// a parser creates a shorthand and a computation method creates a longhand.
        /// </summary>
        static CssProperty()
        {
            BackgroundColor = new CssProperty("background-color", "transparent", false, CssColor.TryGetComputedValue);

            // border and the four side shorthands share ParseBorderShorthand; the property
            // argument it receives tells the parser which one is being split.
            Border = new CssProperty("border", "none", false, CssBorder.ParseBorderShorthand);
            BorderLeft = new CssProperty("border-left", "none", false, CssBorder.ParseBorderShorthand);
            BorderLeftWidth = new CssProperty("border-left-width", "medium", false, CssBorder.TryGetComputedWidth);
            BorderLeftStyle = new CssProperty("border-left-style", "none", false, CssBorder.TryGetComputedStyle);
            BorderLeftColor = new CssProperty("border-left-color", "currentcolor", false, CssColor.TryGetComputedValue);
            BorderRight = new CssProperty("border-right", "none", false, CssBorder.ParseBorderShorthand);
            BorderRightWidth = new CssProperty("border-right-width", "medium", false, CssBorder.TryGetComputedWidth);
            BorderRightStyle = new CssProperty("border-right-style", "none", false, CssBorder.TryGetComputedStyle);
            BorderRightColor = new CssProperty("border-right-color", "currentcolor", false, CssColor.TryGetComputedValue);
            BorderTop = new CssProperty("border-top", "none", false, CssBorder.ParseBorderShorthand);
            BorderTopWidth = new CssProperty("border-top-width", "medium", false, CssBorder.TryGetComputedWidth);
            BorderTopStyle = new CssProperty("border-top-style", "none", false, CssBorder.TryGetComputedStyle);
            BorderTopColor = new CssProperty("border-top-color", "currentcolor", false, CssColor.TryGetComputedValue);
            BorderBottom = new CssProperty("border-bottom", "none", false, CssBorder.ParseBorderShorthand);
            BorderBottomWidth = new CssProperty("border-bottom-width", "medium", false, CssBorder.TryGetComputedWidth);
            BorderBottomStyle = new CssProperty("border-bottom-style", "none", false, CssBorder.TryGetComputedStyle);
            BorderBottomColor = new CssProperty("border-bottom-color", "currentcolor", false, CssColor.TryGetComputedValue);

            // The third argument sets IsInheritedByDefault, which decides the fallback in
            // GetComputedValue: true copies the parent's computed value, false recomputes the
            // initial value.
            BorderSpacing = new CssProperty("border-spacing", "0", true, CssTable.BorderSpacingAppliesTo, CssTable.TryGetComputedBorderSpacing);
            BorderCollapse = new CssProperty("border-collapse", "separate", true, CssTable.BorderCollapseAppliesTo, CssTable.TryGetComputedBorderCollapse);

            Color = new CssProperty("color", "#000000", true, CssColor.TryGetComputedValue);

            Display = new CssProperty("display", "inline", false, CssDisplay.TryGetComputedValue);

            Font = new CssProperty("font", "normal normal normal normal medium/normal Times New Roman", true, CssFont.ParseFontShorthand);
            FontWeight = new CssProperty("font-weight", "normal", true, CssFont.TryGetComputedWeight);
            FontStyle = new CssProperty("font-style", "normal", true, CssFont.TryGetComputedStyle);
            FontFamily = new CssProperty("font-family", "Times New Roman", true, CssFont.TryGetComputedFamily);
            FontSize = new CssProperty("font-size", "medium", true, CssFont.TryGetComputedSize);
            FontStretch = new CssProperty("font-stretch", "normal", true, CssFont.TryGetComputedStretch);
            FontVariant = new CssProperty("font-variant", "normal", true, CssFont.TryGetComputedVariant);
            LineHeight = new CssProperty("line-height", "normal", true, CssFont.TryGetComputedLineHeight);

            Margin = new CssProperty("margin", "0", false, CssMargin.AppliesTo, CssMargin.ParseMarginShorthand);
            // Longhands built with an AppliesTo method keep it, so AppliesTo can exclude them for
            // elements whose computed style rules them out.
            MarginLeft = new CssProperty("margin-left", "0", false, CssMargin.AppliesTo, CssMargin.TryGetComputedValue);
            MarginRight = new CssProperty("margin-right", "0", false, CssMargin.AppliesTo, CssMargin.TryGetComputedValue);
            MarginTop = new CssProperty("margin-top", "0", false, CssMargin.AppliesTo, CssMargin.TryGetComputedValue);
            MarginBottom = new CssProperty("margin-bottom", "0", false, CssMargin.AppliesTo, CssMargin.TryGetComputedValue);

            Padding = new CssProperty("padding", "0", false, CssPadding.AppliesTo, CssPadding.ParsePaddingShorthand);
            PaddingLeft = new CssProperty("padding-left", "0", false, CssPadding.AppliesTo, CssPadding.TryGetComputedValue);
            PaddingRight = new CssProperty("padding-right", "0", false, CssPadding.AppliesTo, CssPadding.TryGetComputedValue);
            PaddingTop = new CssProperty("padding-top", "0", false, CssPadding.AppliesTo, CssPadding.TryGetComputedValue);
            PaddingBottom = new CssProperty("padding-bottom", "0", false, CssPadding.AppliesTo, CssPadding.TryGetComputedValue);

            Position = new CssProperty("position", "static", false, CssPosition.TryGetComputedValue);

            TextAlign = new CssProperty("text-align", "left", true, CssTextAlign.AppliesTo, CssTextAlign.TryGetComputedValue);

            TextDecorationLine = new CssProperty("text-decoration-line", "none", false, CssTextDecoration.TryGetComputedLine);
            TextDecorationStyle = new CssProperty("text-decoration-style", "solid", false, CssTextDecoration.TryGetComputedStyle);
            TextDecorationColor = new CssProperty("text-decoration-color", "currentcolor", false, CssTextDecoration.TryGetComputedColor);

            Width = new CssProperty("width", "auto", false, CssWidthOrHeight.TryGetComputedValue);
            Height = new CssProperty("height", "auto", false, CssWidthOrHeight.TryGetComputedValue);

            VerticalAlign = new CssProperty("vertical-align", "baseline", false, CssVerticalAlign.AppliesTo, CssVerticalAlign.TryGetComputedValue);

            ListStyleType = new CssProperty("list-style-type", "disc", true, CssListStyleType.AppliesTo, CssListStyleType.TryGetComputedValue);

            // border-color is a shorthand, so IsShorthand is true for it and
            // CssStyle.GetInitialCssStyle leaves it out of the initial style.
            BorderColor = new CssProperty("border-color", "currentcolor", false, CssBorder.ParseBorderColorShorthand);

            // Keys come from each property's Name. A duplicate name would make the collection
            // initializer throw inside the static constructor, which leaves the whole type
            // unusable.
            _cssProperties = new Dictionary<string, CssProperty>
            {
                { BackgroundColor.Name, BackgroundColor },
                { Border.Name, Border },
                { BorderLeft.Name, BorderLeft },
                { BorderLeftWidth.Name, BorderLeftWidth },
                { BorderLeftStyle.Name, BorderLeftStyle },
                { BorderLeftColor.Name, BorderLeftColor },
                { BorderRight.Name, BorderRight },
                { BorderRightWidth.Name, BorderRightWidth },
                { BorderRightStyle.Name, BorderRightStyle },
                { BorderRightColor.Name, BorderRightColor },
                { BorderTop.Name, BorderTop },
                { BorderTopWidth.Name, BorderTopWidth },
                { BorderTopStyle.Name, BorderTopStyle },
                { BorderTopColor.Name, BorderTopColor },
                { BorderBottom.Name, BorderBottom },
                { BorderBottomWidth.Name, BorderBottomWidth },
                { BorderBottomStyle.Name, BorderBottomStyle },
                { BorderBottomColor.Name, BorderBottomColor },

                { BorderSpacing.Name, BorderSpacing },
                { BorderCollapse.Name, BorderCollapse },

                { Color.Name, Color },

                { Display.Name, Display },

                { Font.Name, Font },
                { FontWeight.Name, FontWeight },
                { FontStyle.Name, FontStyle },
                { FontFamily.Name, FontFamily },
                { FontSize.Name, FontSize },
                { FontStretch.Name, FontStretch },
                { FontVariant.Name, FontVariant },
                { LineHeight.Name, LineHeight },

                { Margin.Name, Margin },
                { MarginLeft.Name, MarginLeft },
                { MarginRight.Name, MarginRight },
                { MarginTop.Name, MarginTop },
                { MarginBottom.Name, MarginBottom },

                { Padding.Name, Padding },
                { PaddingLeft.Name, PaddingLeft },
                { PaddingRight.Name, PaddingRight },
                { PaddingTop.Name, PaddingTop },
                { PaddingBottom.Name, PaddingBottom },

                { Position.Name, Position },

                { TextAlign.Name, TextAlign },

                { TextDecorationLine.Name, TextDecorationLine },
                { TextDecorationStyle.Name, TextDecorationStyle },
                { TextDecorationColor.Name, TextDecorationColor },

                { Width.Name, Width },
                { Height.Name, Height },

                { VerticalAlign.Name, VerticalAlign },

                { ListStyleType.Name, ListStyleType },

                { BorderColor.Name, BorderColor }
            };
        }

        /// <summary>
        /// Projects the index onto its values lazily. Both shorthands and longhands appear;
        /// CssStyle filters on IsShorthand where it needs only longhands.
        /// </summary>
        public static IEnumerable<CssProperty> GetCssProperties()
        {
            return _cssProperties.Select(kv => kv.Value);
        }

        /// <summary>
        /// Returns null for unknown names instead of throwing, and CssStyle relies on this to skip
        /// declarations it does not model. The match is case-sensitive, and a null name throws
        /// because Dictionary rejects null keys.
        /// </summary>
        public static CssProperty GetCssProperty(string name)
        {
            return _cssProperties.ContainsKey(name) ? _cssProperties[name] : null;
        }


        /// <summary>
        /// Each constructor sets one of the two value delegates: shorthands get _parseShorthand and
        /// longhands get _tryGetComputedValue.
        /// </summary>
        private TryGetComputedValueDelegate _tryGetComputedValue;
        private ParseShorthandDelegate _parseShorthand;
        /// <summary>
        /// Null means the property applies to every element.
        /// </summary>
        private AppliesToDelegate _appliesTo;

        /// <summary>
        /// Longhand constructor that stores the computation and an optional applicability test.
        /// </summary>
        private CssProperty(string name, string initialValue, bool isInheritedByDefault, AppliesToDelegate appliesTo, TryGetComputedValueDelegate tryGetComputedValue)
        {
            Name = name;
            InitialValue = initialValue;
            IsInheritedByDefault = isInheritedByDefault;
            _tryGetComputedValue = tryGetComputedValue;
            _appliesTo = appliesTo;
        }

        /// <summary>
        /// Longhand with no applicability test. The type of the last argument selects the
        /// constructor above.
        /// </summary>
        private CssProperty(string name, string initialValue, bool isInheritedByDefault, TryGetComputedValueDelegate tryGetComputedValue)
            : this(name, initialValue, isInheritedByDefault, null, tryGetComputedValue)
        {
        }

        /// <summary>
        /// Shorthand constructor. It sets _parseShorthand, which IsShorthand and GetComputedValue
        /// branch on, and leaves _tryGetComputedValue null.
        /// </summary>
        private CssProperty(string name, string initialValue, bool isInheritedByDefault, AppliesToDelegate appliesTo, ParseShorthandDelegate parseShorthand)
        {
            Name = name;
            InitialValue = initialValue;
            IsInheritedByDefault = isInheritedByDefault;
            _parseShorthand = parseShorthand;
        }

        private CssProperty(string name, string initialValue, bool isInheritedByDefault, ParseShorthandDelegate parseShorthand)
            : this(name, initialValue, isInheritedByDefault, null, parseShorthand)
        {
        }

        /// <summary>
        /// CssStyle uses this to keep shorthands out of the initial style, since their parts are
        /// listed separately.
        /// </summary>
        public bool IsShorthand { get { return _parseShorthand != null; } }

        public string InitialValue { get; private set; }

        /// <summary>
        /// When true, unset and uncomputable values take the parent's computed value; when false,
        /// they fall back to InitialValue.
        /// </summary>
        public bool IsInheritedByDefault { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// With no test supplied the property counts as applying everywhere. A supplied test reads
        /// the computed style, so callers must pass an already computed style.
        /// </summary>
        public bool AppliesTo(CssStyle computedStyle)
        {
            if (_appliesTo == null)
            {
                return true;
            }

            return _appliesTo(computedStyle);
        }

        /// <summary>
        /// Lazy iterator: nothing is parsed or computed until the caller enumerates, and each
        /// enumeration repeats the work. A longhand yields exactly one pair for itself. A shorthand
        /// yields what its parts yield, in parser order, and CssStyle writes them into a
        /// dictionary, so a later pair for the same name overwrites an earlier one.
        /// </summary>
        public IEnumerable<KeyValuePair<CssProperty, string>> GetComputedValue(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle)
        {
            // Shorthands skip the keyword handling below, so a value such as inherit on a
            // shorthand reaches its parser as plain text.
            if (_parseShorthand != null)
            {
                foreach (KeyValuePair<CssProperty, string> kv in _parseShorthand(this, specifiedValue))
                {
                    // Each part goes back through GetComputedValue on its own property. Keywords,
                    // inheritance and fallbacks therefore apply per part, and a part that is
                    // itself a shorthand is split again.
                    foreach (KeyValuePair<CssProperty, string> kv2 in kv.Key.GetComputedValue(kv.Value, currentStyle, computedParentStyle))
                    {
                        yield return kv2;
                    }
                }
            }
            else
            {
                // Lowercased only for matching keywords and for the initial-value comparisons; a
                // null value becomes empty and lands in the default branch. The per-property
                // computation still receives the original specifiedValue.
                string value = (specifiedValue ?? "").ToLowerInvariant();
                // Null when there is no parent style. Otherwise CssStyle's indexer returns an
                // empty string for a property the parent lacks, and inherit and unset pass that
                // along unchanged.
                string parentStyleValue = computedParentStyle?[this.Name];

                switch (value)
                {
                    case "inherit":
                        // inherit copies the parent's computed value as is, without recomputing
                        // it.
                        yield return new KeyValuePair<CssProperty, string>(this, parentStyleValue);
                        break;
                    case "initial":
                        // Recomputes the initial value as if it had been specified, so it is
                        // normalized like any other value. The equality check stops the recursion
                        // in the case where an initial value is the keyword itself.
                        if (!string.Equals(this.InitialValue, value, StringComparison.OrdinalIgnoreCase))
                        {
                            foreach (KeyValuePair<CssProperty, string> kv in GetComputedValue(this.InitialValue, currentStyle, computedParentStyle))
                            {
                                yield return kv;
                            }
                        }
                        else
                        {
                            yield return new KeyValuePair<CssProperty, string>(this, this.InitialValue);
                        }
                        break;
                    case "unset":
                        // unset acts like inherit for inherited properties and like initial for
                        // the rest.
                        if (this.IsInheritedByDefault)
                        {
                            yield return new KeyValuePair<CssProperty, string>(this, parentStyleValue);
                        }
                        else
                        {
                            if (!string.Equals(this.InitialValue, value, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (KeyValuePair<CssProperty, string> kv in GetComputedValue(this.InitialValue, currentStyle, computedParentStyle))
                                {
                                    yield return kv;
                                }
                            }
                            else
                            {
                                yield return new KeyValuePair<CssProperty, string>(this, this.InitialValue);
                            }
                        }
                        break;
                    default:
                        string computedValue;
                        // Example: width specified as 'abc'. If the computation rejects it, width
                        // is not inherited and 'abc' differs from 'auto', so the method recurses
                        // with 'auto'. If 'auto' is rejected too, it equals the initial value and
                        // is yielded unchanged.
                        if (_tryGetComputedValue != null && _tryGetComputedValue(specifiedValue, currentStyle, computedParentStyle, out computedValue))
                        {
                            yield return new KeyValuePair<CssProperty, string>(this, computedValue);
                        }
                        else
                        {
                            // An inherited property with an unusable value takes the parent's
                            // value rather than its initial value; for example, a bad color falls
                            // back to the parent's color instead of #000000.
                            if (this.IsInheritedByDefault)
                            {
                                yield return new KeyValuePair<CssProperty, string>(this, parentStyleValue);
                            }
                            else
                            {
                                // This comparison ends the recursion: once the value being tried
                                // is the initial value itself, it is yielded even though the
                                // computation rejected it.
                                if (!string.Equals(this.InitialValue, value, StringComparison.OrdinalIgnoreCase))
                                {
                                    foreach (KeyValuePair<CssProperty, string> kv in GetComputedValue(this.InitialValue, currentStyle, computedParentStyle))
                                    {
                                        yield return kv;
                                    }
                                }
                                else
                                {
                                    yield return new KeyValuePair<CssProperty, string>(this, this.InitialValue);
                                }
                            }
                        }
                        break;
                }
            }
        }
    }
}
