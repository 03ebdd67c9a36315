namespace Solridex.InScribe.Subsystems.Localization.Entities;

/// <summary>
/// OptionsWindow resource
/// </summary>
public class OptionsWindow
{
	#region Language

	/// <summary>
	/// LanguageSection
	/// </summary>
	public string LanguageSection { get; set; }
	/// <summary>
	/// LanguageLabel
	/// </summary>
	public string LanguageLabel { get; set; }
	/// <summary>
	/// LanguageChangeRestartRequired
	/// </summary>
	public string LanguageChangeRestartRequired { get; set; }
	#endregion
	/// <summary>
	/// ExistingSiteUserLicense
	/// </summary>
	public string ExistingSiteUserLicense { get; set; }
	/// <summary>
	/// InvalidBenchmarkCredentials
	/// </summary>
	public string InvalidBenchmarkCredentials { get; set; }
	/// <summary>
	/// InvalidBenchmarkCredentialsLabel
	/// </summary>
	public string InvalidBenchmarkCredentialsLabel { get; set; }
}
