using System;
using System.Collections.Generic;
using Solridex.InScribe.ServiceProxy.Containers;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>How an artifact (patient, appointment, order) search is shown to the user.</summary>
    [Flags]
    public enum ArtifactSearchOptions
    {
        None = 0,
        /// <summary>Opens the search window before the first search runs.</summary>
        ShowWindowBeforeSearching = 1,
        ShowRemoveAllButton = 2,
        ShowGoBackButton = 4,
        HideSearchButton = 8,
        /// <summary>Shows the window even when the search found nothing.</summary>
        ShowEmptyResults = 16,
        /// <summary>Shows the window even when the search found exactly one row.</summary>
        ShowSingleResult = 32,
        AllowMultipleSelections = 64,
    }

    /// <summary>How selected artifacts are written into the job.</summary>
    [Flags]
    public enum ArtifactApplyOptions
    {
        None = 0,
        /// <summary>A patient row carrying appointment fields applies them as the appointment too.</summary>
        ApplyDenormalizedAppointment = 1,
        /// <summary>Every artifact field is written to the job, not only the empty ones.</summary>
        UpdateAllArtifactFieldsOnApply = 2,
    }

    /// <summary>What an artifact search ended with: the chosen rows (null for none), or how it was left.</summary>
    public class ArtifactSearchResult
    {
        public IEnumerable<HeaderConfigurationSearchRowContainer> Rows { get; set; }

        public bool DidNotFindResult { get; set; }

        public bool DidUserGoBack { get; set; }
    }
}
