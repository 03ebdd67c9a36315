/*
 * Holds a single appointment date range.
 */
namespace Solridex.ShadowSync.Model
{
	public class UserAppointmentSearch
	{
		public DateRangeConstruct AppointmentDate { get; set; }
    }
}
