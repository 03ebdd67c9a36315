/*
 * Document template as one user sees it, keyed by Description, with note text, its last update
 * time, character counts and Uri links to user, document type, location, media and the template.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class ClientUserDocumentTemplate
		: IEntity, IMTNotesTemplate
	{
		public Uri Id{ get; set; }
		
		public string Description{ get; set; }
		
		public bool? CanDismiss{ get; set; }
		
		public string MTNotes{ get; set; }
		
		public DateTimeOffset? LastMTNotesUpdate{ get; set; }
		
		public int? VisibleCharacters{ get; set; }
		
		public int? NonVisibleCharacters{ get; set; }
				
		public int? TemplateVisibleCharacters{ get; set; }
		
		public int? TemplateNonVisibleCharacters{ get; set; }				

		public Uri User{ get; set; }
		
		public Uri DocumentType{ get; set; }
		
		public Uri Location{ get; set; }
		
		public Uri DocumentTemplateURL{ get; set; }
		
		public Uri EditMediaURL{ get; set; }
		
		public Uri UserURL{ get; set; }
		
		public Uri DocumentTypeURL{ get; set; }
		
		public Uri LocationURL{ get; set; }
		
		/// <summary>
		/// CDAOptionsURL exists only on this template class and not on the dictation template.
		/// </summary>
		public Uri CDAOptionsURL{ get; set; }
	}
}
