/*
 * A TraceListener that writes timestamped lines to trace.log in the application data folder and
 * keeps two rotated backups. Construction rotates the existing logs and opens the writer. If
 * trace.log cannot be opened, it falls back to a file stamped with the current time. Failures in
 * these steps are then written into whichever log opened. Each TraceEvent line carries the time,
 * the process and thread ids, the source and the event type.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using System;

namespace Solridex.InScribe;
public class InScribeTraceListener : TraceListener
{
    /// <summary>
    /// Only the parameterless constructor sets this; with the named constructor it stays null, so
    /// its lines show an empty process id.
    /// </summary>
    private string processIdString;

    private TextWriter textWriter;

    private string currentTraceFilePath;

    private string primaryBackupTraceFilePath;

    private string secondaryBackupTraceFilePath;

    public InScribeTraceListener()
    {
        processIdString = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
        CreateLogFile();
    }

    public InScribeTraceListener(string name)
    : base(name)
    {
        CreateLogFile();
    }

    private void CreateLogFile()
    {
        var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Solridex\InScribe 6");
        Directory.CreateDirectory(root);
        string currentlogName = Path.Combine(root, "trace.log");
        primaryBackupTraceFilePath = Path.Combine(root, "trace_backup.log");
        secondaryBackupTraceFilePath = Path.Combine(root, "trace_backup_backup.log");
        // The fallback name is stamped to the second with yyMMdd_HHmmss and is used only if
        // trace.log cannot be opened.
        string backupName = Path.Combine(root, $"trace_{DateTime.Now:yyMMdd_HHmmss}.log");
        // Backup errors are held rather than thrown, because no writer exists yet to record them.
        Exception secondaryBackupException = null;
        Exception primaryBackupException = null;
        try
        {
            // The primary backup moves to the secondary first, so the older backup is kept before
            // the primary is overwritten.
            if (File.Exists(primaryBackupTraceFilePath))
            {
                File.Copy(primaryBackupTraceFilePath, secondaryBackupTraceFilePath, true);
            }
        }
        catch (Exception ex)
        {
            secondaryBackupException = ex;
        }

        try
        {
            if (File.Exists(currentlogName))
            {
                File.Copy(currentlogName, primaryBackupTraceFilePath, true);
            }
        }
        catch (Exception ex)
        {
            primaryBackupException = ex;
        }

        Exception creationException = null;
        try
        {
            currentTraceFilePath = currentlogName;
            // A StreamWriter opened on a path overwrites any existing trace.log, which is why it
            // is backed up first.
            textWriter = new StreamWriter(currentlogName);
        }
        catch (Exception ex)
        {
            creationException = ex;
            currentTraceFilePath = null;
            textWriter = null;
        }

        try
        {
            // A null path means the first open failed; if the fallback open also throws, the
            // exception leaves the constructor.
            if (currentTraceFilePath == null)
            {
                currentTraceFilePath = backupName;
                textWriter = new StreamWriter(backupName);
            }

            if (secondaryBackupException != null)
            {
                // Errors are written in the order they occurred through this listener's own
                // TraceEvent, so they appear at the top of the new log.
                TraceEvent(null, GetType().FullName, TraceEventType.Error, 0, "Backup Backup Failed: {0}", secondaryBackupException);
            }

            if (primaryBackupException != null)
            {
                TraceEvent(null, GetType().FullName, TraceEventType.Error, 0, "Log Backup Failed: {0}", primaryBackupException);
            }

            if (creationException != null)
            {
                TraceEvent(null, GetType().FullName, TraceEventType.Error, 0, "Log Creation Failed: {0}", creationException);
            }
        }
        catch
        {
            throw;
        }
    }

    public string CurrentTraceFilePath => currentTraceFilePath;
    public string PrimaryBackupTraceFilePath => primaryBackupTraceFilePath;
    public string SecondaryBackupTraceFilePath => secondaryBackupTraceFilePath;

    public override void Write(string message)
    {
        // Every write assumes textWriter is open, which construction guarantees by throwing
        // otherwise.
        textWriter.Write(message);
    }

    public override void WriteLine(string message)
    {
        textWriter.WriteLine(message);
    }

    public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
    {
        // Format index {4} puts the process id before the thread id, as in "1234.7".
        textWriter.WriteLine("{0:yyyy/MM/dd HH:mm:ss.fff} - {4}.{1} - {2} - {3}", DateTime.Now, Thread.CurrentThread.ManagedThreadId, source, eventType, processIdString);
    }

    public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
    {
        textWriter.WriteLine("{0:yyyy/MM/dd HH:mm:ss.fff} - {5}.{1} - {2} - {3}: {4}", DateTime.Now, Thread.CurrentThread.ManagedThreadId, source, eventType, message, processIdString);
    }

    public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
    {
        string resultMessage;
        // With null args the format string is written as is, so any braces in it are not parsed.
        if (args is not null)
        {
            resultMessage = string.Format(format, args);
        }
        else
        {
            resultMessage = format;
        }

        textWriter.WriteLine("{0:yyyy/MM/dd HH:mm:ss.fff} - {5}.{1} - {2} - {3}: {4}", DateTime.Now, Thread.CurrentThread.ManagedThreadId, source, eventType, resultMessage, processIdString);
    }

    public override void Close()
    {
        textWriter.Close();
        base.Close();
    }

    public override void Flush()
    {
        // The StreamWriter buffers lines, so they may not reach disk until Flush or Close.
        textWriter.Flush();
        base.Flush();
    }
}
