namespace Solridex.InScribe.Subsystems.Localization.Entities
{
	/// <summary>
	/// TemplateChangeWindow resource
	/// </summary>
	public class TemplateChangeWindow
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
		/// OverwriteCommandLink
		/// </summary>
		public string OverwriteCommandLink { get; set; }

		/// <summary>
		/// OverwriteCommandNote
		/// </summary>
		public string OverwriteCommandNote { get; set; }

		/// <summary>
		/// InsertCommandLink
		/// </summary>
		public string InsertCommandLink { get; set; }

		/// <summary>
		/// InsertCommandNote
		/// </summary>
		public string InsertCommandNote { get; set; }

		/// <summary>
		/// KeepCommandLink
		/// </summary>
		public string KeepCommandLink { get; set; }

		/// <summary>
		/// KeepCommandNote
		/// </summary>
		public string KeepCommandNote { get; set; }

		#endregion
	}
}
