/*
 * Stores a window's placement through IWindowState, along with the sizes of its panels and list
 * columns. Every value is nullable, so anything not yet saved stays null. Only IsMaximized gets a
 * value in the constructor.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities;

public class WindowConfiguration : IWindowState
{
    public WindowConfiguration()
    {
        // Starts as not maximized, while Left, Top, Height and Width stay null until a placement
        // is saved.
        IsMaximized = false;
    }

    public double? Left { get; set; }

    public double? Top { get; set; }

    public double? Height { get; set; }

    public double? Width { get; set; }

    public bool? IsMaximized { get; set; }

    public bool? ShowDiscreteData { get; set; }

    public bool? MaximizeEditor { get; set; }

    /// <summary>
    /// Panel sizes follow, each stored separately and null until set.
    /// </summary>
    public double? DemographicsColumnWidth { get; set; }

    public double? DemographicsLabelsColumnWidth { get; set; }

    public double? AvailableJobsHeight { get; set; }

    public double? AdditionalPanelsHeight { get; set; }

    public double? OrdersPanelHeight { get; set; }

    public double? AssociatesPanelWidth { get; set; }

    public double? AuthorizersPanelWidth { get; set; }

    public double? CommentTagsPanelWidth { get; set; }

    public double? CommentsPanelWidth { get; set; }

    public double? WaveformPanelHeight { get; set; }

    /// <summary>
    /// Each list column's width is stored separately, from priority through date queued, and is
    /// null until set.
    /// </summary>
    public double? PriorityColumnWidth { get; set; }

    public double? TIDColumnWidth { get; set; }

    public double? ClientColumnWidth { get; set; }

    public double? DocumentTypeColumnWidth { get; set; }

    public double? AuthorColumnWidth { get; set; }

    public double? LocationColumnWidth { get; set; }

    public double? DateDictatedColumnWidth { get; set; }

    public double? DictationLengthColumnWidth { get; set; }

    public double? DueDateColumnWidth { get; set; }

    public double? StatusColumnWidth { get; set; }

    public double? LessonNameColumnWidth { get; set; }

    public double? LessonTopicColumnWidth { get; set; }

    /// <summary>
    /// The last column width; adding a column needs a new property like this one.
    /// </summary>
    public double? DateQueuedColumnWidth { get; set; }

}
