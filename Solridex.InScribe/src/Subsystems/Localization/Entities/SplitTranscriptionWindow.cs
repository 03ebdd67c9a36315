namespace Solridex.InScribe.Subsystems.Localization.Entities;

/// <summary>
/// SplitTranscriptionWindow
/// </summary>
public class SplitTranscriptionWindow
{
	#region MessageBox

	/// <summary>
	/// Title
	/// </summary>
	public string Title { get; set; }

	/// <summary>
	/// Heading
	/// </summary>
	public string Heading { get; set; }

	/// <summary>
	/// SplitTranscriptionCommandLink
	/// </summary>
	public string SplitTranscriptionCommandLink { get; set; }

	/// <summary>
	/// SplitTranscriptionCommandNote
	/// </summary>
	public string SplitTranscriptionCommandNote { get; set; }

	/// <summary>
	/// CancelCommandLink
	/// </summary>
	public string CancelCommandLink { get; set; }

	/// <summary>
	/// CancelCommandNote
	/// </summary>
	public string CancelCommandNote { get; set; }
	#endregion
}
