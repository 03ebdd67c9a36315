using System.Windows;

namespace Solridex.Editor.TelerikEx.Utils;

public static class PointExtensions
{
    /// <summary>
    /// True when the point lies on the virtual screen, the area that spans all monitors.
    /// </summary>
    public static bool IsWithinScreenBounds(this Point point)
    {
        var screen = new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop,
            SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
        return screen.Contains(point);
    }
}
