/*
 * Converts OpenIdConfiguration to and from a JSON object whose members use snake_case names.
 * Writing emits the issuer as a string and each endpoint through AbsoluteUriSerializer, skipping
 * properties that are null; reading matches the same names and skips every other member. A null
 * object is written as JSON null, and a JSON null reads back as null.
 */
using Solridex.Core;
using Solridex.Core.Json;
using Solridex.Core.Json.Serializers;
using System;
using System.Threading.Tasks;

namespace Solridex.OAuth2.OpenId.Configuration
{
    public class OpenIdConfigurationSerializer : IJsonSerializer<OpenIdConfiguration>
    {
        public OpenIdConfigurationSerializer() { }

        /// <summary>
        /// Implemented explicitly, so callers reach it only through an
        /// IJsonSerializer&lt;OpenIdConfiguration&gt; reference.
        /// </summary>
        async Task IJsonSerializer<OpenIdConfiguration>.SerializeAsync(OpenIdConfiguration element, IJsonWriter jsonWriter)
        {
            if (element is null)
            {
                jsonWriter.WriteNull();
                return;
            }

            jsonWriter.WriteStartObject();

            // Each property is written only when set; a configuration with just Issuer set
            // produces an object with the single member issuer.
            if (element.Issuer is { } issuer)
            {
                jsonWriter.WritePropertyName("issuer");
                await StringSerializer.Instance.SerializeAsync(issuer, jsonWriter);
            }

            // Endpoints go through AbsoluteUriSerializer, the same serializer used when reading
            // them back.
            if (element.AuthorizationEndpoint is { } authorizationEndpoint)
            {
                jsonWriter.WritePropertyName("authorization_endpoint");
                await AbsoluteUriSerializer.Instance.SerializeAsync(authorizationEndpoint, jsonWriter);
            }

            if (element.TokenEndpoint is { } token_endpoint)
            {
                jsonWriter.WritePropertyName("token_endpoint");
                await AbsoluteUriSerializer.Instance.SerializeAsync(token_endpoint, jsonWriter);
            }

            if (element.UserInfoEndpoint is { } userInfoEndpoint)
            {
                jsonWriter.WritePropertyName("userinfo_endpoint");
                await AbsoluteUriSerializer.Instance.SerializeAsync(userInfoEndpoint, jsonWriter);
            }

            // The member names written here must match the case labels in DeserializeAsync, or a
            // written property will not be restored when read back.
            if (element.MfaChallengeEndpoint is { } eElement)
            {
                jsonWriter.WritePropertyName("mfa_challenge_endpoint");
                await AbsoluteUriSerializer.Instance.SerializeAsync(eElement, jsonWriter);
            }

            if (element.JWKSUri is { } jwksUri)
            {
                jsonWriter.WritePropertyName("jwks_uri");
                await AbsoluteUriSerializer.Instance.SerializeAsync(jwksUri, jsonWriter);
            }

            if (element.RegistrationEndpoint is { } registrationEndpoint)
            {
                jsonWriter.WritePropertyName("registration_endpoint");
                await AbsoluteUriSerializer.Instance.SerializeAsync(registrationEndpoint, jsonWriter);
            }

            if (element.RevocationEndpoint is { } revocationEndpoint)
            {
                jsonWriter.WritePropertyName("revocation_endpoint");
                await AbsoluteUriSerializer.Instance.SerializeAsync(revocationEndpoint, jsonWriter);
            }

            jsonWriter.WriteEndObject();

            await Task.CompletedTask;
        }

        /// <summary>
        /// Starts from a new configuration and sets only the properties whose members appear,
        /// leaving the rest at their defaults; for example an input with only issuer and jwks_uri
        /// yields an object with Issuer and JWKSUri set and every other property null or false.
        /// </summary>
        async Task<OpenIdConfiguration> IJsonSerializer<OpenIdConfiguration>.DeserializeAsync(IJsonReader jsonReader)
        {
            if (jsonReader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var data = new OpenIdConfiguration();

            // The callback runs with each member name; every branch, including the default, takes
            // that member's value off the same reader before the next member is handled.
            await jsonReader.DeserializePropertiesAsync(async (propertyName, _) =>
            {
                switch (propertyName)
                {
                    case "issuer":
                        data.Issuer = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "authorization_endpoint":
                        data.AuthorizationEndpoint = await AbsoluteUriSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "token_endpoint":
                        data.TokenEndpoint = await AbsoluteUriSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "userinfo_endpoint":
                        data.UserInfoEndpoint = await AbsoluteUriSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "mfa_challenge_endpoint":
                        data.MfaChallengeEndpoint = await AbsoluteUriSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "jwks_uri":
                        data.JWKSUri = await AbsoluteUriSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "registration_endpoint":
                        data.RegistrationEndpoint = await AbsoluteUriSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "revocation_endpoint":
                        data.RevocationEndpoint = await AbsoluteUriSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    // Any member not listed above is skipped, so it is lost if the object is
                    // written back out.
                    default:
                        await jsonReader.SkipAsync();
                        break;
                }
            });

            return data;
        }
    }
}
