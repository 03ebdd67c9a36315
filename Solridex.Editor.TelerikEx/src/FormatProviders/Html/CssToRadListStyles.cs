/*
 * Maps CSS list-style-type keywords to Telerik list styles, so that imported HTML lists keep their
 * numbering or bullet shape. The static constructor builds one whole ListStyle per keyword, and
 * CreateListLevelStyle copies a single level out of it for the caller. Unknown keywords fall back
 * to the default bulleted style.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public static class CssToRadListStyles
    {
        /// <summary>
        /// Keys are lowercase CSS keywords. Lookups lowercase the input first, so matching ignores
        /// case.
        /// </summary>
        private static Dictionary<string, Telerik.Windows.Documents.Model.ListStyle> _cssStyleTypeMapping;

        static CssToRadListStyles()
        {
            _cssStyleTypeMapping = new Dictionary<string, ListStyle>();

            _cssStyleTypeMapping.Add("decimal", CreateNumberedListStyle(ListNumberingFormat.Decimal));
            _cssStyleTypeMapping.Add("lower-alpha", CreateNumberedListStyle(ListNumberingFormat.LowerLetter));
            _cssStyleTypeMapping.Add("lower-latin", CreateNumberedListStyle(ListNumberingFormat.LowerLetter));
            _cssStyleTypeMapping.Add("upper-alpha", CreateNumberedListStyle(ListNumberingFormat.UpperLetter));
            _cssStyleTypeMapping.Add("upper-latin", CreateNumberedListStyle(ListNumberingFormat.UpperLetter));
            _cssStyleTypeMapping.Add("lower-roman", CreateNumberedListStyle(ListNumberingFormat.LowerRoman));
            _cssStyleTypeMapping.Add("upper-roman", CreateNumberedListStyle(ListNumberingFormat.UpperRoman));

            // Levels 0, 1 and 2 of the default bulleted style supply the disc, circle and square
            // glyphs. Each resulting style uses that one glyph at every level, instead of changing
            // glyph by depth.
            _cssStyleTypeMapping.Add("disc", CreateBulletedListStyle(DefaultListStyles.Bulleted.Levels[0].LevelText, DefaultListStyles.Bulleted.Levels[0].SpanProperties));
            _cssStyleTypeMapping.Add("circle", CreateBulletedListStyle(DefaultListStyles.Bulleted.Levels[1].LevelText, DefaultListStyles.Bulleted.Levels[1].SpanProperties));
            _cssStyleTypeMapping.Add("square", CreateBulletedListStyle(DefaultListStyles.Bulleted.Levels[2].LevelText, DefaultListStyles.Bulleted.Levels[2].SpanProperties));
        }

        /// <summary>
        /// Starts from a fresh default bulleted style and overwrites every level with the same
        /// bullet text and character formatting.
        /// </summary>
        private static ListStyle CreateBulletedListStyle(string bulletText, SpanProperties bulletSpanProperties)
        {
            ListStyle result = DefaultListStyles.CreateDefaultBulletedListStyle();

            foreach (ListLevelStyle item in result.Levels)
            {
                item.NumberingFormat = ListNumberingFormat.Bullet;
                item.LevelText = bulletText;
                // Copies the formatting into the level's existing span properties, so the shared
                // default style's object is left unchanged.
                item.SpanProperties.CopyPropertiesFrom(bulletSpanProperties);
            }

            return result;
        }

        /// <summary>
        /// Keeps the default numbered style's indents and level text and changes only the number
        /// format, which applies to all levels.
        /// </summary>
        private static ListStyle CreateNumberedListStyle(ListNumberingFormat numberingFormat)
        {
            ListStyle result = DefaultListStyles.CreateDefaultNumberedListStyle();

            foreach (ListLevelStyle item in result.Levels)
            {
                item.NumberingFormat = numberingFormat;
            }

            return result;
        }

        /// <summary>
        /// Returns a new ListLevelStyle built from the cached one, so callers can change it without
        /// touching the shared dictionary entry. For example, "Upper-Roman" at level 0 gives a copy
        /// of the upper-roman style's first level.
        /// </summary>
        public static ListLevelStyle CreateListLevelStyle(string cssListStyleType, int level)
        {
            ListStyle sourceStyle;
            // Null, blank or unrecognised keywords get a freshly created default bulleted style.
            if (string.IsNullOrWhiteSpace(cssListStyleType) ||
                !_cssStyleTypeMapping.TryGetValue(cssListStyleType.ToLowerInvariant(), out sourceStyle))
            {
                sourceStyle = DefaultListStyles.CreateDefaultBulletedListStyle();
            }

            // A level deeper than the style defines is clamped to the style's last level.
            if (level < sourceStyle.Levels.Count)
            {
                return new ListLevelStyle(sourceStyle.Levels[level]);
            }
            else
            {
                return new ListLevelStyle((ListLevelStyle)sourceStyle.Levels.Last());
            }

        }
    }
}
