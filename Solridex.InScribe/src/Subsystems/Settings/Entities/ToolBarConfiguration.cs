/*
 * Nullable show flags for the editor, demographics, ratings, lists and status bar; the constructor
 * turns each one on.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities;

public class ToolBarConfiguration
{
    public ToolBarConfiguration()
    {
        ShowEditor = true;
        ShowDemographics = true;
        ShowRatings = true;
        ShowLists = true;
        ShowStatusBar = true;
    }

    public bool? ShowEditor { get; set; }

    public bool? ShowDemographics { get; set; }

    public bool? ShowRatings { get; set; }

    public bool? ShowLists { get; set; }

    public bool? ShowStatusBar { get; set; }
}
