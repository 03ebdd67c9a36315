namespace Solridex.WpfPatterns.AttachedProperties.BehaviorData;

/// <summary>
///     Behavior on an element that has no data or behavior beyond the behavior.
///     This is to avoid the creation of a specialized class for basic behaviors
/// </summary>
internal class EmptyBehaviorData
{
}
