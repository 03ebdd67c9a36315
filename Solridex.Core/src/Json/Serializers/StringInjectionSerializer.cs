/*
 * Turns any IReversibleInjection<T, string> into a JSON serializer. On read it gets the token as a
 * string through StringSerializer and reverses the injection; on write it applies the injection
 * and writes the text as a JSON string. RFC3339DateTimeOffsetSerializer builds one over
 * NullableDateTimeOffsetToRFC3339String.
 */
using Solridex.Core.Injections;

namespace Solridex.Core.Json.Serializers;

/// <summary>
/// <see cref="IJsonSerializer{TObject}"/> implementation that uses a string injection.
/// </summary>
public class StringInjectionSerializer<T> : IJsonSerializer<T>
{
    private readonly IReversibleInjection<T, string> injection;

    public StringInjectionSerializer(IReversibleInjection<T, string> injection)
    {
        this.injection = injection;
    }

    async Task<T> IJsonSerializer<T>.DeserializeAsync(IJsonReader reader)
    {
        // StringSerializer also turns numbers and Booleans into text, so a JSON number 42 reaches
        // the injection as "42", and a JSON null arrives as a null string.
        var rawDateTimeOffsetString = await StringSerializer.Instance.DeserializeAsync(reader);

        // A failed reverse throws with T and the raw text; an injection that accepts null lets
        // JSON null through as null.
        if (!this.injection.TryReverse(rawDateTimeOffsetString, out var dateTimeOffset))
        {
            throw new InvalidOperationException($"Unable to parse String for {typeof(T)}: {rawDateTimeOffsetString}");
        }

        return dateTimeOffset;
    }

    Task IJsonSerializer<T>.SerializeAsync(T value, IJsonWriter writer)
    {
        var result = this.injection.Apply(value);
        // The result is always written with WriteString, even when Apply returns null.
        writer.WriteString(result);
        return Task.CompletedTask;
    }
}
