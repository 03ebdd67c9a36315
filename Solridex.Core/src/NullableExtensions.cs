namespace Solridex.Core;

public static class NullableExtensions
{
    /// <summary>
    /// Maps the value when there is one; null stays null.
    /// </summary>
    public static TResult? MapValueOrDefault<T, TResult>(this T? value, Func<T, TResult> map)
        where T : struct
        where TResult : struct
    {
        return value.HasValue ? map(value.Value) : null;
    }
}
