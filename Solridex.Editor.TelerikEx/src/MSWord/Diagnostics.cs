namespace Solridex.Editor.TelerikEx.MSWord
{
    /// <summary>
    /// Debug output for the Word interop code: a line on the attached debugger's output.
    /// </summary>
    internal static class Diagnostics
    {
        public static void OutputLine(string message) => System.Diagnostics.Debug.WriteLine(message);
    }
}
