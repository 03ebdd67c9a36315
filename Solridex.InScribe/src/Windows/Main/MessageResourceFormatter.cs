using System.Globalization;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Fills a localized message's numbered placeholders ({0}, {1}, ...) with the given values.
    /// </summary>
    public static class MessageResourceFormatter
    {
        public static string FormatMessage(string message, params object[] args) =>
            message == null ? null : string.Format(CultureInfo.CurrentCulture, message, args);
    }
}
