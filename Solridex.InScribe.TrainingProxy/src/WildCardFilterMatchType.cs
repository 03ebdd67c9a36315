/*
 * Chooses whether a wildcard filter matches a value's start or anywhere in it.
 */
namespace Solridex.InScribe.TrainingProxy
{
    internal enum WildCardFilterMatchType
    {
        StartsWith = 0,
        Contains = 1
    }
}
