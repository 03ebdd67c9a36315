/*
 * A workflow folder's name, its complete label and its flags, with a transcription count and Uris
 * for bracketed-field behaviour and status.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class WorkflowFolder
	{
		public string Name { get; set; }
		/// <summary>
		/// A nullable flag, so null is kept apart from false.
		/// </summary>
		public bool? CanCompleteAll { get; set; }
		public string CompleteLabel { get; set; }
        public bool? IsEnabled { get; set; }
		public bool? IsLocationBased { get; set; }
		public int? TranscriptionCount { get; set; }
		public Uri BracketedFieldBehavior { get; set; }
		public Uri Status { get; set; }
    }
}
