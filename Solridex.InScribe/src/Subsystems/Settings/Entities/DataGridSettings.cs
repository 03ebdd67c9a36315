/*
 * Stores a data grid's column list and its sort column and direction. The constructor creates an
 * empty column list, so Columns is never null on a new instance.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class DataGridSettings
    {
        public DataGridSettings()
        {
            Columns = new List<DataGridColumnSettings>();
        }

        public List<DataGridColumnSettings> Columns { get; set; }

        public string SortColumnId { get; set; }

        public bool IsSortDescending { get; set; }
    }
}
