/*
 * Describes a location by its Uri, name, code, numeric id, dictation, client and InTouch ids. It
 * also groups three parallel formatting rules, for patient ids, account numbers and order numbers,
 * and each rule has a prefix, a suffix and a padded length. This class does no formatting itself,
 * so applying these values is left to the code that reads them.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Location
	{
		public Uri Id { get; set; }
		public string Name { get; set; }
		public string Code { get; set; }
		public int? LocationId { get; set; }
		public string DictationId { get; set; }
		public string ClientCode { get; set; }
		public string InTouchId { get; set; }

		#region Patient ID Format
		/// <summary>
		/// Changing one of the three groups does not affect the other two, because each identifier
		/// kind keeps its own prefix, suffix and length.
		/// </summary>
		public string PatientIdPrefix { get; set; }
		public string PatientIdSuffix { get; set; }
		/// <summary>
		/// A null length means no padding length was given, which is different from a length of 0.
		/// </summary>
		public int? PatientIdPaddedLength { get; set; }
		#endregion  
		#region Account Number Format
		public string AccountNumberPrefix { get; set; }
		public string AccountNumberSuffix { get; set; }
		public int? AccountNumberPaddedLength { get; set; }
		#endregion
		#region Order Number Format
		public string OrderNumberPrefix { get; set; }
		public string OrderNumberSuffix { get; set; }
		public int? OrderNumberPaddedLength { get; set; }
		#endregion   
	}
}
