using System;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// A Benchmark KB lookup failed; the message is fit to show the user as the search status.
    /// </summary>
    public class BenchmarkKBException : Exception
    {
        public BenchmarkKBException(string message)
            : base(message)
        {
        }
    }
}
