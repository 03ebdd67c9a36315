/*
 * Describes one named entry whose content lives in either an auto-text file or a canned comment
 * file, with IsCannedComment choosing which path is active.
 */
namespace Solridex.InScribe.Subsystems.AutoText.Entities
{
    public class AutoTextFile
    {
        public string Name { get; set; }
        public string AutoTextFilePath { get; set; }
        public string CannedCommentFilePath { get; set; }
        /// <summary>
        /// Load, save and create use this path, so setting IsCannedComment changes which file they
        /// touch.
        /// </summary>
        public string CurrentFilePath
        {
            get
            {
                if (this.IsCannedComment)
                {
                    return this.CannedCommentFilePath;
                }
                else
                {
                    return this.AutoTextFilePath;
                }
            }
        }

        public bool IsCannedComment { get; set; }
    }
}
