/*
 * Plain data holder for a client's patient letter: a name plus Uri references to the letter and
 * its document type, with no behaviour or validation.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class ClientPatientLetter
		: IEntity
	{
		public Uri Id{ get; set; }
		
		public string Name{ get; set; }
		
		public Uri DocumentType{ get; set; }
		
		public Uri DocumentTypeURL{ get; set; }
		
		public Uri PatientLetterURL{ get; set; }
	}
}
