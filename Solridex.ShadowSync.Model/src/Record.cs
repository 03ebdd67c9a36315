/*
 * Holds recording settings: start and session flags, a redirect flag, an optional maximum length,
 * and the action, callback and method strings.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Record
	{
		public bool? StartOnDialAnswer { get; set; }
		public bool? RecordSession { get; set; }
		public bool? Redirect { get; set; }
		/// <summary>
		/// No unit is stated here, and null means no limit was given.
		/// </summary>
		public int? MaxLength { get; set; }
		public string Action { get; set; }
		public string CallbackUrl { get; set; }
		/// <summary>
		/// Method names are free strings and are not checked against any fixed set.
		/// </summary>
		public string CallbackMethod { get; set; }
		public string Method { get; set; }
    }
}
