/*
 * Logger that writes each enabled entry as one line to a file that CreateLogFile opens.
 * CreateLogFile must therefore run before Log. A lock serializes writes, and AutoFlush pushes each
 * line to disk as it is written.
 */
using Microsoft.Extensions.Logging;
using System;
using System.IO;

namespace Solridex.InScribe.Logger
{
    class FileLogger : ILogger
    {
        public readonly FileLoggerProvider loggerProvider;
        private StreamWriter streamWriter;
        private readonly object writeLock = new object();
        public FileLogger(FileLoggerProvider fileLoggerProvider)
        {
            loggerProvider = fileLoggerProvider;
        }

        public void CreateLogFile(string logFilePath)
        {
            // Opening a new path replaces the writer reference. Close only acts on the most recent
            // writer.
            streamWriter = new StreamWriter(logFilePath);
            streamWriter.AutoFlush = true;
        }

        #region not in use
        public IDisposable BeginScope<TState>(TState state)
        {
            return null;
        }
        #endregion

        public bool IsEnabled(LogLevel logLevel)
        {
            // Every level except None counts as enabled.
            return logLevel != LogLevel.None;
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            if (IsEnabled(logLevel))
            {
                // The line is the formatted message, a hyphen, then the exception's stack trace or
                // nothing. With no exception, "Started" becomes "Started-".
                string message = string.Format("{0}-{1}", formatter(state, exception), exception?.StackTrace ?? "");
                lock (writeLock)
                {
                    streamWriter.WriteLine(message);
                }
            }
        }

        internal void Close()
        {
            // The null check lets Close be called when no log file was ever created.
            if(streamWriter != null)
            {
                streamWriter.Close();
            }
        }
    }
}
