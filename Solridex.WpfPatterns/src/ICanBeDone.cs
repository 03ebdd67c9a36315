/*
 * Contract for an object that reports completion and raises property-change notifications.
 */
using System.ComponentModel;

namespace Solridex.WpfPatterns;

public interface ICanBeDone : INotifyPropertyChanged
{
    bool IsDone { get; }
}
