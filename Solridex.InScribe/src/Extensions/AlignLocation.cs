/*
 * Alignment positions, with TopCenter as the only member defined.
 */
namespace Solridex.InScribe.Extensions
{
    public enum AlignLocation
    {
        TopCenter,
    }
}
