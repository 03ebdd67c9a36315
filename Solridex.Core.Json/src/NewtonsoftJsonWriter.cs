using System.IO;
using Solridex.Core.Json.Serializers;
using Newtonsoft.Json;

namespace Solridex.Core.Json
{
    /// <summary>
    /// An <see cref="IJsonWriter"/> that writes forward-only, token-based stream of JSON based on Newtonsoft.Json.
    /// </summary>
    public class NewtonsoftJsonWriter : IJsonWriter
    {
        private readonly TextWriter? textWriter;
        private readonly JsonWriter innerWriter;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewtonsoftJsonWriter"/> class.
        /// </summary>
        /// <param name="textWriter">The TextWriter being used to write the JSON.</param>
        public NewtonsoftJsonWriter(TextWriter textWriter)
        {
            this.textWriter = textWriter;
            this.innerWriter = new JsonTextWriter(textWriter);
            // Disposing or closing the JSON writer then leaves the caller's TextWriter open.
            this.innerWriter.CloseOutput = false; // Ensure that textWriter stays open
        }

        /// <summary>
        /// Create a <see cref="NewtonsoftJsonWriter"/> that writes to a provided Stream.
        /// </summary>
        /// <param name="stream">The Stream to write to.</param>
        /// <returns>A NewtonsoftJsonWriter.</returns>
        public static NewtonsoftJsonWriter Create(Stream stream)
        {
            // leaveOpen keeps the caller's stream usable. Nothing flushes the writer later, so it
            // flushes itself after every write and each token reaches the stream at once.
            return new NewtonsoftJsonWriter(new StreamWriter(stream, TextEncodings.UTF8, bufferSize: 1024, leaveOpen: true) { AutoFlush = true });
        }

        void IJsonWriter.WriteEndObject()
        {
            this.innerWriter.WriteEndObject();
        }

        void IJsonWriter.WriteNull()
        {
            this.innerWriter.WriteNull();
        }

        void IJsonWriter.WritePropertyName(string name)
        {
            this.innerWriter.WritePropertyName(name);
        }

        void IJsonWriter.WriteStartObject()
        {
            this.innerWriter.WriteStartObject();
        }

        void IJsonWriter.WriteNumber(int? value)
        {
            this.innerWriter.WriteValue(value);
        }

        void IJsonWriter.WriteNumber(long? value)
        {
            this.innerWriter.WriteValue(value);
        }

        void IJsonWriter.WriteNumber(double? value)
        {
            this.innerWriter.WriteValue(value);
        }

        void IJsonWriter.WriteString(string? value)
        {
            this.innerWriter.WriteValue(value);
        }

        void IJsonWriter.WriteBoolean(bool? value)
        {
            this.innerWriter.WriteValue(value);
        }

        void IJsonWriter.WriteStartArray()
        {
            this.innerWriter.WriteStartArray();
        }

        void IJsonWriter.WriteEndArray()
        {
            this.innerWriter.WriteEndArray();
        }
    }
}
