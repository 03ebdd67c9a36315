// Stands for the Microsoft.AppCenter analytics/crash service SDK (not served). A plain stand-in:
// starting it, tracking events and tracking errors record nothing and send nothing.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public enum LogLevel
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        None,
    }

    public static class AppCenter
    {
        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;

        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
        }
    }
}
