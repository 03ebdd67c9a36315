/*
 * Named group of shortcuts, printed as a heading above its rows.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Reporting.Entities
{
    public class ShortcutGroupEntity
    {
        public string Display { get; set; }

        public List<ShortcutEntity> Shortcuts { get; set; }
    }
}
