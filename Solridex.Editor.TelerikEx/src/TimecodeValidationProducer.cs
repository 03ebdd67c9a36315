/*
 * Walks the editor's document section by section, checks its MSECTIME timecode tags and reports
 * one error at a time to a consumer, pausing until the consumer answers. WorkAsync drives the run:
 * GetSectionsToValidate splits the document into sections, and each section is checked for
 * malformed tags, then by ValidateSectionTimecodesAsync, then against the previous section for
 * gaps and against the audio length. Overlap across all sections is checked last. Each report
 * selects the offending range and awaits _taskCompletion. Continue completes it and installs a new
 * source, while Cancel completes it with _shouldContinue false so the run stops. FinishScan is
 * called however the run ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.TextSearch;

using Solridex.Editor.Common;
using Solridex.Editor.Common.Fields;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Utils;

namespace Solridex.Editor.TelerikEx
{
    internal class TimecodeValidationProducer : ITimecodeValidationProducer
    {
        /// <summary>
        /// Anchored at the start, so section content passes only when its first characters are a
        /// well-formed tag such as [MSECTIME:0].
        /// </summary>
        private static readonly Regex SECTION_START_REGEX = new Regex(@"^\[MSECTIME:[0-9]+\]");
        private static readonly Regex SECTION_END_REGEX = new Regex(@"\[MSECTIME:[0-9]+\]$");
        /// <summary>
        /// Loose pattern in which the brackets and the colon part are optional, so it also finds
        /// malformed tags like MSECTIME:abc; WorkAsync rejects those with the strict pattern below.
        /// </summary>
        private static readonly Regex ALL_MSECTIME_FIELDS_REGEX = new Regex(@"\[?MSECTIME(:\S+)?\]?");
        /// <summary>
        /// Digits-only form, also used as the search pattern in ValidateSectionTimecodesAsync, so
        /// GetTimeValueFromTimeStamp there sees only digits between ':' and ']'.
        /// </summary>
        private static readonly Regex VALID_MSECTIME_FIELDS_REGEX = new Regex(@"\[MSECTIME:[0-9]+\]");
        private TaskCompletionSource<Empty> _taskCompletion;
        private TelerikEditor _editor;
        private ITimecodeValidationConsumer _timecodeValidationConsumer;
        private readonly CancellationTokenSource _cts;
        private TimeSpan _audioLength;
        /// <summary>
        /// Cleared only by Cancel; after each await on _taskCompletion, this flag decides whether
        /// validation stops.
        /// </summary>
        private bool _shouldContinue;

        public TimecodeValidationProducer(TelerikEditor editor, ITimecodeValidationConsumer timecodeValidationConsumer, TimeSpan audioFileLength, CancellationToken token)
        {
            _editor = editor;
            _timecodeValidationConsumer = timecodeValidationConsumer;
            _audioLength = audioFileLength;
            // Linked, so cancelling the caller's token also cancels _cts, while Cancel cancels
            // _cts without touching the caller's token.
            _cts = CancellationTokenSource.CreateLinkedTokenSource(token);
        }

        private void ResetTcs()
        {
            _taskCompletion?.TrySetCanceled();
            // RunContinuationsAsynchronously keeps the awaiting validation from resuming inside
            // TrySetResult, before Continue has installed this new source.
            _taskCompletion = new TaskCompletionSource<Empty>(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        /// <summary>
        /// Called by the consumer to indicate that the next time code error can be displayed.
        /// </summary>
        public void Continue()
        {
            // Continue and Cancel dereference _taskCompletion, so they work only after WorkAsync
            // has called ResetTcs.
            _shouldContinue = true;
            _taskCompletion.TrySetResult(Empty.Value);
            ResetTcs();
        }

        /// <summary>
        /// Called by the consumer to cancel the time code validation.
        /// </summary>
        public void Cancel()
        {
            // Completing the task wakes the pending report; seeing the flag false, validation
            // returns and its finally still calls FinishScan. The source is not replaced, so any
            // later await on it finishes at once.
            _shouldContinue = false;
            _taskCompletion.TrySetResult(Empty.Value);
            _cts.Cancel();
        }

        /// <summary>
        /// Reports at most one section-level error and then returns. It fills in the start and end
        /// milliseconds from the first and last valid tags and sets SectionHasValidTimeStamps only
        /// when it runs to the end.
        /// </summary>
        private async Task ValidateSectionTimecodesAsync(TimeCodeValidationSection section)
        {
            var sectionMsecTimeRanges = _editor.GetMSecTimeFields(section.SectionStartPosition, section.SectionEndPosition, VALID_MSECTIME_FIELDS_REGEX.ToString());
            // Splits on spaces only; for example "[MSECTIME:0] hello world [MSECTIME:5000]" gives
            // 4. Sections of two words or fewer skip the missing-tag and start/end checks.
            var wordCount = section.SectionContent.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Count();

            // Stops execution if the section doesn't have any timecode -> error
            if (sectionMsecTimeRanges.Count() == 0 && wordCount > 2)
            {
                await ShowAndHighlightSectionErrorAsync(section.SectionName, section.SectionStartPosition, section.SectionEndPosition, TimeCodeValidationStatus.Missing);
                return;
            }

            // Stops execution if the section doesn't start or end with a timecode tag
            if (wordCount > 2)
            {
                if (!SECTION_START_REGEX.IsMatch(section.SectionContent))
                {
                    await ShowAndHighlightSectionErrorAsync(section.SectionName, section.SectionStartPosition, section.SectionEndPosition, TimeCodeValidationStatus.MissingSectionStartTimecode);
                    return;
                }
                else if (!SECTION_END_REGEX.IsMatch(section.SectionContent))
                {
                    await ShowAndHighlightSectionErrorAsync(section.SectionName, section.SectionStartPosition, section.SectionEndPosition, TimeCodeValidationStatus.MissingSectionEndTimecode);
                    return;
                }
            }

            if (sectionMsecTimeRanges.Count() > 0)
            {
                // For example, tags 0, 12000 and 30000 give a start of 0 and an end of 30000; with
                // no tags both stay 0.
                section.SectionStartMilliSeconds = GetTimeValueFromTimeStamp(sectionMsecTimeRanges.FirstOrDefault());
                section.SectionEndMilliSeconds = GetTimeValueFromTimeStamp(sectionMsecTimeRanges.LastOrDefault());
            }


            // For 0,1,2 timecodes, there is nothing to validate
            if (sectionMsecTimeRanges.Count() > 2)
            {
                // Each inner tag (all except first and last) must lie between the tags before and
                // after it; one that does not is highlighted, one at a time as the consumer continues.
                for (int i = 1; i < sectionMsecTimeRanges.Count() - 1; i++)
                {
                    // For example, values 1000, 5000, 3000 and 7000 flag 5000 (above its right
                    // neighbour 3000) and then 3000 (below its left neighbour 5000).
                    int timeValue = GetTimeValueFromTimeStamp(sectionMsecTimeRanges[i]);
                    if (timeValue >= GetTimeValueFromTimeStamp(sectionMsecTimeRanges[i - 1]) && timeValue <= GetTimeValueFromTimeStamp(sectionMsecTimeRanges[i + 1]))
                        continue;
                    await ShowAndHighlightSectionErrorAsync(section.SectionName, sectionMsecTimeRanges[i].StartPosition, sectionMsecTimeRanges[i].EndPosition, TimeCodeValidationStatus.TimeStampOverlap);
                    if (!_shouldContinue)
                        return;
                }
            }
            // Also reached after inner-order errors the consumer continued past, and by a short
            // section with no tags, which ends up marked valid with start and end of 0.
            section.SectionHasValidTimeStamps = true;
        }

        /// <summary>
        /// A paragraph whose GetSection() is not null is a title and starts a new section named
        /// after its spans' text. Later paragraphs add their trimmed text with no separator. Text
        /// before any title forms a section with no name.
        /// </summary>
        private IEnumerable<TimeCodeValidationSection> GetSectionsToValidate()
        {
            TimeCodeValidationSection timeCodeValidationSection = null;
            var paragraphs = _editor.Document.EnumerateChildrenOfType<Paragraph>();
            foreach (var paragraph in paragraphs)
            {
                if (paragraph.GetSection() != null)
                {
                    IEnumerable<Span> spans = paragraph.EnumerateChildrenOfType<Span>();
                    string sectionName = spans != null ? string.Join(" ", spans.Select(x => x.Text)) : string.Empty;

                    timeCodeValidationSection = new TimeCodeValidationSection { SectionName = sectionName };
                }
                else
                {
                    ParagraphRange range = new ParagraphRange(paragraph);
                    if (timeCodeValidationSection == null)
                    {
                        timeCodeValidationSection = new TimeCodeValidationSection();
                    }
                    timeCodeValidationSection.SectionContent += range.CachedText.Trim();

                    // The first content paragraph fixes the start; later paragraphs leave it
                    // unchanged.
                    if (timeCodeValidationSection.SectionStartPosition == null)
                    {
                        timeCodeValidationSection.SectionStartPosition = range.Range.StartPosition;
                    }

                    var nextParagraph = paragraph.NextSibling as Paragraph;
                    if (nextParagraph != null)
                    {
                        var nextSection = nextParagraph.GetSection();
                        // The section ends here when the next sibling paragraph is a title; a next
                        // sibling that is not a Paragraph does not end it.
                        if (nextSection != null)
                        {
                            timeCodeValidationSection.SectionEndPosition = range.Range.EndPosition;
                            yield return timeCodeValidationSection;
                        }
                    }

                    // The last paragraph of its container also ends the section, except in a table
                    // cell, where the text keeps collecting. A title with no content after it is
                    // never yielded.
                    if (paragraph.Parent is not TableCell && paragraph.NextSibling == null)
                    {
                        timeCodeValidationSection.SectionEndPosition = range.Range.EndPosition;
                        yield return timeCodeValidationSection;
                    }
                }
            }
        }

        private async Task ShowAndHighlightSectionErrorAsync(string sectionName, DocumentPosition startTextPosition, DocumentPosition endTextPosition, TimeCodeValidationStatus timeCodeValidationStatus, string overlappedWithSectionName = null)
        {
            // Puts the caret at the range end and selects start to end before the consumer is
            // told, then waits for Continue or Cancel.
            DoSelection(startTextPosition, endTextPosition);
            _timecodeValidationConsumer.ShowTimeCodeValidationError(this, timeCodeValidationStatus, sectionName);
            await _taskCompletion.Task;
        }

        private void DoSelection(DocumentPosition startTextPosition, DocumentPosition endTextPosition)
        {
            _editor.Document.CaretPosition.MoveToPosition(endTextPosition);
            _editor.Document.Selection.SetSelectionStart(startTextPosition);
            _editor.Document.Selection.AddSelectionEnd(endTextPosition);
        }

        private async Task ValidateOverlapTimecodesAsync(List<TimeCodeValidationSection> timeCodeValidationSections)
        {
            foreach (var section in timeCodeValidationSections)
            {
                // Flags a section whose start lies strictly inside another section's range; for
                // example, A 0–60000 and B 30000–90000 flags B and names A. Equal starts, or a
                // start equal to another's end, are not flagged.
                var sectionOverlap = timeCodeValidationSections.Where(x => x != section && (section.SectionStartMilliSeconds > x.SectionStartMilliSeconds && section.SectionStartMilliSeconds < x.SectionEndMilliSeconds)).FirstOrDefault();
                if (sectionOverlap != null)
                {
                    // Show validation error
                    DoSelection(section.SectionStartPosition, section.SectionEndPosition);
                    _timecodeValidationConsumer.ShowSectionOverlapValidationError(this, TimeCodeValidationStatus.SectionOverlap, section.SectionName, sectionOverlap.SectionName);
                    await _taskCompletion.Task;
                    if (!_shouldContinue)
                        return;
                }
            }
        }

        /// <summary>
        /// Called by the validator to report time code errors.
        /// </summary>
        public async Task WorkAsync()
        {
            ResetTcs();
            _shouldContinue = true;
            var timeCodeValidationSections = new List<TimeCodeValidationSection>();
            try
            {
                TimeCodeValidationSection previousSectionOfDocument = null;
                foreach (var section in GetSectionsToValidate())
                {
                    // Loose search, so malformed tags are found; each one failing the strict
                    // pattern is reported before the section's other checks.
                    var sectionMsecTimeRanges = _editor.GetMSecTimeFields(section.SectionStartPosition, section.SectionEndPosition, ALL_MSECTIME_FIELDS_REGEX.ToString());
                    foreach (var range in sectionMsecTimeRanges)
                    {
                        string timeCode = range.StartPosition.GetTextBetweenPositions(range.EndPosition);
                        if (!VALID_MSECTIME_FIELDS_REGEX.IsMatch(timeCode))
                        {
                            await ShowAndHighlightSectionErrorAsync(section.SectionName, range.StartPosition, range.EndPosition, TimeCodeValidationStatus.InvalidSectionFormat);
                            if (!_shouldContinue)
                                return;
                        }
                    }
                    await ValidateSectionTimecodesAsync(section);
                    //If something failed in validations - return
                    if (!_shouldContinue)
                    {
                        return;
                    }

                    int wordCount = section.SectionContent.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Count();

                    // A section starting at 0 ms joins gap checks only with more than two words,
                    // so a short untagged section is neither checked nor kept as the previous
                    // section.
                    bool isSectionGapValidationRequired = section.SectionStartMilliSeconds == 0 ? wordCount > 2 : true;

                    if (previousSectionOfDocument != null && previousSectionOfDocument.SectionHasValidTimeStamps && section.SectionHasValidTimeStamps)
                    {
                        // Neighbours must meet exactly: a previous end of 60000 followed by a
                        // start of 60500, or of 59500, is a gap.
                        if (isSectionGapValidationRequired && previousSectionOfDocument.SectionEndMilliSeconds != section.SectionStartMilliSeconds)
                        {
                            await ShowAndHighlightSectionErrorAsync(section.SectionName, section.SectionStartPosition, section.SectionEndPosition, TimeCodeValidationStatus.SectionGap);
                            if (!_shouldContinue)
                                return;
                        }
                    }

                    // For example, a 90 s file gives 90000 ms; a section ending at 95000 is out of
                    // bounds, while 90000 itself passes.
                    if (section.SectionStartMilliSeconds > _audioLength.TotalMilliseconds || section.SectionEndMilliSeconds > _audioLength.TotalMilliseconds)
                    {
                        await ShowAndHighlightSectionErrorAsync(section.SectionName, section.SectionStartPosition, section.SectionEndPosition, TimeCodeValidationStatus.ValueOutOfBounds);
                        if (!_shouldContinue)
                            return;
                    }

                    // A skipped section keeps the earlier one as previous, so the next section is
                    // compared with the last one that needed gap checks.
                    previousSectionOfDocument = isSectionGapValidationRequired ? section : previousSectionOfDocument;
                    timeCodeValidationSections.Add(section);
                }
                await ValidateOverlapTimecodesAsync(timeCodeValidationSections);
                //If something failed in validations - return, finish scan will be called in the finally
                if (!_shouldContinue)
                {
                    return;
                }
            }
            finally
            {
                _timecodeValidationConsumer.FinishScan();
            }
        }

        private int GetTimeValueFromTimeStamp(TextRange textRange)
        {
            string timestamp = textRange.StartPosition.GetTextBetweenPositions(textRange.EndPosition);
            var msecTimeIndex = timestamp.IndexOf(':') + 1;
            // For "[MSECTIME:12345]" the ':' is at index 9, so the value starts at 10 and runs 16
            // − 11 = 5 characters, giving 12345 without the bracket. A value above int.MaxValue
            // makes int.Parse throw.
            var timeValue = int.Parse(timestamp.Substring(msecTimeIndex, timestamp.Length - (msecTimeIndex + 1)));

            return timeValue;
        }
    }
}
