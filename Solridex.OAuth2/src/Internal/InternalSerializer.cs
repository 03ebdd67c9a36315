/*
 * Converts a mutable access-token object to and from a JSON object whose property names are the
 * OAuth2 token-response fields: token_type, access_token, expires_in, refresh_token, scope, error
 * and error_description. Writing walks these fields in a fixed order, leaves out any that are
 * null, and appends the extension parameters last. Reading creates an empty token and fills it one
 * property at a time as the reader reports each name. The scope list goes through the list
 * serializer built in the constructor in both directions, while every other known field uses the
 * shared string or nullable-integer serializers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.Core.Json;
using Solridex.Core.Json.Serializers;
using Solridex.OAuth2.Flows;

namespace Solridex.OAuth2.Internal {
    internal class InternalSerializer : IJsonSerializer<MutableAccessToken> {
        /// <summary>
        /// Serializer for the scope list. It is created once per instance and used by both
        /// SerializeAsync and DeserializeAsync, so the wire form of scope is decided in one place.
        /// </summary>
        private IJsonSerializer<List<string>> externalSerializer0;

        public InternalSerializer() {
            externalSerializer0 = new SpaceDelimitedStringSerializer();
        }

        async Task IJsonSerializer<MutableAccessToken>.SerializeAsync(MutableAccessToken element, IJsonWriter jsonWriter) {
            // A null token is written as JSON null rather than an empty object. This matches
            // DeserializeAsync, which returns null when it reads a null token.
            if (element == null) {
                jsonWriter.WriteNull();
                return;
            }
            jsonWriter.WriteStartObject();
            string tokenType = element.TokenType;
            if (tokenType != null) {
                jsonWriter.WritePropertyName("token_type");
                await StringSerializer.Instance.SerializeAsync(tokenType, jsonWriter);
            }
            string accessToken = element.AccessToken;
            if (accessToken != null) {
                jsonWriter.WritePropertyName("access_token");
                await StringSerializer.Instance.SerializeAsync(accessToken, jsonWriter);
            }
            int? expiresIn = element.ExpiresIn;
            // expires_in is written only when it has a value; a missing value produces no property
            // at all, not "expires_in": null.
            if (expiresIn.HasValue) {
                int ExpiresIn = expiresIn.GetValueOrDefault();
                jsonWriter.WritePropertyName("expires_in");
                await NullableInt32Serializer.Instance.SerializeAsync(ExpiresIn, jsonWriter);
            }
            string refreshToken = element.RefreshToken;
            if (refreshToken != null) {
                jsonWriter.WritePropertyName("refresh_token");
                await StringSerializer.Instance.SerializeAsync(refreshToken, jsonWriter);
            }
            List<string> scopes = element.Scopes;
            if (scopes != null) {
                jsonWriter.WritePropertyName("scope");
                await externalSerializer0.SerializeAsync(scopes, jsonWriter);
            }
            string error = element.Error;
            if (error != null) {
                jsonWriter.WritePropertyName("error");
                await StringSerializer.Instance.SerializeAsync(error, jsonWriter);
            }
            string errorDescription = element.ErrorDescription;
            if (errorDescription != null) {
                jsonWriter.WritePropertyName("error_description");
                await StringSerializer.Instance.SerializeAsync(errorDescription, jsonWriter);
            }
            // Each extension pair is written as a plain string property after the standard fields,
            // so a pair ("id_token", "abc") ends the object with "id_token":"abc" just before the
            // closing brace.
            IEnumerable<KeyValuePair<string, string>> extensionParameters = element.ExtensionParameters;
            if (extensionParameters != null) {
                foreach (KeyValuePair<string, string> item in extensionParameters) {
                    await jsonWriter.WritePropertyAsync(item.Key, item.Value, StringSerializer.Instance);
                }
            }
            jsonWriter.WriteEndObject();
        }

        async Task<MutableAccessToken> IJsonSerializer<MutableAccessToken>.DeserializeAsync(IJsonReader jsonReader) {
            if (jsonReader.TokenType == JsonToken.Null) {
                return null;
            }
            MutableAccessToken data = new MutableAccessToken();
            // Called once for each property name; each case reads that property's value from
            // jsonReader with the serializer that matches the field.
            await jsonReader.DeserializePropertiesAsync(async delegate (string propertyName, IJsonReader _) {
                switch (propertyName) {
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
                        data.Scopes = await externalSerializer0.DeserializeAsync(jsonReader);
                        break;
                    case "error":
                        data.Error = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;
                    case "error_description":
                        data.ErrorDescription = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;
                    // Any property name not listed above is read as a string and stored in
                    // ExtensionParameters under that name, so extra fields are kept and written
                    // out again by SerializeAsync.
                    default: {
                        string value = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        data.ExtensionParameters.Add(propertyName, value);
                        break;
                    }
                }
            });
            return data;
        }
    }
}
