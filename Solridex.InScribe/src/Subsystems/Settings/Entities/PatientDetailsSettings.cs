/*
 * Implements IWindowState with nullable position, size and maximized values. Nothing sets them on
 * construction, so all start null.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class PatientDetailsSettings : IWindowState
    {
        public double? Left{ get; set; }
        public double? Top { get; set; }
        public double? Height { get; set; }
        public double? Width { get; set; }
        public bool? IsMaximized { get; set; }
    }
}
