/*
 * Per-user client settings: a session timeout, permission flags and a preferred transcription
 * format, all nullable so an unset value stays distinguishable.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class ClientUserSettings
		: IEntity
	{
		public Uri Id{ get; set; }
		
		/// <summary>
		/// SessionTimeout is a bare int?, and no unit or range is checked here.
		/// </summary>
		public int? SessionTimeout{ get; set; }
		
		public bool? CanSaveMobilePassword{ get; set; }
		
		public bool? CanResumeMobileSession{ get; set; }
		
		public bool? CanSaveInSyncPassword{ get; set; }
		
		public bool? CanDictate{ get; set; }
		
		public bool? CanAccessSearchAll{ get; set; }
		
		public Uri PreferredTranscriptionFormat{ get; set; }
		
		public bool? RequiresAdditionalSignature{ get; set; }

        public bool? IsMultispeakerDraftScribingEnabled { get; set; }
    }
}
