/*
 * Declares a synchronous visitor with one void Visit overload for each of the seven field kinds
 * that the async visitor covers.
 */
namespace Solridex.Editor.Common.Fields;

public interface IFieldVisitor
{
    void Visit(UnknownField field);

    void Visit(DemographicsField field);

    void Visit(DictationTemplateField field);

    void Visit(DictationTimeMarkerField field);

    void Visit(ChoiceField field);

    void Visit(CurrentDateField field);

    void Visit(ProblemListField field);
}
