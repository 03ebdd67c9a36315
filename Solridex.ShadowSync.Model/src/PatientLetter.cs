/*
 * A named letter with a Uri id and a document-type Uri.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class PatientLetter
	{
		public Uri Id { get; set; }
		public string Name { get; set; }
		public Uri DocumentType { get; set; }
	}
}
