/*
 * Wraps an HtmlAgilityPack node so a visitor can walk its tree depth first, with guards against
 * visiting a node twice when malformed markup makes nodes overlap. Each wrapper holds two maps
 * keyed by node unique id. The visiting map records which parent first claimed a child. The
 * visited map records nodes that are already done. A child wrapper starts with copies of its
 * parent's maps. When the child returns, its visited entries are copied back to the parent, and
 * its visiting entries are not. The visitor controls the walk: Stop ends the whole traversal, and
 * Continue descends into the children and then calls VisitNodeEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using HtmlAgilityPack;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public class VisitableHtmlNode
    {
        /// <summary>
        /// Compared with the upper-cased TagName, so the match ignores the case of the tag name.
        /// </summary>
        static readonly string[] EXPLICIT_PARAGRAPH_TAGS = { "P", "LI", "PRE" }; // Per the HTML specification.
        readonly HtmlNode _node;
        /// <summary>
        /// Maps a child id to the id of the parent that first claimed it.
        /// </summary>
        readonly Dictionary<Int32, Int32> _visitingNodeIds;
        readonly Dictionary<Int32, Int32> _visitedNodeIds;

        internal IDictionary<Int32, Int32> VisitingNodeIds { get { return _visitingNodeIds; } }
        internal IDictionary<Int32, Int32> VisitedNodeIds { get { return _visitedNodeIds; } }

        public VisitableHtmlNode(HtmlDocument document) : this(document.DocumentNode, null) { }

        public VisitableHtmlNode(HtmlNode node) : this(node, null) { }

        /// <summary>
        /// The copies keep a child's changes local; Accept later merges back only the visited
        /// entries.
        /// </summary>
        public VisitableHtmlNode(HtmlNode node, VisitableHtmlNode parent)
        {
            _node = node;

            if (parent != null)
            {
                _visitedNodeIds = new Dictionary<Int32, Int32>(parent.VisitedNodeIds);
                _visitingNodeIds = new Dictionary<Int32, Int32>(parent.VisitingNodeIds);
            }
            else
            {
                _visitingNodeIds = new Dictionary<Int32, Int32>();
                _visitedNodeIds = new Dictionary<Int32, Int32>();
            }
        }

        public HtmlNode Node
        {
            get { return _node; }
        }

        public String TagName
        {
            // NOTE: Avoid calling this because it can be slow.
            get { return _node?.Name?.ToUpperInvariant(); }
        }

        public Boolean IsExplicitParagraph
        {
            // NOTE: Avoid calling this because it can be slow.
            get { return EXPLICIT_PARAGRAPH_TAGS.Contains(TagName); }
        }

        // Only for tags. No guarantee regarding comments, scripts, CDATA, etc.
        // This is a depth-first traversal.
        public Boolean Accept(IHtmlVisitor visitor)
        {
            if (HasNodeBeenVisited(Node)) // Prevent infinite loop from <xyz>...<abc>...</xyz>...</abc>, etc.
                return true;

            // A Stop returns false, and each ancestor's Accept then returns false at once, so no
            // further start or end calls are made.
            VisitorAction action = visitor.VisitNodeStart(this);

            if (action == VisitorAction.Stop)
                return false;

            // Actions other than Stop and Continue skip the children, VisitNodeEnd and the visited
            // marking, and the call returns true.
            if (action == VisitorAction.Continue)
            {
                if (_node.ChildNodes.Count > 0)
                {
                    if ((_node.FirstChild != null) || (_node.LastChild != null))
                    {
                        // Children are claimed before any are visited, so a node reachable through
                        // another parent is recognized as belonging to this one.
                        MarkNodesToBeVisited(Node);
                        HtmlNode lastNode = null;

                        foreach (HtmlNode node in _node.ChildNodes)
                        {
                            Boolean skipNode = false;

                            // A child is skipped only when the previous child has no next sibling,
                            // meaning the child list runs past the sibling chain, and this child
                            // was claimed by a different parent.
                            if((lastNode != null) && (lastNode.NextSibling == null) && (!ShouldChildBeProcessed(Node, node)))
                            {
                                skipNode = true;
                            }

                            lastNode = node;

                            if (!skipNode)
                            {
                                VisitableHtmlNode visitableChildNode = new VisitableHtmlNode(node, this);

                                if (!visitableChildNode.Accept(visitor))
                                {
                                    return false;
                                }

                                // Copying the visited entries back lets later siblings and this
                                // node see nodes that were finished deeper in the tree.
                                foreach (Int32 key in visitableChildNode.VisitedNodeIds.Keys)
                                {
                                    _visitedNodeIds[key] = visitableChildNode.VisitedNodeIds[key];
                                }
                            }
                        }
                    }
                }

                // VisitNodeEnd's result replaces the start action, so a Stop from it also ends the
                // traversal.
                action = visitor.VisitNodeEnd(this);

                MarkNodeAsVisited(Node);
            }

            return action != VisitorAction.Stop;
        }

        void MarkNodeAsVisited(HtmlNode node)
        {
            var id = node.GetUniqueId();

            if (!_visitedNodeIds.ContainsKey(id))
            {
                _visitedNodeIds[id] = 0;
            }

            if (node.ParentNode != null)
            {
                var parentId = node.ParentNode.GetUniqueId();

                int value = 1;

                if (_visitingNodeIds.TryGetValue(parentId, out int number))
                {
                    value = number + 1;
                }

                _visitedNodeIds[parentId] = value;
            }
        }

        /// <summary>
        /// A node counts as visited when its recorded value equals its child count, so a childless
        /// node marked with 0 is treated as done. A node whose parent's value matches the parent's
        /// child count is also treated as done.
        /// </summary>
        bool HasNodeBeenVisited(HtmlNode node)
        {
            var id = node.GetUniqueId();

            if(_visitedNodeIds.TryGetValue(id, out int number) && (number == node.ChildNodes.Count))
            {
                return true;
            }

            if (node.ParentNode == null)
            {
                return false;
            }

            var parentId = node.ParentNode.GetUniqueId();

            if (_visitedNodeIds.TryGetValue(parentId, out int number1) && (number1 == node.ParentNode.ChildNodes.Count))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A child is processed when it has no id (-1), when no parent has claimed it, or when this
        /// parent is the one that claimed it.
        /// </summary>
        bool ShouldChildBeProcessed(HtmlNode parent, HtmlNode child)
        {
            var parentId = parent.GetUniqueId();
            var childId = child.GetUniqueId();

            if ((childId == -1) || (!_visitingNodeIds.TryGetValue(childId, out int visitedCount)) || (visitedCount == parentId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The first claim wins and is never overwritten; children with an id of -1 are never
        /// claimed.
        /// </summary>
        void MarkNodesToBeVisited(HtmlNode node)
        {
            var parentId = node.GetUniqueId();

            foreach (var childNode in node.ChildNodes)
            {
                var childId = childNode.GetUniqueId();

                if ((childId != -1) && (!_visitingNodeIds.ContainsKey(childId)))
                {
                    _visitingNodeIds[childId] = parentId;
                }
            }
        }
    }
}
