/*
 * Holds a shared delegate type that reports progress as a count against a total.
 */
namespace Solridex.InScribe.ServiceProxy
{
    public static class ProxyDelegates
    {
        public delegate void ProgressReportDelegate(int progress, int total);
    }
}
