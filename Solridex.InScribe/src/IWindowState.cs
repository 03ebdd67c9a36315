/*
 * Window position, size and maximized state; each is nullable, so an unset value differs from
 * zero.
 */
namespace Solridex.InScribe
{
    public interface IWindowState
    {
        double? Left { get; set; }

        double? Top { get; set; }

        double? Height { get; set; }

        double? Width { get; set; }

        bool? IsMaximized { get; set; }
    }
}
