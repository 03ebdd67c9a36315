/*
 * Names the two highlight categories and maps each one to its highlight colour: light blue for
 * medical terms and light green for PHI.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Solridex.InScribe;
public static class HighlightTermTypes
{
    public const string MEDICAL = "Medical";

    public const string PHI = "PHI";

    public static readonly IReadOnlyDictionary<string, Color> HighlightColor = new Dictionary<string, Color>() { { MEDICAL, Color.FromRgb(Colors.LightBlue.R, Colors.LightBlue.G, Colors.LightBlue.B) }, { PHI, Color.FromRgb(Colors.LightGreen.R, Colors.LightGreen.G, Colors.LightGreen.B) } };
}
