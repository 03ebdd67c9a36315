using System;
using System.Collections.Generic;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// One node of the transcription's outline: where it starts in the document's text, the
    /// dictation time it belongs to (when known), whether it is a signpost (a section heading the
    /// caret may be put before), and its place in the tree.
    /// </summary>
    public class DocumentTreeNode
    {
        public DocumentTreeNode Parent { get; set; }

        public List<DocumentTreeNode> Children { get; } = new List<DocumentTreeNode>();

        public int Position { get; set; }

        public TimeSpan? Time { get; set; }

        public bool IsSignpost { get; set; }
    }
}
