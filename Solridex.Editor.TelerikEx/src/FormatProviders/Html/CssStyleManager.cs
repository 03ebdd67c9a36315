/*
 * Computes each HtmlAgilityPack node's CSS by first computing and caching its parent, recursing up
 * to the root, then merging declarations in four layers: element defaults, tag rules, class rules
 * and the style attribute. In the merged map, later layers overwrite keys set by earlier ones.
 * Style rules come from GetRules, which scans the text of style elements between braces and keeps
 * the result per document. Both caches last as long as the manager, so a node changed after its
 * first lookup keeps its first result.
 */
using HtmlAgilityPack;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// Computes the CSS of HTML nodes. A node's declared style is, in rising order of weight, the
    /// default style of its element (as a browser's own style sheet gives it: block display for
    /// paragraphs and divs, bold for b, list markers for ul/ol, ...), the style sheet rules for
    /// its tag name, those for its classes, and its own style attribute; it is
    /// computed against the parent's computed style. Style sheets are the document's style elements,
    /// read once per document; only plain tag and .class selectors (comma lists allowed) are used.
    /// Results are cached per node.
    /// </summary>
    public class CssStyleManager
    {
        /// <summary>
        /// Keys match case-insensitively, so "P" and "p" both find "display:block". Each value is
        /// parsed by ParseCssDeclarations on every lookup. Tags not listed here, such as span, get
        /// no default declarations.
        /// </summary>
        private static readonly Dictionary<string, string> ElementDefaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "html", "display:block" }, { "body", "display:block" }, { "div", "display:block" }, { "p", "display:block" },
            { "h1", "display:block" }, { "h2", "display:block" }, { "h3", "display:block" }, { "h4", "display:block" },
            { "h5", "display:block" }, { "h6", "display:block" }, { "pre", "display:block" }, { "address", "display:block" },
            { "blockquote", "display:block" }, { "center", "display:block;text-align:center" }, { "hr", "display:block" },
            { "ul", "display:block;list-style-type:disc" }, { "ol", "display:block;list-style-type:decimal" }, { "li", "display:list-item" },
            { "table", "display:table" }, { "caption", "display:table-caption" }, { "thead", "display:table-header-group" },
            { "tbody", "display:table-row-group" }, { "tfoot", "display:table-footer-group" }, { "tr", "display:table-row" },
            { "td", "display:table-cell" }, { "th", "display:table-cell;font-weight:bold" },
            { "b", "font-weight:bold" }, { "strong", "font-weight:bold" }, { "i", "font-style:italic" }, { "em", "font-style:italic" },
            { "u", "text-decoration-line:underline" }, { "ins", "text-decoration-line:underline" },
            { "s", "text-decoration-line:line-through" }, { "strike", "text-decoration-line:line-through" }, { "del", "text-decoration-line:line-through" },
        };

        /// <summary>
        /// Keyed by node reference, so the same HtmlNode object always returns the same CssStyle
        /// instance once computed.
        /// </summary>
        private readonly Dictionary<HtmlNode, CssStyle> _computed = new Dictionary<HtmlNode, CssStyle>();
        /// <summary>
        /// Per document, the rules in source order; that order decides which of two tag or class
        /// rules wins, since Apply lets the later one overwrite.
        /// </summary>
        private readonly Dictionary<HtmlDocument, List<(string selector, Dictionary<string, string> declarations)>> _rules = new Dictionary<HtmlDocument, List<(string, Dictionary<string, string>)>>();

        public CssStyle GetComputedStyle(HtmlNode node)
        {
            // A null node yields the initial style computed against no parent, and nothing is
            // cached for it.
            if (node == null)
            {
                return CssStyle.GetInitialCssStyle().GetComputedStyle(null);
            }
            if (_computed.TryGetValue(node, out var cached))
            {
                return cached;
            }

            // Recursion depth equals the node's depth in the tree; each ancestor is computed once
            // and then read from the cache.
            CssStyle parent = node.ParentNode != null ? GetComputedStyle(node.ParentNode) : null;
            var declarations = new Dictionary<string, string>();
            // Text and other non-element nodes keep an empty declaration map, so their style is
            // just what GetComputedStyle derives from the parent.
            if (node.NodeType == HtmlNodeType.Element)
            {
                var rules = GetRules(node.OwnerDocument);
                // Class names are split on single spaces only, so a tab inside the attribute stays
                // part of a name.
                var classes = node.GetAttributeValue("class", string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (ElementDefaults.TryGetValue(node.Name, out var defaults))
                {
                    Apply(declarations, CssStyle.ParseCssDeclarations(defaults));
                }
                // Tag rules apply in sheet order: "p{color:red} p{color:blue}" leaves color blue.
                foreach (var (selector, decls) in rules.Where(r => string.Equals(r.selector, node.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    Apply(declarations, decls);
                }
                // Class rules come after all tag rules, so ".x{color:red}" beats a later
                // "p{color:blue}" on a p with class x.
                foreach (var (selector, decls) in rules.Where(r => r.selector.StartsWith(".") && classes.Contains(r.selector.Substring(1), StringComparer.OrdinalIgnoreCase)))
                {
                    Apply(declarations, decls);
                }
                // The style attribute goes last and overrides every rule and default.
                Apply(declarations, CssStyle.ParseCssDeclarations(node.GetAttributeValue("style", string.Empty)));
            }

            var computed = new CssStyle(declarations).GetComputedStyle(parent);
            _computed[node] = computed;
            return computed;
        }

        /// <summary>
        /// Last writer wins per property name; keys absent from source are left unchanged.
        /// </summary>
        private static void Apply(Dictionary<string, string> target, Dictionary<string, string> source)
        {
            foreach (var kv in source)
            {
                target[kv.Key] = kv.Value;
            }
        }

        private List<(string selector, Dictionary<string, string> declarations)> GetRules(HtmlDocument document)
        {
            // A null document gives an empty list that is not cached.
            if (document == null)
            {
                return new List<(string, Dictionary<string, string>)>();
            }
            if (!_rules.TryGetValue(document, out var rules))
            {
                rules = new List<(string, Dictionary<string, string>)>();
                // Style elements are read in document order, wherever they sit in the tree.
                foreach (var style in document.DocumentNode.Descendants("style"))
                {
                    var text = style.InnerText;
                    int at = 0;
                    while (true)
                    {
                        int open = text.IndexOf('{', at);
                        if (open < 0) break;
                        // A '{' with no later '}' ends the scan of this style element; text after
                        // it is ignored.
                        int close = text.IndexOf('}', open);
                        if (close < 0) break;
                        var declarations = CssStyle.ParseCssDeclarations(text.Substring(open + 1, close - open - 1));
                        // The selector text runs from just after the previous '}' to this '{';
                        // "h1, .note {…}" adds two rules that share one declarations dictionary.
                        foreach (var selector in text.Substring(at, open - at).Split(','))
                        {
                            var s = selector.Trim();
                            // Only letters, digits, '.', '-' and '_' pass, so "div p", "a:hover"
                            // and "#id" are dropped.
                            if (s.Length > 0 && s.All(c => char.IsLetterOrDigit(c) || c == '.' || c == '-' || c == '_'))
                            {
                                rules.Add((s, declarations));
                            }
                        }
                        at = close + 1;
                    }
                }
                // Cached even when empty, so a document without style elements is scanned only
                // once.
                _rules[document] = rules;
            }
            return rules;
        }
    }
}
