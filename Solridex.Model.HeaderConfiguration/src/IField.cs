/*
 * The common shape of all field kinds: visitor dispatch in both forms and conversion to Field.
 */
namespace Solridex.Model.HeaderConfiguration
{
    public interface IField
    {
        T ApplyVisitor<T>(IFieldVisitor<T> visitor);
        TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state);
        Field ToField();
    }
}
