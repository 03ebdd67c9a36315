/*
 * Exposes a done state and raises property change notifications, so listeners can observe IsDone
 * change.
 */
using System.ComponentModel;

namespace Solridex.InScribe
{
    public interface ICanBeDone : INotifyPropertyChanged
    {
        bool IsDone { get; }
    }
}
