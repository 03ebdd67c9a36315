/*
 * Double dispatch over the five field kinds: each field's ApplyVisitor calls the overload for its
 * own class, and the two-argument form hands a caller-supplied state along unchanged.
 */
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.Model.HeaderConfiguration
{
    public interface IFieldVisitor<T>
    {
        T Visit(PatientField field);
        T Visit(PatientVisitField field);
        T Visit(OrderField field);
        T Visit(HeaderField field);
        T Visit(UnknownField field);
    }

    public interface IFieldVisitor<TResult, TState>
    {
        TResult Visit(PatientField field, TState state);
        TResult Visit(PatientVisitField field, TState state);
        TResult Visit(OrderField field, TState state);
        TResult Visit(HeaderField field, TState state);
        TResult Visit(UnknownField field, TState state);
    }
}
