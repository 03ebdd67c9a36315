using System.Diagnostics;
using Microsoft.Extensions.Logging;

namespace Solridex.InScribe;
/// <summary>
/// The trace source InScribeLoggerFactory.GetLogger hands out: a System.Diagnostics trace source whose events
/// also go to the logger it was made with (and so to the console, debug and file loggers).
/// </summary>
public class TraceSource : System.Diagnostics.TraceSource
{
    public TraceSource(ILogger logger, string name)
        : base(name, SourceLevels.All)
    {
        Listeners.Add(new LoggerTraceListener(logger));
    }

    private sealed class LoggerTraceListener : TraceListener
    {
        private readonly ILogger logger;

        public LoggerTraceListener(ILogger logger) => this.logger = logger;

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            var level = eventType switch
            {
                TraceEventType.Critical => LogLevel.Critical,
                TraceEventType.Error => LogLevel.Error,
                TraceEventType.Warning => LogLevel.Warning,
                TraceEventType.Information => LogLevel.Information,
                _ => LogLevel.Debug,
            };
            logger.Log(level, new EventId(id), "{Source} {EventType}: {Message}", source, eventType, message);
        }

        public override void Write(string message) => logger.LogInformation("{Message}", message);

        public override void WriteLine(string message) => logger.LogInformation("{Message}", message);
    }
}
