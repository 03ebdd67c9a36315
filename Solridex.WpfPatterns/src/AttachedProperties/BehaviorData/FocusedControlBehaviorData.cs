/*
 * Remembers which control is recolored when this one gains or loses focus.
 */
using System.Windows.Controls;

namespace Solridex.WpfPatterns.AttachedProperties.BehaviorData;

internal class FocusedControlBehaviorData
{
    public Control HighlightControl { get; set; }
}
