/*
 * Holds the login window's left and top position, height, width and maximized flag, each nullable
 * so any value may be unset.
 */
using System.Text.Json.Serialization;

namespace Solridex.InScribe.Subsystems.ConnectionSettings.Entities
{
    public class LoginWindowSettings : IWindowState
    {
        public double? Left { get; set; }
        public double? Top { get; set; }
        public double? Height { get; set; }
        public double? Width { get; set; }
        public bool? IsMaximized { get; set; }
    }
}
