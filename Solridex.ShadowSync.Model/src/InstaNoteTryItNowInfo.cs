/*
 * Settings for offering the feature: a work type name and a learn-more link string.
 */
namespace Solridex.ShadowSync.Model
{
    public class InstaNoteTryItNowInfo
    {
        public string WorkType { get; set; }

        public string LearnMoreURL { get; set; }
    }
}
