/*
 * Holds a dictionary's file name, full path and whether it is compiled, filled from the path by
 * DictionarySubsystem.
 */
namespace Solridex.InScribe.Subsystems.Dictionary.Entities
{
    public class DictionaryFile
    {
        #region Public Properties

        public string Name { get; set; }
        public string FilePath { get; set; }
        public bool IsCompiledDictionary { get; set; }

        #endregion

        #region Public Constructors

        public DictionaryFile() { }
        #endregion
    }
}
