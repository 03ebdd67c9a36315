/*
 * Holds start and end offsets, each nullable, and nothing checks that Start comes before End.
 */
namespace Solridex.ShadowSync.Model
{
    public class DateRangeConstruct
    {
        public DateTimeOffset? Start { get; set; }
        public DateTimeOffset? End { get; set; }
    }
}
