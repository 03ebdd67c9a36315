using System;

namespace Solridex.ShadowSync.Model
{
	/// <summary>
	/// A tag name with a display color string.
	/// </summary>
	public class TranscriptionTag
	{
		public Uri Id { get; set; }
		public string Name { get; set; }
		public string Color { get; set; }
    }
}
