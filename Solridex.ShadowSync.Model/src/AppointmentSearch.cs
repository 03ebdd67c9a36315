/*
 * Wraps an Appointment used as search criteria together with a MatchAnyCriteria flag, and both may
 * be null.
 */
namespace Solridex.ShadowSync.Model
{
    public class AppointmentSearch
    {
        public bool? MatchAnyCriteria { get; set; }
        public Appointment? Criteria { get; set; }
    }
}
