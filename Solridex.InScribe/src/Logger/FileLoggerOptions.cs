/*
 * Carries the log file path set through the AddFileLogger options delegate.
 */
namespace Solridex.InScribe.Logger
{
    public class FileLoggerOptions
    {
        public string LogFilePath { get; set; }
    }
}
