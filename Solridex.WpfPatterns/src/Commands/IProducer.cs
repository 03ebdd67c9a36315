using System;

namespace Solridex.WpfPatterns.Commands
{
    /// <summary>
    /// This doesn't actually create the object, this
    /// abstraction is mainly here to use to build
    /// a command mediator to be used in a simple command.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IProducer<T>
    {
        T Product { get; }
        /// <summary>
        /// Read before Product to tell whether a value is available.
        /// </summary>
        bool HasProduct { get; }
        /// <summary>
        /// Raised when Product or HasProduct changes so commands can re-check whether they can run.
        /// </summary>
        event EventHandler ProductChanged;
    }
}
