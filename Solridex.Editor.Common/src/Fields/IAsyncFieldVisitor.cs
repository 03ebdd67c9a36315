/*
 * Declares an asynchronous visitor over the seven field kinds. Each kind has one VisitAsync
 * overload, which returns a task of the visitor's result type and takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Editor.Common.Fields;

public interface IAsyncFieldVisitor<T>
{
    /// <summary>
    /// The overload is chosen by the argument's compile-time type, so a call with only a base-typed
    /// field reference does not reach these overloads directly.
    /// </summary>
    Task<T> VisitAsync(UnknownField field, CancellationToken cancellationToken);

    Task<T> VisitAsync(DemographicsField field, CancellationToken cancellationToken);

    Task<T> VisitAsync(DictationTemplateField field, CancellationToken cancellationToken);

    Task<T> VisitAsync(DictationTimeMarkerField field, CancellationToken cancellationToken);

    Task<T> VisitAsync(ChoiceField choiceField, CancellationToken cancellationToken);

    Task<T> VisitAsync(CurrentDateField field, CancellationToken cancellationToken);

    Task<T> VisitAsync(ProblemListField field, CancellationToken cancellationToken);
}
