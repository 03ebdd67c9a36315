/*
 * Holds per-text-control state: the previous text and a keyboard-input flag.
 */
namespace Solridex.WpfPatterns.AttachedProperties.BehaviorData;

internal class CommitTextBehaviorData
{
    public string PreviousValue { get; set; }

    public bool IsKeyboardInput { get; set; }
}
