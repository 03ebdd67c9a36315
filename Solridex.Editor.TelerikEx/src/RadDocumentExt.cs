/*
 * Extension helpers over a Telerik RadDocument: walking inlines forward or backward to find one of
 * a given type, selecting or reading what lies between annotation range markers, pulling text or
 * spans out between two positions by stepping through inline layout boxes, splitting a paragraph
 * near the caret into layout words, moving positions by counts of span-box steps, and copying or
 * clearing span and paragraph style values. GetTextBetweenPositions is the shared core behind
 * GetInnerText, the Is…EditablePosition checks and GetCurrentWord, and it turns the ¶ and ¬ marks
 * into Environment.NewLine through AppendWithLineBreaks. Helpers that read a position first copy
 * it, so only the MoveTo… helpers move the caller's position, and only the Select… and
 * CutFromCaret helpers change the document's selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.QT;
using Solridex.Editor.TelerikEx.Utils;
using Solridex.Editor.TelerikEx.VoiceCursor;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.FormatProviders.Xaml;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.TextSearch;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
using ListNumberingFormat = Telerik.Windows.Documents.Lists.ListNumberingFormat;

namespace Solridex.Editor.TelerikEx;

public static class RadDocumentExt
{
    /// <summary>
    /// IsLineSeparatorChar and AppendWithLineBreaks test the '¶' and '¬' literals directly rather
    /// than these constants, so changing a constant here does not change those checks.
    /// </summary>
    public const char PARAGRAPH_BREAK_CHAR = '¶';
    public const char LINE_BREAK_CHAR = '¬';
    public const char PAGE_BREAK_CHAR = '◊';

    #region FindNextOfTypeX

    /// <summary>
    /// Passes an until predicate that never fires, so the search runs to the end of the document
    /// and yields null when no T follows.
    /// </summary>
    public static T FindNextInlineOfType<T>(this Inline @this) where T : Inline
    {
        return FindNextInlineOfType<T>(@this, i => false);
    }

    public static T FindNextInlineOfTypeWithFilter<T>(this Inline @this, Func<T, bool> filter) where T : Inline
    {
        DocumentPosition position = new(@this.GetRootDocument());
        Inline prev = @this;
        position.MoveToInline(prev);
        while (true)
        {
            // A copy taken before each move lets the loop detect that MoveToNextInline did not
            // advance, which happens at the end of the document; without this check the loop would
            // never end.
            DocumentPosition pos2 = new(position);
            position.MoveToNextInline();

            if (position.Equals(pos2))
            {
                return null;
            }

            var next = position.GetCurrentInline();

            if (next == null)
            {
                return null;
            }
            else if (next.Equals(prev))
            {
                // The move can still report the inline just visited. In that case one extra
                // character step is tried, and if that still yields the same inline, the loop
                // moves again without updating prev.
                position.MoveToNext();
                next = position.GetCurrentInline();
                if (next.Equals(prev))
                {
                    continue;
                }
            }

            if (next is T tInline && filter(tInline))
            {
                return tInline;
            }

            // prev holds the last distinct inline visited, and the same-inline check above
            // compares against it.
            prev = next;
        }
    }

    /// <summary>
    /// Returns the first following T, but gives up with null as soon as a non-T inline satisfies
    /// until. The T test runs first, so an inline that is a T and also matches until is still
    /// returned. For example, until = i =&gt; i is Span returns null when a Span comes before any
    /// T.
    /// </summary>
    public static T FindNextInlineOfType<T>(this Inline @this, Func<Inline, bool> until) where T : Inline
    {
        DocumentPosition position = new(@this.GetRootDocument());
        Inline prev = @this;
        position.MoveToInline(prev);
        while (true)
        {
            DocumentPosition pos2 = new(position);
            position.MoveToNextInline();

            if (position.Equals(pos2))
            {
                return null;
            }

            var next = position.GetCurrentInline();
            if (next == null)
            {
                return null;
            }
            else if (next.Equals(prev))
            {
                position.MoveToNext();
                next = position.GetCurrentInline();
                if (next.Equals(prev))
                {
                    continue;
                }
            }

            if (next is T tInline)
            {
                return tInline;
            }
            else if (until(next))
            {
                return null;
            }

            prev = next;
        }
    }

    #endregion

    #region FindPreviousOfTypeX

    public static T FindPreviousInlineOfType<T>(this Inline @this) where T : Inline
    {
        return FindPreviousInlineOfType<T>(@this, i => false);
    }

    public static T FindPreviousInlineOfTypeWithFilter<T>(this Inline @this, Func<T, bool> filter) where T : Inline
    {
        DocumentPosition position = new(@this.GetRootDocument());
        Inline prev = @this;
        position.MoveToInline(prev);
        while (true)
        {
            DocumentPosition pos2 = new(position);
            position.MoveToPreviousInline();

            if (position.Equals(pos2))
            {
                return null;
            }

            var next = position.GetCurrentInline();

            if (next == null)
            {
                return null;
            }
            else if (next.Equals(prev))
            {
                // Unlike the forward walk, repeating the same inline here only steps back one
                // position and then re-runs the whole move-and-read sequence, without reading the
                // inline in between.
                position.MoveToPrevious();
                continue;
            }

            if (next is T tInline && filter(tInline))
            {
                return tInline;
            }

            prev = next;
        }
    }

    /// <summary>
    /// The backward walk with a stop condition. A T is returned before until is consulted, and a
    /// non-T inline that matches until ends the search with null.
    /// </summary>
    public static T FindPreviousInlineOfType<T>(this Inline @this, Func<Inline, bool> until) where T : Inline
    {
        DocumentPosition position = new(@this.GetRootDocument());
        Inline prev = @this;
        position.MoveToInline(prev);
        while (true)
        {
            DocumentPosition pos2 = new(position);
            position.MoveToPreviousInline();

            if (position.Equals(pos2))
            {
                return null;
            }

            var next = position.GetCurrentInline();

            if (next == null)
            {
                return null;
            }
            else if (next.Equals(prev))
            {
                position.MoveToPrevious();
                continue;
            }

            if (next is T tInline)
            {
                return tInline;
            }
            else if (until(next))
            {
                return null;
            }

            prev = next;
        }
    }

    #endregion

    #region RemoveFromParent

    /// <summary>
    /// Assumes the inline is attached; an inline with no Parent fails here.
    /// </summary>
    public static void RemoveFromParent(this Inline @this)
    {
        @this.Parent.Children.Remove(@this);
    }

    /// <summary>
    /// On an empty paragraph Inlines.First has nothing to anchor AddBefore on, so a plain Add is
    /// used; either way the item ends up as the only or first inline.
    /// </summary>
    public static void AddAsFirst(this Paragraph @this, Inline item)
    {
        if (@this.Inlines.Any())
        {
            @this.Inlines.AddBefore(@this.Inlines.First, item);
        }
        else
        {
            @this.Inlines.Add(item);
        }
    }

    /// <summary>
    /// Mirrors AddAsFirst: Add on an empty paragraph, otherwise AddAfter the current last inline.
    /// </summary>
    public static void AddAsLast(this Paragraph @this, Inline item)
    {
        if (@this.Inlines.Any())
        {
            @this.Inlines.AddAfter(@this.Inlines.Last, item);
        }
        else
        {
            @this.Inlines.Add(item);
        }
    }

    #endregion

    #region SelectInnerContent

    /// <summary>
    /// Selects only the content strictly between the markers. The start is one position past the
    /// end of the start marker, and the end is the start of the End marker. SetSelectionStart
    /// replaces any earlier selection start.
    /// </summary>
    public static void SelectInnerContent(this AnnotationRangeStart @this)
    {
        var doc = @this.GetRootDocument();
        var startPos = new DocumentPosition(doc);
        startPos.MoveToEndOfDocumentElement(@this);
        startPos.MoveToNext();
        doc.Selection.SetSelectionStart(startPos);
        var endPos = new DocumentPosition(doc);
        endPos.MoveToStartOfDocumentElement(@this.End);
        doc.Selection.AddSelectionEnd(endPos);
    }
    /// <summary>
    /// Selects from the paragraph's first to its last position; the start is first placed on the
    /// paragraph element so that the in-paragraph moves apply to this paragraph.
    /// </summary>
    public static void SelectInnerContent(this Paragraph @this)
    {
        var doc = @this.GetRootDocument();
        var startPos = new DocumentPosition(doc);
        startPos.MoveToStartOfDocumentElement(@this);
        startPos.MoveToFirstPositionInParagraph();
        doc.Selection.SetSelectionStart(startPos);
        var endPos = new DocumentPosition(doc);
        endPos.MoveToStartOfDocumentElement(@this);
        endPos.MoveToLastPositionInParagraph();
        doc.Selection.AddSelectionEnd(endPos);
    }

    #endregion

    /// <summary>
    /// Cuts the part of the document after its caret out of it, into a document of its own (the
    /// split of a transcription).
    /// </summary>
    public static RadDocument CutFromCaret(this RadDocument @this)
    {
        var endPos = new DocumentPosition(@this);
        endPos.MoveToLastPositionInDocument();
        @this.Selection.SetSelectionStart(new DocumentPosition(@this.CaretPosition));
        @this.Selection.AddSelectionEnd(endPos);
        // The tail is copied into a new document before anything is deleted. When the caret is
        // already at the end, the selection is empty and the original is left unchanged.
        var rest = @this.Selection.CreateDocumentFromSelection();
        if (!@this.Selection.IsEmpty)
        {
            // Removes the copied range from the source document, so the caret's paragraph keeps
            // only what lay before the caret.
            new RadDocumentEditor(@this).Delete(false);
        }
        return rest;
    }

    /// <summary>
    /// Whether the position lies between the range's start and end markers; with inclusive set,
    /// the positions at the markers themselves count as inside.
    /// </summary>
    public static bool ContainsPos(this AnnotationRangeStart @this, DocumentPosition position, bool inclusive)
    {
        // A range whose end marker is not set is treated as containing nothing.
        if (@this.End == null)
        {
            return false;
        }
        // The bounds run from the start of the start marker to the end of the end marker, so
        // positions on the markers themselves fall inside the bounds. With inclusive set, a
        // position equal to startPos returns true; without it, the same position returns false.
        var startPos = new DocumentPosition(position.Document);
        startPos.MoveToStartOfDocumentElement(@this);
        var endPos = new DocumentPosition(position.Document);
        endPos.MoveToEndOfDocumentElement(@this.End);
        return inclusive ? position >= startPos && position <= endPos : position > startPos && position < endPos;
    }

    #region IsXChar & IsNullOrXChar

    /// <summary>
    /// Counts the two editor marks and any char in Unicode's LineSeparator category (U+2028). '\r'
    /// and '\n' belong to the Control category, so they return false here.
    /// </summary>
    public static bool IsLineSeparatorChar(this char? c)
    {
        if (c != null)
        {
            if (c == '¶' || c == '¬')
            {
                return true;
            }
            else
            {
                return char.GetUnicodeCategory((char)c) == System.Globalization.UnicodeCategory.LineSeparator;
            }
        }
        else return false;
    }

    /// <summary>
    /// Every IsX helper in this region returns false for null; only IsNullOrLineSeparatorChar
    /// treats null as a match.
    /// </summary>
    public static bool IsSpaceChar(this char? c)
    {
        return c != null && char.IsWhiteSpace((char)c);
    }

    public static bool IsNonSpaceChar(this char? c)
    {
        return c != null && !IsSpaceChar(c);
    }

    public static bool IsWordChar(this char? c)
    {
        return c != null && char.IsLetterOrDigit((char)c);
    }

    public static bool IsNonWordChar(this char? c)
    {
        return c != null && !IsWordChar(c);
    }

    /// <summary>
    /// True for punctuation and symbols. For example, '.' gives true, while 'a', '7' and ' ' give
    /// false.
    /// </summary>
    public static bool IsNonWordNonSpaceChar(this char? c)
    {
        return c != null && IsNonWordChar(c) && IsNonSpaceChar(c);
    }

    public static bool IsNullOrLineSeparatorChar(this char? c)
    {
        return c == null || IsLineSeparatorChar(c);
    }

    #endregion

    #region range markers & bookmarks

    /// <summary>
    /// Recognises the section title and read-only marker types, plus any inline that implements
    /// IReadOnlyRangeMarker.
    /// </summary>
    public static bool IsReadonlyRangeMarker(this Inline @this)
    {
        return @this is SectionTitleRangeStart
            || @this is SectionTitleRangeEnd
            || @this is ReadOnlyRangeStart
            || @this is ReadOnlyRangeEnd
            || @this is IReadOnlyRangeMarker;
    }

    /// <summary>
    /// Deletes each tracked bookmark through the editor, then empties the store so it no longer
    /// refers to bookmarks that are gone.
    /// </summary>
    public static void DeleteBookmarks(this IDocumentEditor @this, ICollection<BookmarkRangeStart> store)
    {
        foreach (var bookmark in store)
        {
            @this.DeleteBookmark(bookmark);
        }
        store.Clear();
    }

    /// <summary>
    /// A fresh Guid in "N" format (32 hex digits, no hyphens) gives a name that will not collide
    /// with existing bookmarks. The bookmark is looked up by that name right after insertion, and
    /// it is added to store only when one is given.
    /// </summary>
    public static BookmarkRangeStart InsertUniqueBookmark(this IDocumentEditor @this, ICollection<BookmarkRangeStart> store = null)
    {
        var name = $"{Guid.NewGuid():N}";
        @this.InsertBookmark(name);
        var bookmark = @this.Document.GetBookmarkByName(name);
        store?.Add(bookmark);
        return bookmark;
    }

    /// <summary>
    /// Ends one position past the element's last position. A failed MoveToNext is not checked.
    /// </summary>
    public static void MoveToAfterEndOfDocumentElement(this DocumentPosition @this, DocumentElement element)
    {
        @this.MoveToEndOfDocumentElement(element);
        @this.MoveToNext();
    }

    /// <summary>
    /// Ends one position before the element's first position. A failed MoveToPrevious is not
    /// checked.
    /// </summary>
    public static void MoveToBeforeStartOfDocumentElement(this DocumentPosition @this, DocumentElement element)
    {
        @this.MoveToStartOfDocumentElement(element);
        @this.MoveToPrevious();
    }

    /// <summary>
    /// Gathers the layout boxes of the Span siblings between the start marker and its End marker;
    /// other inline kinds are skipped. The loop also stops when the siblings run out, for example
    /// when End is null or sits in another paragraph.
    /// </summary>
    public static IEnumerable<RectangleF> GetLayoutRectangles(this AnnotationRangeStart @this)
    {
        var boxes = new List<LayoutBox>();
        for (var element = @this.NextSibling; element != null && element != @this.End; element = element.NextSibling)
        {
            if (element is Span span)
            {
                boxes.AddRange(span.GetAssociatedLayoutBoxes());
            }
        }
        return GetLayoutRectangles(boxes);
    }

    /// <summary>
    /// Merges boxes into one rectangle per visual line, treating boxes with exactly the same Top as
    /// one line. A box on the same line widens the current rectangle to that box's right edge,
    /// which assumes the boxes arrive left to right. An empty input gives an empty list.
    /// </summary>
    public static IEnumerable<RectangleF> GetLayoutRectangles(IEnumerable<LayoutBox> layoutBoxes)
    {
        var rectangles = new List<RectangleF>();
        float lastTop = -1f;
        float top = 0f;
        float left = 0f;
        var current = RectangleF.Empty;
        foreach (var box in layoutBoxes)
        {
            var rect = box.ClippedControlBoundingRectangle;
            // A new Top closes the current rectangle and starts the next one.
            if (lastTop != rect.Top)
            {
                if (current != RectangleF.Empty)
                {
                    rectangles.Add(current);
                }
                top = rect.Top;
                // From the second line on, the top is pulled up to 2 units above the previous
                // rectangle's bottom when there is a gap. Example: a first line at top 10, height
                // 20 gives previousBottom 28; a next box at top 40, height 20 becomes a rectangle
                // from 28 down to 60, with height 32. When the first line sits at Top 0, lastTop
                // stays 0, so the following line is not stretched.
                if (lastTop > 0f)
                {
                    var previousBottom = current.Top + current.Height - 2f;
                    if (previousBottom < top)
                    {
                        top = previousBottom;
                    }
                }
                lastTop = rect.Top;
                left = rect.Left;
                current = new RectangleF(rect.Left, top, rect.Width, rect.Height + rect.Top - top);
            }
            else
            {
                current.Width = rect.Right - left;
            }
        }
        if (current != RectangleF.Empty)
        {
            rectangles.Add(current);
        }
        return rectangles;
    }

    #endregion

    /// <param name="inclusive">inclusive last char instead of exclusive.</param>
    internal static string GetTextBetweenPositions(DocumentPosition begin, DocumentPosition end, bool inclusive = false)
    {
        // A position not attached to a document yields null.
        if (begin.GetCurrentInline()?.GetRootDocument() == null)
        {
            return null;
        }
        var beginBox = begin.GetCurrentInlineBox();
        var endBox = end.GetCurrentInlineBox();
        // Null is also returned when either position has no valid inline box, or when begin is not
        // strictly before end. Equal positions therefore give null, not an empty string; callers
        // that test with IsNullOrEmpty treat both alike.
        if (beginBox == null || !beginBox.IsValidPosition || endBox == null || !endBox.IsValidPosition || begin.CompareTo(end) >= 0)
        {
            return null;
        }
        var currBox = beginBox;
        var currPos = new DocumentPosition(begin);
        var builder = new StringBuilder();
        while (true)
        {
            // Boxes are matched by their linked-list node, so the loop ends on the box that holds
            // end.
            var isFinal = currBox.Node == endBox.Node;
            if (currBox is SpanLayoutBox)
            {
                var text = currBox.Text;
                var firstIndex = currPos.GetIndexInCurrentSpanBox();
                // Clamps a start index that lies past the text (a position after the last char)
                // onto the last char.
                var firstIndexWithFallback = Math.Min(firstIndex, text.Length - 1);
                if (isFinal)
                {
                    if (currBox is SpanLayoutBox)  // always true
                    {
                        // Counts chars from the start index up to end's index. Example: begin at
                        // index 1 and end at index 4 in the box "hello" gives destIndex 3 and
                        // "ell"; with inclusive it gives 4 and "ello". Boxes reached through the
                        // node link are entered at index 0, so there destIndex is simply end's
                        // index.
                        var destIndex = end.GetIndexInCurrentSpanBox() - firstIndex + (inclusive ? 1 : 0);
                        if (destIndex > 0)
                        {
                            var length = Math.Min(destIndex, text.Length - firstIndexWithFallback);
                            builder.AppendWithLineBreaks(currBox.Text.Substring(firstIndexWithFallback, length));
                        }
                    }
                    break;
                }
                else
                {
                    builder.AppendWithLineBreaks(text[firstIndexWithFallback..]);
                }
            }
            else if (isFinal)
            {
                break;
            }
            // Prefers the next node in the layout box list. When there is none, the document
            // position moves to the next inline instead, and a failed move ends the whole call
            // with null.
            if (currBox.Node?.Next?.Value is InlineLayoutBox nextBox)
            {
                currPos.MoveToInline(nextBox, 0);
                currBox = nextBox;
            }
            else
            {
                if (!currPos.MoveToNextInline())
                {
                    return null;
                }
                currBox = currPos.GetCurrentInlineBox();
            }
            // Landing on a missing or invalid box discards everything gathered so far and returns
            // null rather than partial text.
            if (currBox == null || !currBox.IsValidPosition)
            {
                return null;
            }
        }
        return builder.ToString();
    }

    /// <param name="inclusive">inclusive last char instead of exclusive.</param>
    internal static IEnumerable<Span> GetSpansBetweenPositions(DocumentPosition begin, DocumentPosition end, bool inclusive = false)
    {
        var spans = new List<Span>();
        if (begin.GetCurrentInline()?.GetRootDocument() == null)
        {
            return null;
        }
        var beginBox = begin.GetCurrentInlineBox();
        var endBox = end.GetCurrentInlineBox();
        if (beginBox == null || !beginBox.IsValidPosition || endBox == null || !endBox.IsValidPosition || begin.CompareTo(end) >= 0)
        {
            return null;
        }
        var currBox = beginBox;
        var currPos = new DocumentPosition(begin);
        while (true)
        {
            var isFinal = currBox.Node == endBox.Node;
            if (currBox is SpanLayoutBox spanBox)
            {
                spans.Add(spanBox.AssociatedSpan);
            }
            if (isFinal)
            {
                break;
            }
            if (currBox.Node?.Next?.Value is InlineLayoutBox nextBox)
            {
                currPos.MoveToInline(nextBox, 0);
                currBox = nextBox;
            }
            else
            {
                if (!currPos.MoveToNextInline())
                {
                    return null;
                }
                currBox = currPos.GetCurrentInlineBox();
            }
            if (currBox == null || !currBox.IsValidPosition)
            {
                return null;
            }
        }
        return spans;
    }

    /// <summary>
    /// Splits the text near a position into LayoutWords, which are runs of consecutive chars that
    /// the comparator gives the same LayoutWordType. Forward reads from the caret to the
    /// paragraph's end, backward from the caret to its start, and searchPreviousParagraph reads the
    /// whole previous paragraph instead. A backward walk lists words nearest-first and grows each
    /// word leftward. At most maximumWords words are returned.
    /// </summary>
    public static IList<LayoutWord> WalkForWordList(this RadDocument document, bool isForward, ILayoutWordComparator layoutWordComparator, bool searchPreviousParagraph = false, int maximumWords = int.MaxValue, DocumentPosition caretPosition = null)
    {
        var retval = new List<LayoutWord>();

        if (caretPosition == null)
        {
            // The caret is only copied into begin and end, so neither the caller's position nor
            // the document caret moves.
            caretPosition = document.CaretPosition;
        }
        DocumentPosition begin, end; // inclusive both ends
        if (searchPreviousParagraph)
        {
            if (isForward)
            {
                begin = new DocumentPosition(caretPosition);
                begin.MoveToFirstPositionInPreviousParagraph();
                end = new DocumentPosition(caretPosition);
                end.MoveToLastPositionInPreviousParagraph();
            }
            else
            {
                // For a backward walk over the previous paragraph, begin and end are swapped, so
                // the walk still runs from begin toward end.
                begin = new DocumentPosition(caretPosition);
                begin.MoveToLastPositionInPreviousParagraph();
                end = new DocumentPosition(caretPosition);
                end.MoveToFirstPositionInPreviousParagraph();
            }
        }
        else
        {
            begin = new DocumentPosition(caretPosition);
            if (isForward)
            {
                end = new DocumentPosition(caretPosition);
                end.MoveToLastPositionInParagraph();
            }
            else
            {
                end = new DocumentPosition(caretPosition);
                end.MoveToFirstPositionInParagraph();
            }
        }

        // These indexes and nodes mark the boxes holding begin and end, so the loop can clip text
        // in those two boxes only.
        var boxIndexBegin = begin.GetIndexInCurrentSpanBox();
        var boxIndexEnd = end.GetIndexInCurrentSpanBox();
        var nodeBegin = begin.GetCurrentInlineBox()?.Node;
        var nodeEnd = end.GetCurrentInlineBox()?.Node;

        var currPos = new DocumentPosition(begin);
        LayoutWordType currType = LayoutWordType.None;
        LayoutWord currLayoutWord = null;

        // The walk stops once it passes end in the walk's direction. The count check lets one
        // extra word through at the box level, and the surplus is trimmed after the loop.
        while (currPos != null &&
            (isForward ? currPos.CompareTo(end) <= 0 : currPos.CompareTo(end) >= 0)
            && retval.Count <= maximumWords)
        {
            if (currPos.GetCurrentInlineBox() is SpanLayoutBox spanBox)
            {
                // This loop body runs exactly once. It exists so that break can leave the box's
                // char processing and still reach the move to the next span box below.
                for (bool spanHead = true; spanHead; spanHead = false)
                {
                    if (isForward)
                    {
                        int index2Start = 0;
                        var text = spanBox.Text;
                        int index2End = spanBox.Text.Length;
                        // The paragraph-end symbol box adds no chars.
                        if (spanBox.IsParagraphSymbol)
                        {
                            break;
                        }
                        else if (spanBox.Node == nodeBegin)
                        {
                            index2Start = boxIndexBegin;
                        }
                        if (spanBox.Node == nodeEnd)
                        {
                            // An end at index 0 of its box means nothing in this box lies before
                            // end.
                            if (boxIndexEnd == 0)
                            {
                                break;
                            }
                            index2End = boxIndexEnd;
                            // Extends the end while the char just before it is word-type, so a
                            // word cut by end is read to its finish. With "hello world" and end
                            // index 3, and assuming letters are word-type and a space is not, the
                            // end grows to 6, so the space at index 5 is read too.
                            while (index2End < text.Length && layoutWordComparator.GetLayoutWordType(text[index2End - 1]) == LayoutWordType.Word)
                            {
                                index2End++;
                            }
                        }

                        for (; index2Start < index2End; index2Start++)
                        {
                            LayoutWordType type = layoutWordComparator.GetLayoutWordType(text[index2Start]);
                            // Chars of the current type extend the current word. A match at index
                            // 0 means the word carries over from the previous box, so this box
                            // joins its SpanLayoutBoxes. currType is kept between boxes so that
                            // this can happen.
                            if (currType == type)
                            {
                                if (index2Start == 0)
                                {
                                    currLayoutWord.SpanLayoutBoxes.Add(spanBox);
                                }
                                currLayoutWord.EndIndex = index2Start;
                            }
                            else
                            {
                                // A type change starts a new word confined to this char; later
                                // chars of the same type move its EndIndex forward.
                                currLayoutWord = new LayoutWord(spanBox, type)
                                {
                                    StartIndex = index2Start,
                                    EndIndex = index2Start
                                };
                                retval.Add(currLayoutWord);
                            }
                            currType = type;
                        }
                    }
                    else
                    {
                        // A backward walk reads each box from its last char down to index 0 and
                        // clips only the box that holds begin; there it starts at the char just
                        // before the caret.
                        int index2Start = spanBox.Text.Length - 1;
                        var text = spanBox.Text;
                        if (spanBox.IsParagraphSymbol)
                        {
                            break;
                        }
                        else if (spanBox.Node == nodeBegin)
                        {
                            if (boxIndexBegin == 0)
                            {
                                break;
                            }
                            index2Start = boxIndexBegin - 1;
                        }

                        for (; index2Start >= 0; index2Start--)
                        {
                            LayoutWordType type = layoutWordComparator.GetLayoutWordType(text[index2Start]);
                            if (currType == type)
                            {
                                // Reaching the last char of a box while the type is unchanged
                                // means the word began in the box read before. That box is
                                // inserted at the front so the word's boxes stay in document
                                // order, and StartIndex moves left.
                                if (index2Start == spanBox.Text.Length - 1)
                                {
                                    currLayoutWord.SpanLayoutBoxes.Insert(0, spanBox);
                                }
                                currLayoutWord.StartIndex = index2Start;
                            }
                            else
                            {
                                currLayoutWord = new LayoutWord(spanBox, type)
                                {
                                    StartIndex = index2Start,
                                    EndIndex = index2Start
                                };
                                retval.Add(currLayoutWord);
                            }
                            currType = type;
                        }
                    }
                }
            }
            // Steps to the previous span box for a backward walk and to the next one for a
            // forward walk, in either paragraph.
            if (!isForward ? !currPos.MoveToPreviousSpanBox() : !currPos.MoveToNextSpanBox())
            {
                break;
            }
        }

        if (retval.Count > maximumWords)
        {
            // Drops the surplus words beyond maximumWords that the loop condition let through.
            retval.RemoveRange(maximumWords, retval.Count - maximumWords);
        }

        return retval;
    }

    public static void SelectLayoutWord(this RadDocument document, LayoutWord word)
    {
        // Clearing first leaves the word as the only selected range.
        document.Selection.Clear();
        document.Selection.SetSelectionStart(word.StartPosition);
        document.Selection.AddSelectionEnd(word.EndPosition);
    }

    /// <summary>
    /// "a¶b" becomes "a", Environment.NewLine ("\r\n" on Windows), "b"; all other chars are copied
    /// unchanged.
    /// </summary>
    internal static void AppendWithLineBreaks(this StringBuilder @this, string text)
    {
        foreach (var chr in text)
        {
            if (chr == '¶' || chr == '¬')
            {
                @this.Append(Environment.NewLine);
            }
            else
            {
                @this.Append(chr);
            }
        }
    }

    #region InnerText related

    public static string GetInnerText(this AnnotationRangeStart @this)
    {
        // if the range is empty or does not end, returns null
        var doc = @this.GetRootDocument();
        // The bounds are the same as in SelectInnerContent: one position past the start marker and
        // the start of the End marker, so neither marker's position adds text.
        var startPos = new DocumentPosition(doc);
        startPos.MoveToEndOfDocumentElement(@this);
        startPos.MoveToNext();
        var endPos = new DocumentPosition(doc);
        endPos.MoveToStartOfDocumentElement(@this.End);
        return GetTextBetweenPositions(startPos, endPos, false);
    }

    public static IEnumerable<Span> GetSpans(this AnnotationRangeStart @this)
    {
        // if the range is empty or does not end, returns null
        var doc = @this.GetRootDocument();
        // Same bounds as GetInnerText; the spans come from GetSpansBetweenPositions, so the same
        // null cases apply.
        var startPos = new DocumentPosition(doc);
        startPos.MoveToEndOfDocumentElement(@this);
        startPos.MoveToNext();
        var endPos = new DocumentPosition(doc);
        endPos.MoveToStartOfDocumentElement(@this.End);
        return GetSpansBetweenPositions(startPos, endPos, false);
    }

    /// <summary>
    /// Both comparisons are strict, so ranges that only touch do not intersect. For example, a
    /// range ending where the other starts returns false.
    /// </summary>
    public static bool Intersects(this TextRange textRange, TextRange otherRange)
    {
        return textRange.StartPosition < otherRange.EndPosition && textRange.EndPosition > otherRange.StartPosition;
    }

    #endregion

    #region miscs

    /// <summary>
    /// Finds the inline box that draws the content just before the position. When the current box
    /// is visual and the position is past its index 0, the char before lies in this box. Otherwise
    /// the search walks back until a previous box has a visual representation.
    /// </summary>
    public static InlineLayoutBox GetPreviousVisualLayoutBox(this DocumentPosition position)
    {
        if (position == null)
        {
            return null;
        }
        var box = position.GetCurrentInlineBox();
        if (!(box is null) && box.HasVisualRepresentation && position.GetIndexInCurrentSpanBox() > 0)
        {
            return box;
        }
        var position2 = new DocumentPosition(position);
        var retval = position2.GetPreviousInlineBox();
        // The walk also stops when MoveToPrevious fails, so at the document's start a box without
        // a visual representation, or null, can be returned.
        while (!(retval is null) && (!retval.HasVisualRepresentation && position2.MoveToPrevious()))
        {
            retval = position2.GetPreviousInlineBox();
        }
        return retval;
    }

    /// <summary>
    /// True when no span text lies between the paragraph's first position and this one. Markers and
    /// other non-text inlines before the position do not count, and the null that equal positions
    /// produce counts as empty.
    /// </summary>
    public static bool IsFirstEditablePositionInParagraph(this DocumentPosition position)
    {
        var p = new DocumentPosition(position);
        p.MoveToFirstPositionInParagraph();
        return string.IsNullOrEmpty(GetTextBetweenPositions(p, position));
    }

    /// <summary>
    /// True when no span text lies between this position and the paragraph's last position.
    /// </summary>
    public static bool IsLastEditablePositionInParagraph(this DocumentPosition position)
    {
        var p = new DocumentPosition(position);
        p.MoveToLastPositionInParagraph();
        return string.IsNullOrEmpty(GetTextBetweenPositions(position, p));
    }

    public static Paragraph GetParagraph(this DocumentPosition position)
    {
        // Goes through the paragraph layout box, so a position with no layout yields null.
        return position.GetCurrentParagraphBox()?.AssociatedParagraph;
    }

    /// <summary>
    /// True when no span text remains between the position and the end of the document, so trailing
    /// markers or empty paragraphs still count as the end.
    /// </summary>
    public static bool IsLastEditablePositionInDocument(this DocumentPosition position)
    {
        var p = new DocumentPosition(position);
        p.MoveToLastPositionInDocument();
        return string.IsNullOrEmpty(GetTextBetweenPositions(position, p));
    }

    /// <summary>
    /// Checks direct children only, in order, up to maximumSearchLength of them. The result is null
    /// when no child of type T appears within that limit.
    /// </summary>
    public static T GetFirstChildOfType<T>(this DocumentElement documentElement, int maximumSearchLength = int.MaxValue)
        where T : DocumentElement
    {
        var childrenCount = documentElement.Children.Count();

        for (var i = 0; i < childrenCount && i < maximumSearchLength; i++)
        {
            if (documentElement.Children.ElementAt(i) is T type)
            {
                return type;
            }
        }
        return null;
    }

    public static SectionTitleRangeStart GetSection(this DocumentElement documentElement)
    {
        // A section's title marker is looked for only among the element's first 4 children.
        return documentElement.GetFirstChildOfType<SectionTitleRangeStart>(4);
    }

    #endregion

    #region span inheriting style properties

    /// <summary>
    /// Drops a span's local value only when it equals what the parent reports for the same
    /// property, so the span looks the same but now inherits the value. For example, a local font
    /// size of 12 under a parent at 12 is cleared, while a local 14 stays.
    /// </summary>
    private static void ClearInheritedSpanStyleProperty<T>(Span span, StylePropertyDefinition<T, SpanProperties> propertyDefinition)
    {
        if (span.GetStyleProperty(propertyDefinition) is StyleProperty<T, SpanProperties> sprop)
        {
            if (sprop.ValueSource == RadValueSource.Local)
            {
                if (span.Parent?.GetStyleProperty(propertyDefinition) is StyleProperty<T, SpanProperties> pprop)
                {
                    if (pprop.GetValue().Equals(sprop.GetValue()))
                    {
                        sprop.ClearValue();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only the properties listed here are checked; any other property keeps its local value.
    /// </summary>
    public static void ClearInheritedSpanStyleProperties(this Span span)
    {
        ClearInheritedSpanStyleProperty(span, Span.BaselineAlignmentProperty);
        ClearInheritedSpanStyleProperty(span, Span.FontFamilyProperty);
        ClearInheritedSpanStyleProperty(span, Span.FontSizeProperty);
        ClearInheritedSpanStyleProperty(span, Span.FontStyleProperty);
        ClearInheritedSpanStyleProperty(span, Span.FontWeightProperty);
        ClearInheritedSpanStyleProperty(span, Span.ForeColorProperty);
        ClearInheritedSpanStyleProperty(span, Span.HighlightColorProperty);
        ClearInheritedSpanStyleProperty(span, Span.StrikethroughProperty);
        ClearInheritedSpanStyleProperty(span, Span.ThemeFontFamilyProperty);
        ClearInheritedSpanStyleProperty(span, Span.ThemeForeColorProperty);
        ClearInheritedSpanStyleProperty(span, Span.ThemeForeColorShadeProperty);
        ClearInheritedSpanStyleProperty(span, Span.ThemeForeColorTintProperty);
        ClearInheritedSpanStyleProperty(span, Span.ThemeUnderlineColorProperty);
        ClearInheritedSpanStyleProperty(span, Span.ThemeUnderlineColorShadeProperty);
        ClearInheritedSpanStyleProperty(span, Span.ThemeUnderlineColorTintProperty);
        ClearInheritedSpanStyleProperty(span, Span.UnderlineColorProperty);
        ClearInheritedSpanStyleProperty(span, Span.UnderlineDecorationProperty);

    }

    public static void ClearInheritedSpanStyleProperties(this RadDocument document)
    {
        foreach (Span span in document.EnumerateChildrenOfType<Span>())
        {
            span.ClearInheritedSpanStyleProperties();
        }
    }

    /// <summary>
    /// Applies two policies to each span of a pasted fragment. Font family, size and theme font
    /// follow the destination style whenever it sets them locally. Emphasis properties such as
    /// weight, colour and underline keep the span's own local values and take the destination's
    /// values only where the span has none.
    /// </summary>
    internal static void MatchDestinationFormatting(this DocumentFragment source, StyleDefinition destinationStyle)
    {
        foreach (Span sourceSpan in source.EnumerateChildrenOfType<Span>())
        {
            MatchSpanStyleProperty(sourceSpan, destinationStyle, Span.FontFamilyProperty);
            MatchSpanStyleProperty(sourceSpan, destinationStyle, Span.FontSizeProperty);
            MatchSpanStyleProperty(sourceSpan, destinationStyle, Span.ThemeFontFamilyProperty);

            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.BaselineAlignmentProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.FontStyleProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.FontWeightProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.ForeColorProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.HighlightColorProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.StrikethroughProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.ThemeForeColorProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.ThemeForeColorShadeProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.ThemeForeColorTintProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.ThemeUnderlineColorProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.ThemeUnderlineColorShadeProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.ThemeUnderlineColorTintProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.UnderlineColorProperty);
            MatchEmphasisSpanStyleProperty(sourceSpan, destinationStyle, Span.UnderlineDecorationProperty);
        }
    }

    /// <summary>
    /// Copies the destination's value only when the destination sets it locally and the span does
    /// not, so local emphasis on the span survives.
    /// </summary>
    private static void MatchEmphasisSpanStyleProperty<T>(Span source, StyleDefinition destinationStyle, StylePropertyDefinition<T, SpanProperties> propertyDefinition)
    {
        if (source.GetStyleProperty(propertyDefinition) is StyleProperty<T, SpanProperties> property)
        {
            if (destinationStyle.GetProperty(propertyDefinition) is StyleProperty<T, SpanProperties> destinationProperty)
            {
                if (property.ValueSource != RadValueSource.Local &&
                    destinationProperty.ValueSource == RadValueSource.Local)
                {
                    var value1 = destinationProperty.GetValueOrDefault();
                    property.SetValue(value1);
                }
            }
        }
    }

    /// <summary>
    /// A local destination value overwrites the span's value even when the span set it locally.
    /// When the destination has no local value, only a non-local span value is cleared, and a local
    /// one is kept.
    /// </summary>
    private static void MatchSpanStyleProperty<T>(Span source, StyleDefinition destinationStyle, StylePropertyDefinition<T, SpanProperties> propertyDefinition)
    {
        if (source.GetStyleProperty(propertyDefinition) is StyleProperty<T, SpanProperties> property)
        {
            if (destinationStyle.GetProperty(propertyDefinition) is StyleProperty<T, SpanProperties> destinationProperty)
            {
                if (destinationProperty.ValueSource == RadValueSource.Local)
                {
                    var value1 = destinationProperty.GetValueOrDefault();
                    property.SetValue(value1);
                }
                else
                {
                    if (property.ValueSource != RadValueSource.Local)
                    {
                        property.ClearValue();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every span takes each listed value that inheritFrom sets locally, overwriting the span's
    /// own; properties that inheritFrom does not set locally are left as they are.
    /// </summary>
    public static void InheritSpanStylePropertiesFromStyleDefinition(this RadDocument document, StyleDefinition inheritFrom)
    {
        foreach (Span span in document.EnumerateChildrenOfType<Span>())
        {
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.BaselineAlignmentProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.FontFamilyProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.FontSizeProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.FontStyleProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.FontWeightProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.ForeColorProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.HighlightColorProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.StrikethroughProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.ThemeFontFamilyProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.ThemeForeColorProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.ThemeForeColorShadeProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.ThemeForeColorTintProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.ThemeUnderlineColorProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.ThemeUnderlineColorShadeProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.ThemeUnderlineColorTintProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.UnderlineColorProperty);
            InheritSpanStylePropertyFromStyleDefinition(span, inheritFrom, Span.UnderlineDecorationProperty);
        }
    }

    private static void InheritSpanStylePropertyFromStyleDefinition<T>(Span span, StyleDefinition inheritFrom, StylePropertyDefinition<T, SpanProperties> propertyDefinition)
    {
        if (span.GetStyleProperty(propertyDefinition) is StyleProperty<T, SpanProperties> sprop)
        {
            if (inheritFrom.GetProperty(propertyDefinition) is StyleProperty<T, SpanProperties> fprop)
            {
                if (fprop.ValueSource == RadValueSource.Local)
                {
                    sprop.SetValue(fprop.GetValue());
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Concatenates the text of the paragraph's direct Span inlines only. Other inlines are
    /// skipped, and ¶ and ¬ are not turned into line breaks here.
    /// </summary>
    public static string GetText(this Paragraph paragraph)
    {
        var builder = new StringBuilder();
        foreach (Span inlineText in paragraph.Inlines.OfType<Span>())
        {
            builder.Append(inlineText.Text);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Any span with a non-empty Text counts, including one that holds only whitespace.
    /// </summary>
    public static bool ContainsText(this Paragraph paragraph)
    {
        foreach (Span inlineText in paragraph.Inlines.OfType<Span>())
        {
            if (!string.IsNullOrEmpty(inlineText.Text))
            {
                return true;
            }
        }
        return false;
    }

    public static ListNumberingFormat? GetListNumberingFormatting(this RadDocument document, int paragraphListId)
    {
        // Reports the numbering format of the list style's first level, whatever level the
        // paragraph uses. The result is null when no list has this id.
        ListNumberingFormat? retval = null;
        var documentList = document.ListManager.GetDocumentListById(paragraphListId);
        if (documentList != null)
        {
            var list = documentList.Style.Levels.First();
            retval = list.NumberingFormat;
        }
        return retval;
    }

    public static bool IsParagraphEndParagraph(this Paragraph paragraph)
    {
        // True only when the paragraph's first layout box is also its last one.
        if (paragraph.Inlines.First != null && paragraph.Inlines.First.FirstLayoutBox == paragraph.Inlines.Last.LastLayoutBox)
        {
            // The single box must also be a paragraph-end formatting symbol, so only a paragraph
            // whose lone layout box is its end mark qualifies.
            if (paragraph.Inlines.First.FirstLayoutBox is FormattingSymbolLayoutBox symbol)
            {
                return symbol.IsParagraphEnd;
            }
        }
        return false;
    }

    public static RadDocument CreateMediumCopy(this RadDocument document)
    {
        // Exports to XAML and imports it again, giving a separate document that shares no elements
        // with the source. Anything the XAML format does not carry is lost in the copy.
        var provider = new XamlFormatProvider();
        return provider.Import(provider.Export(document));
    }

    public static bool IsOnFirstLineOfDocument(this DocumentPosition caretPosition)
    {
        var currectDocPos = new DocumentPosition(caretPosition);
        currectDocPos.MoveToFirstPositionInDocument();
        // Compares layout Y coordinates: a caret less than 1 unit below the document's first
        // position counts as being on the first line.
        return caretPosition.Location.Y - currectDocPos.Location.Y < 1;
    }

    public static bool IsOnLastLineOfDocument(this DocumentPosition caretPosition)
    {
        var currectDocPos = new DocumentPosition(caretPosition);
        currectDocPos.MoveToLastPositionInDocument();
        // The last position lying less than 1 unit below the caret counts as the caret being on
        // the last line.
        return currectDocPos.Location.Y - caretPosition.Location.Y < 1;
    }

    public static void CopyLocalPropertiesFromStyle(this Paragraph paragraph, StyleDefinition style)
    {
        if (style != null)
        {
            // using the value of the !StyleDefinition! instead of this paragraph is insidious
            // to copy from, but that's the style we employed
            var stylePropTextAlignment = style.GetPropertyValue(Paragraph.TextAlignmentProperty) as System.Nullable<Telerik.Windows.Documents.Layout.RadTextAlignment>;

            // (here's where it gets insidious) don't copy from the paragraph value
            // rather, we directly compare against the style from the document
            // so we return early if the document has the same value
            var stylePropTextAlignment2 = paragraph.GetRootDocument()?.Style?.GetPropertyValue(Paragraph.TextAlignmentProperty) as System.Nullable<Telerik.Windows.Documents.Layout.RadTextAlignment>;
            // Alignment is copied only when the style gives one and it differs from the document
            // style's value, so a value equal to the document default is left to inheritance.
            if (stylePropTextAlignment != null && stylePropTextAlignment != stylePropTextAlignment2)
            {
                paragraph.TextAlignment = stylePropTextAlignment!.Value;
            }
            System.Nullable<double> stylePropLeftIndent = style.GetPropertyValue(Paragraph.LeftIndentProperty) as System.Nullable<double>;

            System.Nullable<double> stylePropLeftIndent2 = paragraph.GetRootDocument()?.Style?.GetPropertyValue(Paragraph.LeftIndentProperty) as System.Nullable<double>;
            // Left indent follows the same rule as alignment and must also be positive, so a zero
            // or negative indent in the style is never applied.
            if (stylePropLeftIndent != null && stylePropLeftIndent != stylePropLeftIndent2)
            {
                if (stylePropLeftIndent > 0)
                {
                    paragraph.LeftIndent = stylePropLeftIndent!.Value;
                }
            }
            // Spacing after and spacing before are copied only when positive; a zero in the style
            // never overrides the paragraph's spacing.
            if (style.ParagraphProperties.SpacingAfter > 0)
            {
                paragraph.SpacingAfter = style.ParagraphProperties.SpacingAfter;
            }
            if (style.ParagraphProperties.SpacingBefore > 0)
            {
                paragraph.SpacingBefore = style.ParagraphProperties.SpacingBefore;
            }
        }
    }

    public static RadVoiceFragment GetVoiceFragment(this Span span)
    {
        // The span's Tag must match VOICE_BOOKMARK_REGEX, and its "start" and "end" groups must
        // parse as ints; otherwise the span has no voice fragment and null is returned.
        if (!string.IsNullOrWhiteSpace(span.Tag))
        {
            var match = RadVoiceFragment.VOICE_BOOKMARK_REGEX.Match(span.Tag);
            if (match.Success &&
                int.TryParse(match.Groups["start"].Value, out int start) &&
                int.TryParse(match.Groups["end"].Value, out int end))
            {
                return new(span, start, end);
            }
        }
        return null;
    }

    public static void RemoveAllVoiceFragments(this RadDocument document)
    {
        // Removes every match of the voice pattern from each non-blank Tag and keeps the rest of
        // the Tag; a Tag made only of the pattern ends up as an empty string.
        foreach (var span in document.EnumerateChildrenOfType<Span>())
        {
            if (!string.IsNullOrWhiteSpace(span.Tag))
            {
                span.Tag = RadVoiceFragment.VOICE_BOOKMARK_REGEX.Replace(span.Tag, string.Empty);
            }
        }
    }

    /// <summary>
    /// Steps a position handler offset times from the box's start, then places position at the
    /// resulting point. When the handler cannot move further, the step instead moves to the next
    /// inline box's handler and its first position. That jump uses up one step, and if there is no
    /// next box the step passes without moving.
    /// </summary>
    public static void MoveToOffsetFromLayoutBoxStart(this DocumentPosition position, LayoutBox box, int offset)
    {
        var doc = box.GetRootDocument();
        var handler = box.GetPositionHandler();
        for (var i = 0; i < offset; ++i)
        {
            if (handler.CanMoveToNext)
            {
                handler.MoveToNext();
            }
            else
            {
                var pos = new DocumentPosition(doc);
                if (handler.Box is InlineLayoutBox ib)
                {
                    pos.MoveToInline(ib, 0);
                }
                else
                {
                    pos.SetPosition(handler.Location);
                }
                if (pos.GetNextInlineBox()?.GetPositionHandler() is PositionHandler newHandler)
                {
                    if (newHandler.CanMoveToPrevious || newHandler.CanMoveToNext)
                    {
                        newHandler.MoveToFirst();
                    }
                    handler = newHandler;
                }
            }
        }
        // The position is only set when the handler can report a location that differs from the
        // current one.
        if (handler.TryGetLocation(out var location) && position.Location != location)
        {
            var x = handler.Location.X - 0.1f; // x must be slightly before last position of last glyph in a paragraph; otherwise, it's identical to current position when reaching end of current paragraph and beginning of next isn't yet reached
            // The box's vertical centre keeps the point on that box's line.
            var y = handler.Box.BoundingRectangle.Center.Y;
            position.SetPosition(new PointF(x, y));
        }
    }

    /// <summary>
    /// Reading Location can throw NullReferenceException; that case is reported as false with
    /// PointF.Empty, and any other exception propagates.
    /// </summary>
    public static bool TryGetLocation(this PositionHandler positionHandler, out PointF location)
    {
        try
        {
            location = positionHandler.Location;
            return true;
        }
        catch (NullReferenceException)
        {
            location = PointF.Empty;
        }

        return false;
    }

    public static bool ContainsPosition(this DocumentSelection selection, DocumentPosition position)
    {
        // An empty selection contains nothing. Otherwise a position on either end of any range
        // counts as inside.
        if (selection.IsEmpty)
        {
            return false;
        }
        foreach (var range in selection.Ranges)
        {
            if (range.StartPosition <= position && range.EndPosition >= position)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts the span-box steps between two positions. Each step toward fromPosition that lands in
    /// a span box counts one, and steps landing elsewhere are not counted. The sign is negative
    /// when position lies before fromPosition; for example, three text steps short of it gives -3.
    /// </summary>
    public static int GetSpanOffsetFromPosition(this DocumentPosition position, DocumentPosition fromPosition)
    {
        int retval = 0;
        // DocumentPosition is disposable; the copy walks so the caller's position stays put.
        using var pos = new DocumentPosition(position);
        if (pos < fromPosition)
        {
            while (pos < fromPosition && pos.MoveToNext())
            {
                if (pos.GetCurrentSpanBox() != null)
                {
                    --retval;
                }
            }
        }
        else if (pos > fromPosition)
        {
            while (pos > fromPosition && pos.MoveToPrevious())
            {
                if (pos.GetCurrentSpanBox() != null)
                {
                    ++retval;
                }
            }
        }
        return retval;
    }

    public static void MoveToSpanOffsetFromPosition(this DocumentPosition position, DocumentPosition fromPosition, int offset)
    {
        using var pos = new DocumentPosition(fromPosition);
        int count = 0;
        var span = pos.GetCurrentSpanBox();
        // Going forward, the step counts when the position it leaves was in a span box. Going
        // backward, it counts when the position it lands on is. A walk also ends early when the
        // position cannot move.
        if (offset > 0)
        {
            while (count < offset && pos.MoveToNext())
            {
                if (span != null)
                {
                    ++count;
                }
                span = pos.GetCurrentSpanBox();
            }
        }
        else if (offset < 0)
        {
            while (count > offset && pos.MoveToPrevious())
            {
                span = pos.GetCurrentSpanBox();
                if (span != null)
                {
                    --count;
                }
            }
        }
        // The final placement depends on the box found: a span box is entered at the same char
        // index, another box is hit by a point at its vertical centre, and with no box the
        // position is copied as is.
        var box = pos.GetCurrentInlineBox();
        if (box is SpanLayoutBox spanBox)
        {
            var spanOffset = pos.GetIndexInCurrentSpanBox();
            position.MoveToInline(box, spanOffset);
        }
        else if (box != null)
        {
            var x = pos.Location.X;
            var y = box.BoundingRectangle.Center.Y;
            position.SetPosition(new PointF(x, y));
        }
        else
        {
            position.MoveToPosition(pos);
        }
    }

    /// <summary>
    /// Reads the word around the position, starting from its word start, or from the previous word
    /// start when the position is at the paragraph's end. The result is the word with trailing
    /// whitespace trimmed.
    /// </summary>
    public static string GetCurrentWord(this DocumentPosition documentPosition, RadDocument document)
    {
        var word = string.Empty;
        using var copyPos = new DocumentPosition(documentPosition);
        _ = new DocumentSelection(document);
        using var downPos = new DocumentPosition(copyPos);
        using var go2DownPos = new DocumentPosition(copyPos);
        if (copyPos.IsPositionAtParagraphEnd)
        {
            downPos.MoveToPreviousWordStart();
        }
        else
        {
            downPos.MoveToCurrentWordStart();
        }
        // Steps over a QT or hyperlink range-start marker so the walk begins on text.
        if (downPos.GetCurrentInline() is QTRangeStart || downPos.GetCurrentInline() is HyperlinkRangeStart)
        {
            downPos.MoveToNext();
        }
        var inlineText = string.Empty;
        // Appends one char at a time while it is a letter, digit or dot; keeps going while the
        // word is still empty and the position can still move.
        do
        {
            if (inlineText.Length > 0 && (char.IsLetterOrDigit(inlineText, 0) || inlineText == "."))
            {
                word += inlineText;
            }
            else
            {
                word += string.Empty;
            }
            // go2DownPos only advances when it is zero span steps away from downPos, which keeps
            // it ahead so the text between them is not empty.
            if (GetSpanOffsetFromPosition(go2DownPos, downPos) == 0)
            {
                go2DownPos.MoveToNext();
            }
            inlineText = GetTextBetweenPositions(downPos, go2DownPos);
            if (!downPos.MoveToNext())
            {
                break;
            }
        } while (IsValidLetter(inlineText) || string.IsNullOrEmpty(word));
        return word.TrimEnd();
    }

    /// <summary>
    /// Null, a space, a line break, and any string whose first char is neither a letter nor a digit
    /// (a lone "." excepted) are invalid. So "a" and "." are valid, "-" is not, and an empty string
    /// passes as valid.
    /// </summary>
    private static bool IsValidLetter(string letter)
    {
        if (letter == null)
        {
            return false;
        }

        if (letter == " " || letter == "\r\n" || letter == "\r" || letter == "\n" ||
            (letter.Length > 0 && !char.IsLetterOrDigit(letter, 0) && letter != "."))
        {
            return false;
        }

        return true;
    }
}
