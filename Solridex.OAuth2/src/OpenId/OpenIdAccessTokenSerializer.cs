/*
 * Converts an OpenID access token to and from a JSON object whose property names are the
 * token-endpoint response fields token_type, access_token, expires_in, refresh_token, scope,
 * error, error_description and id_token. Writing emits only the fields that are set. Reading fills
 * a fresh token from whichever recognised properties appear, in any order. The scope list goes
 * through a separate serializer held in a field, and every other field uses the shared string or
 * nullable-integer serializers. OpenIdServerCodeFlow uses it to turn a token into the back-channel
 * response string.
 */
using Solridex.Core;
using Solridex.Core.Json;
using Solridex.Core.Json.Serializers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.OAuth2.OpenId
{
    /// <summary>
    /// A serializer for <see cref="MutableOpenIdAccessToken"/>s
    /// </summary>
    public class OpenIdAccessTokenSerializer : IJsonSerializer<MutableOpenIdAccessToken>
    {
        /// <summary>
        /// Serializer for the Scopes list. It is created once per instance in the constructor and
        /// is used both to write and to read the "scope" property.
        /// </summary>
        private readonly IJsonSerializer<List<string>> scopeSerializer;

        /// <summary>
        /// Creates a new Open ID access token serializer
        /// </summary>
        public OpenIdAccessTokenSerializer()
        {
            scopeSerializer = new SpaceDelimitedStringSerializer();
        }

        /// <summary>
        /// A null token is written as JSON null rather than as an empty object. Otherwise each
        /// property is written only when its value is present, so an unset field is left out rather
        /// than written as null.
        /// </summary>
        async Task IJsonSerializer<MutableOpenIdAccessToken>.SerializeAsync(MutableOpenIdAccessToken? element, IJsonWriter jsonWriter)
        {
            if (element is null)
                jsonWriter.WriteNull();
            else
            {
                jsonWriter.WriteStartObject();

                if (element.TokenType is not null)
                {
                    jsonWriter.WritePropertyName("token_type");
                    await StringSerializer.Instance.SerializeAsync(element.TokenType, jsonWriter);
                }

                if (element.AccessToken is not null)
                {
                    jsonWriter.WritePropertyName("access_token");
                    await StringSerializer.Instance.SerializeAsync(element.AccessToken, jsonWriter);
                }

                // The pattern matches only when the nullable ExpiresIn has a value, binding it to
                // a plain int: 3600 is written as "expires_in": 3600, while null leaves the
                // property out.
                if (element.ExpiresIn is int ExpiresIn)
                {
                    jsonWriter.WritePropertyName("expires_in");
                    await NullableInt32Serializer.Instance.SerializeAsync(ExpiresIn, jsonWriter);
                }

                if (element.RefreshToken is not null)
                {
                    jsonWriter.WritePropertyName("refresh_token");
                    await StringSerializer.Instance.SerializeAsync(element.RefreshToken, jsonWriter);
                }

                // Scopes is a list, so it is written through the scope serializer rather than the
                // string serializer.
                if (element.Scopes is not null)
                {
                    jsonWriter.WritePropertyName("scope");
                    await scopeSerializer.SerializeAsync(element.Scopes, jsonWriter);
                }

                if (element.Error is not null)
                {
                    jsonWriter.WritePropertyName("error");
                    await StringSerializer.Instance.SerializeAsync(element.Error, jsonWriter);
                }

                if (element.ErrorDescription is not null)
                {
                    jsonWriter.WritePropertyName("error_description");
                    await StringSerializer.Instance.SerializeAsync(element.ErrorDescription, jsonWriter);
                }

                // id_token is the one field beyond the plain access token's set, and it is written
                // last, just before the object is closed.
                if (element.IdToken is not null)
                {
                    jsonWriter.WritePropertyName("id_token");
                    await StringSerializer.Instance.SerializeAsync(element.IdToken, jsonWriter);
                }

                jsonWriter.WriteEndObject();
            }

            await Task.CompletedTask;
        }

        /// <summary>
        /// Reads the value at the reader's current token. JSON null yields a null token, and
        /// anything else is read as an object of properties.
        /// </summary>
        async Task<MutableOpenIdAccessToken?> IJsonSerializer<MutableOpenIdAccessToken>.DeserializeAsync(IJsonReader jsonReader)
        {
            if (jsonReader.TokenType == JsonToken.Null)
                return null;

            var data = new MutableOpenIdAccessToken();
            // DeserializePropertiesAsync calls the callback once per property name. Each case
            // reads that property's value from the same reader and assigns it to data, so a
            // property that appears twice keeps its last value.
            await jsonReader.DeserializePropertiesAsync(async (propertyName, _) =>
                                                        {
                                                            switch (propertyName)
                                                            {
                                                                case "token_type":
                                                                    data.TokenType = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                                                                    break;
                                                                case "access_token":
                                                                    data.AccessToken = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                                                                    break;
                                                                case "expires_in":
                                                                    data.ExpiresIn = await NullableInt32Serializer.Instance.DeserializeAsync(jsonReader);
                                                                    break;
                                                                case "refresh_token":
                                                                    data.RefreshToken = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                                                                    break;
                                                                case "scope":
                                                                    data.Scopes = await scopeSerializer.DeserializeAsync(jsonReader);
                                                                    break;
                                                                case "error":
                                                                    data.Error = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                                                                    break;
                                                                case "error_description":
                                                                    data.ErrorDescription = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                                                                    break;
                                                                case "id_token":
                                                                    data.IdToken = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                                                                    break;
                                                                // An unrecognised property has its value skipped so
                                                                // the reader moves on to the next name. Such
                                                                // properties are dropped and do not appear on the
                                                                // result.
                                                                default:
                                                                    await jsonReader.SkipAsync();
                                                                    break;
                                                            }
                                                        });

            // Fields whose property never appeared keep whatever value the parameterless
            // constructor gave them.
            return data;
        }
    }
}
