/*
 * Stores a window's position, size and maximized state through IWindowState; every value starts
 * null.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities;

public class TranscriptionPoolSettings : IWindowState
{
    public double? Left { get; set; }

    public double? Top { get; set; }

    public double? Height { get; set; }

    public double? Width { get; set; }

    public bool? IsMaximized { get; set; }
}
