/*
 * Holds encounter search criteria as three optional strings, and any criterion left unset stays
 * null.
 */
namespace Solridex.ShadowSync.Model
{
	public class EncounterSearch
	{
		public string PatientId { get; set; }
		public string PatientName { get; set; }
		public string OrderNumber { get; set; }
	}
}
