/*
 * Converts ShadowSyncAccessToken to and from a JSON object with snake_case property names, reusing
 * the library's value serializers for each field. Writing emits only the fields that have a value,
 * then appends each extension parameter as an extra string property. Reading maps the known names
 * back to fields and stores any other property as a string extension parameter. A null token is
 * written as JSON null and is read back from it as null. Both methods are explicit interface
 * implementations, so they can be reached only through an IJsonSerializer<ShadowSyncAccessToken>
 * reference.
 */
using Solridex.Core;
using Solridex.Core.Json;
using Solridex.Core.Json.Serializers;
using Solridex.OAuth2;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.OAuth2.Serializers;

/// <summary>
/// JSON serializer for the standard access token response information
/// as described in https://tools.ietf.org/html/rfc6749
/// </summary>
public class ShadowSyncAccessTokenSerializer : IJsonSerializer<ShadowSyncAccessToken>
{
    /// <summary>
    /// One scope-list serializer per instance, shared by writing and reading, so the scope property
    /// uses the same list encoding in both directions.
    /// </summary>
    private readonly IJsonSerializer<List<string>> externalSerializer0 = new SpaceDelimitedStringSerializer();

    async Task IJsonSerializer<ShadowSyncAccessToken>.SerializeAsync(ShadowSyncAccessToken? element, IJsonWriter jsonWriter)
    {
        if (element == null)
        {
            jsonWriter.WriteNull();
            return;
        }

        // Every property below is optional. A token with no values and no extension parameters
        // serializes as {}.
        jsonWriter.WriteStartObject();

        var tokenType = element.TokenType;
        if (tokenType != null)
        {
            jsonWriter.WritePropertyName("token_type");
            await StringSerializer.Instance.SerializeAsync(tokenType, jsonWriter);
        }

        var accessToken = element.AccessToken;
        if (accessToken != null)
        {
            jsonWriter.WritePropertyName("access_token");
            await StringSerializer.Instance.SerializeAsync(accessToken, jsonWriter);
        }

        var expiresIn = element.ExpiresIn;
        // ExpiresIn is nullable, so HasValue, not a null check, decides whether expires_in
        // appears; a value of zero is still written.
        if (expiresIn.HasValue)
        {
            jsonWriter.WritePropertyName("expires_in");
            await NullableInt32Serializer.Instance.SerializeAsync(expiresIn, jsonWriter);
        }

        var refreshToken = element.RefreshToken;
        if (refreshToken != null)
        {
            jsonWriter.WritePropertyName("refresh_token");
            await StringSerializer.Instance.SerializeAsync(refreshToken, jsonWriter);
        }

        var scopes = element.Scopes;
        if (scopes != null)
        {
            jsonWriter.WritePropertyName("scope");
            await externalSerializer0.SerializeAsync(scopes, jsonWriter);
        }

        var error = element.Error;
        if (error != null)
        {
            jsonWriter.WritePropertyName("error");
            await StringSerializer.Instance.SerializeAsync(error, jsonWriter);
        }

        var errorDescription = element.ErrorDescription;
        if (errorDescription != null)
        {
            jsonWriter.WritePropertyName("error_description");
            await StringSerializer.Instance.SerializeAsync(errorDescription, jsonWriter);
        }

        var userEndpoint = element.UserEndpoint;

        if (userEndpoint != null)
        {
            jsonWriter.WritePropertyName("user_endpoint");
            // The user endpoint goes through AbsoluteUriSerializer rather than the string
            // serializer.
            await AbsoluteUriSerializer.Instance.SerializeAsync(userEndpoint, jsonWriter);
        }

        var extensionParameters = element.ExtensionParameters;
        if (extensionParameters != null)
        {
            // Extension entries follow the fixed fields in enumeration order. An entry keyed with
            // a fixed name such as "scope" is read back into that field, not into
            // ExtensionParameters.
            foreach (var entry in extensionParameters)
            {
                await jsonWriter.WritePropertyAsync(entry.Key, entry.Value, StringSerializer.Instance);
            }
        }

        jsonWriter.WriteEndObject();
    }

    async Task<ShadowSyncAccessToken?> IJsonSerializer<ShadowSyncAccessToken>.DeserializeAsync(IJsonReader jsonReader)
    {
        // Only a JSON null token short-circuits. Otherwise the properties are read through
        // DeserializePropertiesAsync into a new token.
        if (jsonReader.TokenType == JsonToken.Null)
        {
            return null;
        }

        var data = new ShadowSyncAccessToken();
        // Each case, including the default, reads the property's value from the same jsonReader
        // before returning.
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
                    data.Scopes = await externalSerializer0.DeserializeAsync(jsonReader);
                    break;
                case "error":
                    data.Error = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                    break;
                case "error_description":
                    data.ErrorDescription = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                    break;
                case "user_endpoint":
                    data.UserEndpoint = await AbsoluteUriSerializer.Instance.DeserializeAsync(jsonReader);
                    break;
                default:
                    // Unknown property names become extension parameters, with their values read
                    // through the string serializer.
                    string extensionParameterValue = await StringSerializer.Instance.DeserializeAsync(jsonReader)!;
                    data.ExtensionParameters.Add(propertyName, extensionParameterValue);
                    break;
            }
        });

        return data;
    }
}
