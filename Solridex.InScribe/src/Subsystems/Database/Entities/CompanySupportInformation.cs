/*
 * Support details for a company: license text, system name, a help-desk phone number and a Uri to
 * support notes.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class CompanySupportInformation
		: IEntity
	{
		public Uri Id{ get; set; }
		
		public string LicenseDescription{ get; set; }
		
		public string SystemName{ get; set; }
		
		public Uri InScribeSupportNotesURL{ get; set; }
		
		public string HelpDeskPhone{ get; set; }
	}
}
