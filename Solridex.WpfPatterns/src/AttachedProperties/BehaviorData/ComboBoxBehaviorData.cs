/*
 * Holds per-ComboBox state: the last value and a commit-suppression flag.
 */
namespace Solridex.WpfPatterns.AttachedProperties.BehaviorData;

internal class ComboBoxBehaviorData
{
    public object PreviousComboBoxValue { get; set; }
    internal bool SuppressCommit { get; set; }
}
