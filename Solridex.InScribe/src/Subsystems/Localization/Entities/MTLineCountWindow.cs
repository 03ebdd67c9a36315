namespace Solridex.InScribe.Subsystems.Localization.Entities;

/// <summary>
/// MTLineCountWindow resource
/// </summary>
public class MTLineCountWindow
{
	/// <summary>
	/// Title
	/// </summary>
	public string Title { get; set; }

	#region Line labels

	/// <summary>
	/// TotalBasicLineCountLabel
	/// </summary>
	public string TotalBasicLineCountLabel { get; set; }
	/// <summary>
	/// TotalVisibleLineCountLabel
	/// </summary>
	public string TotalVisibleLineCountLabel { get; set; }
	/// <summary>
	/// TotalStandardLineCountLabel
	/// </summary>
	public string TotalStandardLineCountLabel { get; set; }
	/// <summary>
	/// StandardLineCountLabel
	/// </summary>
	public string StandardLineCountLabel { get; set; }
	/// <summary>
	/// QTLineCountLabel
	/// </summary>
	public string QTLineCountLabel { get; set; }
	#endregion

	#region Button

	/// <summary>
	/// OKButton
	/// </summary>
	public string OKButton { get; set; }

	#endregion
}
