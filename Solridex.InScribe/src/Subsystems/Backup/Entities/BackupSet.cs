/*
 * Holds a name and a file path as two settable strings.
 */
namespace Solridex.InScribe.Subsystems.Backup.Entities
{
    public class BackupSet
    {
        public string Name { get; set; }
        public string FilePath { get; set; }
    }
}
