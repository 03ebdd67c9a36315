/*
 * Sets up one shared logging factory that writes to the console, to debug output and to trace.log
 * in the user's application data folder, configured from the FileLogger section of
 * appsettings.json. A static field initializer builds it the first time the class is used, after
 * rotating older logs into two backup files. GetLogger hands out a TraceSource wrapper over a
 * logger from that factory.
 */
using System;
using System.IO;
using Solridex.InScribe.Logger;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Solridex.InScribe;
public static class InScribeLoggerFactory
{
    private static TraceSource traceSource;
    private static string currentTraceFilePath;
    private static string primaryBackupTraceFilePath;
    private static string secondaryBackupTraceFilePath;

    private static ILoggerFactory InitializeLoggerFacotry()
    {
        BuildLogFilePath();
        IConfiguration configuration = GetConfiguration();
        var loggerFactory = LoggerFactory.Create(builder =>
        {
            builder.AddConsole()
                   .AddDebug()
                   .AddConfiguration(configuration.GetSection("Logging").GetSection("FileLogger")) // Add the configuration section here
                   .AddFileLogger(options => options.LogFilePath = currentTraceFilePath);

        });

        return loggerFactory;
    }
    /// <summary>
    /// The first call creates and caches the TraceSource, so every later call returns that same
    /// instance and ignores its name argument.
    /// </summary>
    public static TraceSource GetLogger(string name) => traceSource ??= new TraceSource(loggerFactory.CreateLogger(name), name);

    private static IConfiguration GetConfiguration()
    {
        // appsettings.json is required next to the executable; if it is missing, building fails
        // and so does the static initializer.
        return new ConfigurationBuilder()
            .SetBasePath(Path.Combine(AppContext.BaseDirectory))
            .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true)
            .Build();
    }

    /// <summary>
    /// The path fields above have no initializers, so the values that BuildLogFilePath assigns
    /// during this initializer are kept.
    /// </summary>
    private static ILoggerFactory loggerFactory = InitializeLoggerFacotry();
    public static string CurrentTraceFilePath => currentTraceFilePath;
    public static string PrimaryBackupTraceFilePath => primaryBackupTraceFilePath;
    public static string SecondaryBackupTraceFilePath => secondaryBackupTraceFilePath;

    private static void BuildLogFilePath()
    {
        var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Solridex\InScribe 6");
        Directory.CreateDirectory(root);
        currentTraceFilePath = Path.Combine(root, "trace.log");
        primaryBackupTraceFilePath = Path.Combine(root, "trace_backup.log");
        secondaryBackupTraceFilePath = Path.Combine(root, "trace_backup_backup.log");
        // Rotation goes oldest first: the primary backup is copied over the secondary before
        // trace.log overwrites the primary, or the older backup would be lost.
        if (File.Exists(primaryBackupTraceFilePath))
        {
            File.Copy(primaryBackupTraceFilePath, secondaryBackupTraceFilePath, true);
        }

        if (File.Exists(currentTraceFilePath))
        {
            File.Copy(currentTraceFilePath, primaryBackupTraceFilePath, true);
        }
    }
}
