namespace Solridex.InScribe.Subsystems.Localization.Entities;

/// <summary>
/// MTCharacterCountWindow resource
/// </summary>
public class MTCharacterCountWindow
{
	/// <summary>
	/// Title
	/// </summary>
	public string Title { get; set; }

	/// <summary>
	/// CountMessage
	/// </summary>
	public string CountMessage { get; set; }

	/// <summary>
	/// StandardCountLabel
	/// </summary>
	public string StandardCountLabel { get; set; }
	/// <summary>
	/// QTCountLabel
	/// </summary>
	public string QTCountLabel { get; set; }
	/// <summary>
	/// TemplateQTCountLabel
	/// </summary>
	public string TemplateQTCountLabel { get; set; }
	/// <summary>
	/// AutoTextCountLabel
	/// </summary>
	public string AutoTextCountLabel { get; set; }

	/// <summary>
	/// ShowOnCompleteCheckbox
	/// </summary>
	public string ShowOnCompleteCheckbox { get; set; }

	/// <summary>
	/// OKButton
	/// </summary>
	public string OKButton { get; set; }
}
