namespace Solridex.Core;

/// <summary>
/// Generic injection interface that defines behavior for mutating the source.
/// </summary>
/// <typeparam name="TSource">Source data type.</typeparam>
/// <typeparam name="TTarget">Target data type.</typeparam>
public interface IInjection<TSource, TTarget>
{
    /// <summary>
    /// Applies the specified source, returning the target.
    /// </summary>
    /// <param name="source">The original data.</param>
    /// <returns>The processed object.</returns>
    TTarget Apply(TSource source);
}
