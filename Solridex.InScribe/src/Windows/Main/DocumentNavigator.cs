using System;
using System.Linq;
using System.Text.RegularExpressions;
using Solridex.Editor.TelerikEx;
using Telerik.Windows.Documents.Model;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The transcription's outline for moving the caret by dictation time: the root holds one node
    /// per paragraph in document order, placed at the paragraph's start in the document's text
    /// (paragraph texts counted one after another, one character for each paragraph end), timed by
    /// its first [MSECTIME:n] field, and a signpost when it is a section title.
    /// </summary>
    public static class DocumentNavigator
    {
        private static readonly Regex MSecTimeField = new Regex(@"\[MSECTIME:([0-9]+)\]");

        public static DocumentTreeNode GetRootNode(RadDocument document)
        {
            var root = new DocumentTreeNode();
            int position = 0;
            foreach (Paragraph paragraph in document.EnumerateChildrenOfType<Paragraph>())
            {
                string text = GetText(paragraph);
                Match time = MSecTimeField.Match(text);
                root.Children.Add(new DocumentTreeNode
                {
                    Parent = root,
                    Position = position,
                    Time = time.Success ? TimeSpan.FromMilliseconds(long.Parse(time.Groups[1].Value)) : null,
                    IsSignpost = paragraph.GetSection() != null,
                });
                position += text.Length + 1;
            }
            return root;
        }

        /// <summary>The timed node whose time is closest to <paramref name="time"/>; null when no node is timed.</summary>
        public static DocumentTreeNode FindNearestNode(DocumentTreeNode root, TimeSpan time) =>
            root?.Children
                .Where(i => i.Time.HasValue)
                .OrderBy(i => (i.Time.Value - time).Duration())
                .FirstOrDefault();

        /// <summary>
        /// Steps from <paramref name="node"/> through its siblings by <paramref name="step"/> (-1: back)
        /// to the first signpost; null when there is none that way.
        /// </summary>
        public static DocumentTreeNode NavigateToPreviousSignpost(DocumentTreeNode node, int step)
        {
            if (node?.Parent == null)
            {
                return null;
            }
            var siblings = node.Parent.Children;
            for (int i = siblings.IndexOf(node) + step; i >= 0 && i < siblings.Count; i += step)
            {
                if (siblings[i].IsSignpost)
                {
                    return siblings[i];
                }
            }
            return null;
        }

        /// <summary>Puts the editor's caret at the start of the paragraph the node stands for.</summary>
        public static void SetCaretPosition(this TelerikEditor editor, DocumentTreeNode node)
        {
            int position = 0;
            foreach (Paragraph paragraph in editor.Document.EnumerateChildrenOfType<Paragraph>())
            {
                if (position >= node.Position)
                {
                    editor.Document.CaretPosition.MoveToStartOfDocumentElement(paragraph);
                    return;
                }
                position += GetText(paragraph).Length + 1;
            }
        }

        private static string GetText(Paragraph paragraph) =>
            string.Concat(paragraph.EnumerateChildrenOfType<Span>().Select(s => s.Text));
    }
}
