/*
 * Pairs a transcriptionist's Uri with when feedback was last viewed, which starts null.
 */
using System;

namespace Solridex.InScribe.Subsystems.Settings.Entities;

public class TranscriptionistFeedbackView
{
    public TranscriptionistFeedbackView()
    {
        FeedbackLastViewed = null;
    }

    public Uri Transcriptionist { get; set; }

    public DateTimeOffset? FeedbackLastViewed { get; set; }
}
