namespace Solridex.InScribe.Subsystems.Localization.Entities;
/// <summary>
/// PriorTranscriptionsWindow resource
/// </summary>
public class PriorTranscriptionsWindow
{
	/// <summary>
	/// Title
	/// </summary>
	public string Title { get; set; }

	/// <summary>
	/// CaptionLabel
	/// </summary>
	public string CaptionLabel { get; set; }
	/// <summary>
	/// PatientCheckbox
	/// </summary>
	public string PatientCheckbox { get; set; }
	/// <summary>
	/// AuthorCheckbox
	/// </summary>
	public string AuthorCheckbox { get; set; }
	/// <summary>
	/// DocumentTypeCheckBox
	/// </summary>
	public string DocumentTypeCheckBox { get; set; }
	/// <summary>
	/// TranscriptionIdTextBox
	/// </summary>
	public string TranscriptionIdTextBox { get; set; }
	/// <summary>
	/// RefreshButton
	/// </summary>
	public string RefreshButton { get; set; }
	/// <summary>
	/// ViewWithTemplateCheckBox
	/// </summary>
	public string ViewWithTemplateCheckBox { get; set; }
	/// <summary>
	/// ViewButton
	/// </summary>
	public string ViewButton{ get; set; }
	/// <summary>
	/// AppendButton
	/// </summary>
	public string AppendButton{ get; set; }
	/// <summary>
	/// UnappendButton
	/// </summary>
	public string UnappendButton { get; set; }
	/// <summary>
	/// CorrectButton
	/// </summary>
	public string CorrectButton { get; set; }
	/// <summary>
	/// CloseButton
	/// </summary>
	public string CloseButton { get; set; }
	/// <summary>
	/// ViewInNewWindowCheckBox
	/// </summary>
	public string ViewInNewWindowCheckBox { get; set; }
}
