namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public static class CssDisplay
    {
        private static readonly HashSet<string> Values = new HashSet<string>
        {
            "inline", "block", "list-item", "inline-block", "table", "inline-table",
            "table-row-group", "table-header-group", "table-footer-group", "table-row",
            "table-column-group", "table-column", "table-cell", "table-caption", "none",
            // Not a CSS display value, but the import skips it like none.
            "hidden"
        };

        /// <summary>
        /// https://drafts.csswg.org/css2/#propdef-display; the keyword is lower-cased and trimmed.
        /// </summary>
        public static bool TryGetComputedValue(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            var v = specifiedValue?.Trim().ToLowerInvariant();
            if (v != null && Values.Contains(v))
            {
                computedValue = v;
                return true;
            }

            computedValue = string.Empty;
            return false;
        }
    }
}
