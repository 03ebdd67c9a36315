using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Solridex.Core.Json
{
    /// <summary>
    /// An <see cref="IJsonReader"/> that reads forward-only, token-based access to JSON text based on Newtonsoft.Json.
    /// </summary>
    public class NewtonsoftJsonReader : IJsonReader
    {
        private readonly TextReader? textReader;
        private readonly JsonTextReader innerReader;
        private JsonToken tokenType;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewtonsoftJsonReader"/> class.
        /// </summary>
        /// <param name="textReader">The TextReader containing the JSON to be read.</param>
        public NewtonsoftJsonReader(TextReader textReader)
        {
            this.textReader = textReader;
            this.innerReader = new JsonTextReader(textReader);
            // Without this, disposing the inner reader would also close the caller's TextReader,
            // which this class does not own.
            this.innerReader.CloseInput = false; // Ensure that textReader stays open
            // Date-like strings stay as plain strings, so date serializers always receive the raw
            // text instead of a pre-parsed DateTime.
            this.innerReader.DateParseHandling = DateParseHandling.None; // Ensure that rich date formats are left out of deserialization.
            this.tokenType = JsonToken.None;
        }

        object? IJsonReader.Value => innerReader.Value;

        JsonToken IJsonReader.TokenType => tokenType;

        async Task<bool> IJsonReader.ReadAsync()
        {
            if (!await innerReader.ReadAsync(CancellationToken.None))
            {
                return false;
            }

            // A comment at the very end of input leaves the mapped token as None, so this returns
            // false just as true end of input would.
            return await SkipUnsupportedTokensAsync() != JsonToken.None;
        }

        async Task IJsonReader.SkipAsync()
        {
            await innerReader.SkipAsync(CancellationToken.None);
            // After skipping a value the reader may rest on a comment or unsupported token, so it
            // is normalised the same way as after a read.
            await SkipUnsupportedTokensAsync();
        }

        private async Task<JsonToken> SkipUnsupportedTokensAsync()
        {
            // Handles skipping over tokens that don't need to be deserialized.
            while (true)
            {
                // Skip over comments - we don't deserialize these and should never include them when serializing.
                if (innerReader.TokenType == Newtonsoft.Json.JsonToken.Comment)
                {
                    if (!await innerReader.ReadAsync(CancellationToken.None))
                    {
                        this.tokenType = JsonToken.None;
                        return JsonToken.None;
                    }

                    // Check for more tokens
                    continue;
                }

                // Map from supported tokens.
                JsonToken? mappedToken = Convert(innerReader.TokenType);
                if (mappedToken != null)
                {
                    this.tokenType = mappedToken.Value;
                    return mappedToken.Value;
                }

                // This is a token that we don't support. Skip it and try one token later.
                await this.innerReader.SkipAsync(CancellationToken.None);
                if (!await innerReader.ReadAsync(CancellationToken.None))
                {
                    this.tokenType = JsonToken.None;
                    return JsonToken.None;
                }
            }
        }

        private static JsonToken? Convert(Newtonsoft.Json.JsonToken token)
        {
            switch (token)
            {
                case Newtonsoft.Json.JsonToken.None: return JsonToken.None;
                case Newtonsoft.Json.JsonToken.StartObject: return JsonToken.StartObject;
                case Newtonsoft.Json.JsonToken.EndObject: return JsonToken.EndObject;
                case Newtonsoft.Json.JsonToken.PropertyName: return JsonToken.PropertyName;
                case Newtonsoft.Json.JsonToken.StartArray: return JsonToken.StartArray;
                case Newtonsoft.Json.JsonToken.EndArray: return JsonToken.EndArray;
                case Newtonsoft.Json.JsonToken.Null: return JsonToken.Null;
                // Integer and float tokens are merged into one Number kind; callers tell them
                // apart by the runtime type of Value.
                case Newtonsoft.Json.JsonToken.Integer: return JsonToken.Number;
                case Newtonsoft.Json.JsonToken.Float: return JsonToken.Number;
                case Newtonsoft.Json.JsonToken.String: return JsonToken.String;
                case Newtonsoft.Json.JsonToken.Boolean: return JsonToken.Boolean;
                default: return null;
            }
        }
    }
}
