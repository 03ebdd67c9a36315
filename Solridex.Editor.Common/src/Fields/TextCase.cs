/*
 * Lists the four casing styles that a text case setting can select.
 */
namespace Solridex.Editor.Common.Fields;

public enum TextCase
{
    Upper,
    Lower,
    Title,
    Sentence,
}
