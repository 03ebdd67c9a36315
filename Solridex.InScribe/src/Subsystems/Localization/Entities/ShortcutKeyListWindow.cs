namespace Solridex.InScribe.Subsystems.Localization.Entities
{
	/// <summary>
	/// ShortcutKeyListWindow resource
	/// </summary>
	public class ShortcutKeyListWindow
	{
		#region MessageBox

		/// <summary>
		/// Title
		/// </summary>
		public string Title { get; set; }
		/// <summary>
		/// CloseButtonLabel
		/// </summary>
		public string CloseButtonLabel { get; set; }
		#endregion
	}
}
