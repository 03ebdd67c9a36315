using System;
using System.Threading.Tasks;

namespace Solridex.Core.Json.Serializers
{
    /// <summary>
    /// Performs JSON serialization for T with an Injection to/from string.
    /// </summary>
    /// <typeparam name="T">The type of data being serialized.</typeparam>
    public class StringInjectionSerializer<T> : IJsonSerializer<T>
    {
        private readonly IReversibleInjection<T, string> injection;

        /// <summary>
        /// Initializes a new instance of the StringInjectionSerializer class.
        /// </summary>
        /// <param name="injection">The injection used to convert to/from string.</param>
        public StringInjectionSerializer(IReversibleInjection<T, string> injection)
        {
            this.injection = injection;
        }

        async Task<T> IJsonSerializer<T>.DeserializeAsync(IJsonReader reader)
        {
            // A JSON null reaches TryReverse as a null string, so the injection decides whether
            // null is a valid input.
            string s = await StringSerializer.Instance.DeserializeAsync(reader);
            if (!this.injection.TryReverse(s, out T result))
            {
                // The offending text is put in the message to help identify bad input.
                throw new InvalidOperationException($"Unable to parse String for {typeof(T)}: {s}");
            }

            return result;
        }

        Task IJsonSerializer<T>.SerializeAsync(T value, IJsonWriter writer)
        {
            string s = this.injection.Apply(value);
            writer.WriteString(s);

            return Task.CompletedTask;
        }
    }
}
