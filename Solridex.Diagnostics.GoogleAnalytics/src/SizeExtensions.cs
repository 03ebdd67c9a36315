/*
 * Formats a size as width x height, so 1920 by 1080 becomes 1920x1080, the form used for sr and
 * vp.
 */
using System.Drawing;


namespace Solridex.Diagnostics.GoogleAnalytics
{
    static class SizeExtensions
    {
        public static string GetParameterString(this Size size) => $"{size.Width}x{size.Height}";
    }
}
