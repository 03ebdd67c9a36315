namespace Solridex.InScribe.Subsystems.Localization.Entities;

/// <summary>
/// TranscriptionPreviewWindow resource
/// </summary>
public class TranscriptionPreviewWindow
{
	/// <summary>
	/// Title
	/// </summary>
	public string Title { get; set; }


	#region Refresh

	/// <summary>
	/// RefreshStatus
	/// </summary>
	public string RefreshStatus { get; set; }
	/// <summary>
	/// RefreshComplete
	/// </summary>
	public string RefreshComplete { get; set; }
	/// <summary>
	/// RefreshFailed
	/// </summary>
	public string RefreshFailed { get; set; }

	/// <summary>
	/// RefreshButton
	/// </summary>
	public string RefreshButton { get; set; }

	/// <summary>
	/// CloseButton
	/// </summary>
	public string CloseButton { get; set; }
	#endregion
}
