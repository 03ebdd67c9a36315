/*
 * Pairs a data grid column's string identifier with its WPF DataGridLength, which is the type WPF
 * uses for column widths.
 */
using System.Windows.Controls;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class DataGridColumnSettings
    {
        public string Id { get; set; }

        public DataGridLength Length { get; set; }
    }
}
