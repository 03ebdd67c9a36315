/*
 * Declares a visitor over the eleven field function kinds in which each Visit overload returns a
 * value of the visitor's type. It is the counterpart of the void visitor, for walks that yield a
 * result.
 */
namespace Solridex.Editor.Common.Fields;

public interface IFieldFunctionVisitor<T>
{
    T Visit(CaptionFieldFunction fieldFunction);
    T Visit(ConditionalFieldFunction fieldFunction);
    T Visit(DefaultSelectionFieldFunction fieldFunction);
    T Visit(GetDiscreteDataFieldFunction fieldFunction);
    T Visit(HiddenFieldFunction fieldFunction);
    T Visit(MultiSelectFieldFunction fieldFunction);
    T Visit(NoProgressFieldFunction fieldFunction);
    T Visit(SetDiscreteDataFieldFunction fieldFunction);
    T Visit(TextCaseFieldFunction fieldFunction);
    T Visit(UnknownFieldFunction fieldFunction);
    T Visit(ListFieldFunction fieldFunction);
}
