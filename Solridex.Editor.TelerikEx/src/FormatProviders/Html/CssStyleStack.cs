namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// The CSS in effect while exporting: each pushed style is computed against the one below it,
    /// so the top always holds the full computed style of the current element.
    /// </summary>
    public class CssStyleStack
    {
        private readonly Stack<CssStyle> _styles = new Stack<CssStyle>();

        /// <summary>Pushes the style computed against the current one and returns it.</summary>
        public CssStyle Push(CssStyle style)
        {
            var computed = style.GetComputedStyle(_styles.Count > 0 ? _styles.Peek() : null);
            _styles.Push(computed);
            return computed;
        }

        public CssStyle Pop() => _styles.Pop();

        public CssStyle GetCurrentStyle() => _styles.Count > 0 ? _styles.Peek() : null;
    }
}
