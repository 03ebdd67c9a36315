/*
 * Describes one dictionary file by its path and three nullable flags, all unset on creation.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities;

public class DictionaryFileSettings
{
    public string FilePath { get; set; }

    public bool? IsActive { get; set; }

    public bool? IsUserDictionary { get; set; }

    public bool? IsUserDefaultDictionary { get; set; }
}
