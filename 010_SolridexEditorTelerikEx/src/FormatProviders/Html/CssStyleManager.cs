using HtmlAgilityPack;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// Computes the CSS of HTML nodes. A node's declared style is, in rising order of weight, the
    /// style sheet rules for its tag name, those for its classes, and its own style attribute; it is
    /// computed against the parent's computed style. Style sheets are the document's style elements,
    /// read once per document; only plain tag and .class selectors (comma lists allowed) are used.
    /// Results are cached per node.
    /// </summary>
    public class CssStyleManager
    {
        private readonly Dictionary<HtmlNode, CssStyle> _computed = new Dictionary<HtmlNode, CssStyle>();
        private readonly Dictionary<HtmlDocument, List<(string selector, Dictionary<string, string> declarations)>> _rules = new Dictionary<HtmlDocument, List<(string, Dictionary<string, string>)>>();

        public CssStyle GetComputedStyle(HtmlNode node)
        {
            if (node == null)
            {
                return CssStyle.GetInitialCssStyle().GetComputedStyle(null);
            }
            if (_computed.TryGetValue(node, out var cached))
            {
                return cached;
            }

            CssStyle parent = node.ParentNode != null ? GetComputedStyle(node.ParentNode) : null;
            var declarations = new Dictionary<string, string>();
            if (node.NodeType == HtmlNodeType.Element)
            {
                var rules = GetRules(node.OwnerDocument);
                var classes = node.GetAttributeValue("class", string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                foreach (var (selector, decls) in rules.Where(r => string.Equals(r.selector, node.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    Apply(declarations, decls);
                }
                foreach (var (selector, decls) in rules.Where(r => r.selector.StartsWith(".") && classes.Contains(r.selector.Substring(1), StringComparer.OrdinalIgnoreCase)))
                {
                    Apply(declarations, decls);
                }
                Apply(declarations, CssStyle.ParseCssDeclarations(node.GetAttributeValue("style", string.Empty)));
            }

            var computed = new CssStyle(declarations).GetComputedStyle(parent);
            _computed[node] = computed;
            return computed;
        }

        private static void Apply(Dictionary<string, string> target, Dictionary<string, string> source)
        {
            foreach (var kv in source)
            {
                target[kv.Key] = kv.Value;
            }
        }

        private List<(string selector, Dictionary<string, string> declarations)> GetRules(HtmlDocument document)
        {
            if (document == null)
            {
                return new List<(string, Dictionary<string, string>)>();
            }
            if (!_rules.TryGetValue(document, out var rules))
            {
                rules = new List<(string, Dictionary<string, string>)>();
                foreach (var style in document.DocumentNode.Descendants("style"))
                {
                    var text = style.InnerText;
                    int at = 0;
                    while (true)
                    {
                        int open = text.IndexOf('{', at);
                        if (open < 0) break;
                        int close = text.IndexOf('}', open);
                        if (close < 0) break;
                        var declarations = CssStyle.ParseCssDeclarations(text.Substring(open + 1, close - open - 1));
                        foreach (var selector in text.Substring(at, open - at).Split(','))
                        {
                            var s = selector.Trim();
                            if (s.Length > 0 && s.All(c => char.IsLetterOrDigit(c) || c == '.' || c == '-' || c == '_'))
                            {
                                rules.Add((s, declarations));
                            }
                        }
                        at = close + 1;
                    }
                }
                _rules[document] = rules;
            }
            return rules;
        }
    }
}
