namespace Solridex.InScribe.Subsystems.Localization.Entities
{
	/// <summary>
	/// TranscriptionFormatChangeWindow resource
	/// </summary>
	public class TranscriptionFormatChangeWindow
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
		/// ChangeFormatCommandLink
		/// </summary>
		public string ChangeFormatCommandLink { get; set; }

		/// <summary>
		/// ChangeFormatCommandNote
		/// </summary>
		public string ChangeFormatCommandNote { get; set; }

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
}
