/*
 * Declares a visitor over the same eleven field function kinds as the generic form, but its Visit
 * overloads return nothing. An implementer must keep any outcome in its own state.
 */
namespace Solridex.Editor.Common.Fields;

public interface IFieldFunctionVisitor
{
    void Visit(CaptionFieldFunction fieldFunction);
    void Visit(ConditionalFieldFunction fieldFunction);
    void Visit(DefaultSelectionFieldFunction fieldFunction);
    void Visit(GetDiscreteDataFieldFunction fieldFunction);
    void Visit(HiddenFieldFunction fieldFunction);
    void Visit(MultiSelectFieldFunction fieldFunction);
    void Visit(NoProgressFieldFunction fieldFunction);
    void Visit(SetDiscreteDataFieldFunction fieldFunction);
    void Visit(TextCaseFieldFunction fieldFunction);
    /// <summary>
    /// UnknownFieldFunction has its own overload, so every implementer handles it as well.
    /// </summary>
    void Visit(UnknownFieldFunction fieldFunction);
    void Visit(ListFieldFunction fieldFunction);
}
