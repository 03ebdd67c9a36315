/*
 * Named tag for transcriptions, with its color kept as unparsed text.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class TranscriptionTag
		: IEntity
	{
		public Uri Id{ get; set; }
		
		public string Name{ get; set; }
		
		public string Color{ get; set; }
	}
}
