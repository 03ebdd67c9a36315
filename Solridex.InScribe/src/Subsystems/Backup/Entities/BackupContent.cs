/*
 * Holds the two item lists that make up the backup content.
 */
namespace Solridex.InScribe.Subsystems.Backup.Entities
{
    public class BackupContent
    {
        public List<BackupContentItem> AutoTextFiles { get; set; }
        public List<BackupContentItem> DictionaryFiles { get; set; }
    }
}
