/*
 * Three choices for field replacement: prompt, disabled, or AutoFill.
 */
namespace Solridex.InScribe
{
    public enum FieldReplacementBehavior
    {
        Prompt,
        Disabled,
        AutoFill
    }
}
