/*
 * Creates one FileLogger on the first CreateLogger call and returns that same instance for every
 * category name, so all categories write to a single log file.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Solridex.InScribe.Logger
{
    /// <summary>
    /// Hands out one FileLogger writing to FileLoggerOptions.LogFilePath; disposing the provider closes the file.
    /// </summary>
    public class FileLoggerProvider : ILoggerProvider
    {
        private readonly FileLoggerOptions options;
        private FileLogger logger;

        public FileLoggerProvider(IOptions<FileLoggerOptions> options)
        {
            this.options = options.Value;
        }

        public ILogger CreateLogger(string categoryName)
        {
            if (logger == null)
            {
                logger = new FileLogger(this);
                logger.CreateLogFile(options.LogFilePath);
            }

            return logger;
        }

        /// <summary>
        /// Closes the file only if a logger was created; if CreateLogger was never called, nothing
        /// was opened.
        /// </summary>
        public void Dispose()
        {
            logger?.Close();
        }
    }
}
