/*
 * Reads and writes a JSON string value holding space-separated items, delegating the conversion to
 * SpaceDelimitedStringInjection in both directions.
 */
namespace Solridex.OAuth2
{
    using Solridex.Core;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class SpaceDelimitedStringSerializer : IJsonSerializer<List<string>>
    {
        Task<List<string>> IJsonSerializer<List<string>>.DeserializeAsync(IJsonReader reader)
        {
            // A JSON null gives a null list instead of an error.
            if (reader.Value == null)
            {
                return Task.FromResult<List<string>>(null);
            }

            var readerValueString = reader.Value as string;
            // Any value that is not a string throws InvalidOperationException; TryReverse itself
            // always succeeds for a string.
            if (readerValueString == null || SpaceDelimitedStringInjection.Instance.TryReverse(readerValueString, out var scopes) == false)
            {
                throw new System.InvalidOperationException();
            }

            return Task.FromResult(scopes);
        }

        Task IJsonSerializer<List<string>>.SerializeAsync(List<string> value, IJsonWriter writer)
        {
            // A null list reaches the writer as a null string.
            writer.WriteString(SpaceDelimitedStringInjection.Instance.Apply(value));
            return Task.CompletedTask;
        }
    }
}
