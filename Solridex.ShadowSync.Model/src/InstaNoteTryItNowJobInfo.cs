/*
 * Carries a job status as a nullable integer whose codes are not defined here.
 */
namespace Solridex.ShadowSync.Model
{
    public class InstaNoteTryItNowJobInfo
    {
        public int? Status { get; set; }
    }
}
