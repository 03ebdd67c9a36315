namespace Solridex.InScribe.Subsystems.Localization.Entities;

/// <summary>
/// NewTranscriptionWindow resource
/// </summary>
public class NewTranscriptionWindow
{
	#region Status messages
	/// <summary>
	/// Status
	/// </summary>
	public string Status { get; set; }
	/// <summary>
	/// Created
	/// </summary>
	public string Created { get; set; }
	/// <summary>
	/// Cancelled
	/// </summary>
	public string Cancelled { get; set; }
	/// <summary>
	/// Error
	/// </summary>
	public string Error { get; set; }
	/// <summary>
	/// RefreshClient_Error
	/// </summary>
	public string RefreshClient_Error { get; set; }
	/// <summary>
	/// RefreshClients_Error
	/// </summary>
	public string RefreshClients_Error { get; set; }
	/// <summary>
	/// RefreshUser_Error
	/// </summary>
	public string RefreshUser_Error { get; set; }
	#endregion
}
