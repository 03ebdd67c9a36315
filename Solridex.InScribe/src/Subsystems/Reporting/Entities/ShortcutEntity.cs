/*
 * One shortcut report row: its label, key text and highlight flag.
 */
namespace Solridex.InScribe.Subsystems.Reporting.Entities
{
    public class ShortcutEntity
    {
        public string Display { get; set; }

        public string Key { get; set; }

        public bool IsSelected { get; set; }
    }
}
