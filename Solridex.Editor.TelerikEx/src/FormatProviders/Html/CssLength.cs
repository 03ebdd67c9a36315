using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Telerik.Windows.Documents.Media;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// https://developer.mozilla.org/en-US/docs/Web/CSS/length
    /// </summary>
    public class CssLength
    {
        public CssLength()
        {
        }

        /// <summary>
        /// The unit is stored as given; comparisons below are case-insensitive.
        /// </summary>
        public CssLength(decimal value, string unit)
        {
            Value = value;
            Unit = unit;
        }

        public string Unit { get; set; }
        public decimal Value { get; set; }

        /// <summary>
        /// includes both valid CSS units and unitless ('0')
        /// </summary>
        public bool IsAbsolute
        {
            get
            {
                // unitless?
                if (string.IsNullOrWhiteSpace(Unit))
                {
                    return true;
                }

                switch (Unit.ToUpperInvariant())
                {
                    case "PX":
                    case "PT":
                    case "MM":
                    case "CM":
                    case "IN":
                    case "PC":
                    case "":
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Only em and % can be resolved. Other relative units parse but convert to null.
        /// </summary>
        public bool IsRelative
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Unit))
                {
                    return false;
                }

                switch (Unit.ToUpperInvariant())
                {
                    case "EM":
                    case "%":
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Converts to pixels. Returns null if unsupported unit are specified.
        /// Telerik doesn't use actual pixels, they use DIPs which take windows resolution settings into account and throw off the conversions from cm, mm, etc. to pixels
        /// </summary>
        /// <returns></returns>
        public double? ToPixels()
        {
            return ToPixels((CssLength)null);
        }
        /// <summary>
        /// Converts to pixels. Returns null if unsupported unit are specified.
        /// Telerik doesn't use actual pixels, they use DIPs which take windows resolution settings into account and throw off the conversions from cm, mm, etc. to pixels
        /// </summary>
        /// <param name="relativeTo"></param>
        /// <returns></returns>
        public double? ToPixels(CssLength relativeTo)
        {
            var length = GetComputedLength(relativeTo);

            if (length == null)
            {
                return null;
            }

            switch (length.Unit.ToUpperInvariant())
            {
                case "PX":
                case "":
                    return decimal.ToDouble(length.Value);
                case "PT":
                    return Telerik.Windows.Documents.Media.Unit.PointToDip(decimal.ToDouble(length.Value));
                case "MM":
                    return Telerik.Windows.Documents.Media.Unit.MmToDip(decimal.ToDouble(length.Value));
                case "CM":
                    return Telerik.Windows.Documents.Media.Unit.CmToDip(decimal.ToDouble(length.Value));
                case "IN":
                    return Telerik.Windows.Documents.Media.Unit.InchToDip(decimal.ToDouble(length.Value));
                case "PC":
                    return Telerik.Windows.Documents.Media.Unit.PicaToDip(decimal.ToDouble(length.Value));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns description of length.
        /// </summary>
        /// <param name="relativeTo"></param>
        /// <returns></returns>
        public CssLength GetComputedLength(CssLength relativeTo)
        {
            if (IsAbsolute)
            {
                // absolute is easy
                return new CssLength(Value, Unit);
            }

            if (!IsRelative || relativeTo == null || !relativeTo.IsAbsolute)
            {
                // can't resolve
                return null;
            }

            // for relative units, we want to return a computed absolute size the same length as relativeTo
            switch (Unit.ToUpperInvariant())
            {
                case "EM":
                    // The result takes the base's unit. For example, 2em against 12pt gives 24pt,
                    // and 50% against 12pt gives 6pt.
                    return new CssLength(Value * relativeTo.Value, relativeTo.Unit);
                case "%":
                    return new CssLength((Value / 100M) * relativeTo.Value, relativeTo.Unit);
                default:
                    return null;
            }
        }
        public double? ToPoints()
        {
            return ToPoints(null);
        }
        /// <summary>
        /// Returns null when the length cannot be resolved or the unit has no conversion.
        /// </summary>
        public double? ToPoints(CssLength relativeTo)
        {
            var computedLength = GetComputedLength(relativeTo);
            if (computedLength == null)
            {
                return null;
            }

            var u = computedLength.Unit.ToUpperInvariant();

            decimal? cv = null;
            switch (u)
            {
                case "PX":
                case "":
                    // Pixels are 1/96 inch and points are 1/72 inch, so 1px = 0.75pt. For example,
                    // 16px gives 12pt.
                    cv = computedLength.Value * 0.75M;
                    break;
                case "PT":
                    cv = computedLength.Value;
                    break;
                case "MM":
                    // 72pt per inch / 25.4mm per inch ≈ 2.8346 points per mm. 10mm gives about
                    // 28.35pt.
                    var mtp = new decimal(2.83464567);
                    cv = computedLength.Value * mtp;
                    break;
                case "CM":
                    var ctp = new decimal(28.3464567);
                    cv = computedLength.Value * ctp;
                    break;
                case "IN":
                    cv = computedLength.Value * 72;
                    break;
                case "PC":
                    cv = computedLength.Value * 12;
                    break;
            }

            if (!cv.HasValue)
            {
                return null;
            }

            return decimal.ToDouble(cv.Value);
        }
        public static CssLength Parse(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                throw new FormatException();
            }

            // The regex has no end check after the unit: ".*$" accepts any trailing text, and an
            // unknown unit leaves the unit group unmatched. "12foo" therefore parses as a unitless
            // 12.
            var m = Regex.Match(str.Trim(), @"^(?<number>[+-]?(\d+\.?\d*)|(\.\d+))(?<unit>px|mm|cm|in|pt|pc|em|ex|ch|rem|vh|vw|vmin|vmax|vm|%)?.*$", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                throw new FormatException();
            }

            if (!m.Groups["number"].Success)
            {
                throw new FormatException();
            }

            // decimal.TryParse uses the invariant culture, so the decimal separator is always a
            // period, as in CSS.
            if (!decimal.TryParse((m.Groups["number"].Value), NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
            {
                throw new FormatException();
            }

            var unit = "";

            // only assign the unit if the value isn't zero
            if (value != decimal.Zero && m.Groups["unit"].Success)
            {
                unit = m.Groups["unit"].Value;
            }

            return new CssLength
            {
                Unit = unit,
                Value = value
            };
        }
        /// <summary>
        /// Null or empty input and any format error give false with a null length. Only
        /// FormatException is caught.
        /// </summary>
        public static bool TryParse(string str, out CssLength length)
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                {
                    length = null;
                    return false;
                }

                length = Parse(str);

                return true;
            }
            catch (FormatException)
            {
                length = null;
                return false;
            }
        }
    }
}
