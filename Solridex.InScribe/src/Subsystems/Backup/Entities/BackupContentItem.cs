/*
 * One backup entry, holding a Uri identifier and a name.
 */
namespace Solridex.InScribe.Subsystems.Backup.Entities
{
    public class BackupContentItem
    {
        public Uri Id { get; set; }
        public string Name { get; set; }
    }
}
