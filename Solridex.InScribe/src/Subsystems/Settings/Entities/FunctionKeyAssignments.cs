/*
 * Holds one string for each function key from F1 through F12, twelve in all. Because there is no
 * constructor, every key's value starts null until it is assigned.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class FunctionKeyAssignments
    {
        public string F1 { get; set; }
        public string F2 { get; set; }
        public string F3 { get; set; }
        public string F4 { get; set; }
        public string F5 { get; set; }
        public string F6 { get; set; }
        public string F7 { get; set; }
        public string F8 { get; set; }
        public string F9 { get; set; }
        public string F10 { get; set; }
        public string F11 { get; set; }
        public string F12 { get; set; }
    }
}
