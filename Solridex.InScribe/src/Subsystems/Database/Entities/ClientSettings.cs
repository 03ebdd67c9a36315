/*
 * Client-wide feature switches and a preferred transcription format reference. Each is nullable,
 * so an unset value stays distinct from false.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class ClientSettings
		: IEntity
	{
		public Uri Id{ get; set; }
		
		/// <summary>
		/// The same password flags appear on ClientUserSettings, and no code here combines the two.
		/// </summary>
		public bool? CanSaveMobilePassword{ get; set; }
		
		public bool? CanSaveInSyncPassword{ get; set; }
		
		public Uri PreferredTranscriptionFormat{ get; set; }
        
        public bool? UseProblemList { get; set; }

        public bool? IsBenchmarkKBEnabled { get; set; }

        public bool? ShowCommentOnCopy { get; set; }

        public bool? MatchDocumentTypeOnAppend { get; set; }

        public bool? IsGenAIEnabled { get; set; }
    }
}
