/*
 * Requests an access token from a token endpoint with the client_credentials grant and turns the
 * reply into an AccessTokenResult. GetAccessTokenAsync checks the grant type and builds the form
 * parameters. It attaches client credentials when both an id and a secret are present, posts
 * through the supplied back channel, and passes the JSON body of a success or error reply to
 * GetAccessTokenFromResponseAsync. Any exception raised along the way is caught and returned as a
 * Failure, so callers get a result instead of a throw.
 */
namespace Solridex.OAuth2.Flows
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Solridex.Core;
    using Solridex.OAuth2.Internal;
    using static AccessTokenResult<IAccessToken>;

    public class ClientCredentialsFlow : IClientCredentialsFlow<ICredentialAccessTokenRequest, IAccessToken>
    {
        /// <summary>
        /// Factory that returns a new instance typed as the flow interface; the class holds no
        /// fields, so instances are interchangeable.
        /// </summary>
        public static IClientCredentialsFlow<ICredentialAccessTokenRequest, IAccessToken> CreateAuthorizationFlow()
        {
            return new ClientCredentialsFlow();
        }

        /// <summary>
        /// Explicit interface implementation, so this method can only be called through the flow
        /// interface, not on a ClientCredentialsFlow variable.
        /// </summary>
        async Task<AccessTokenResult<IAccessToken>> IClientAccessTokenRequestFlow<ICredentialAccessTokenRequest, IAccessToken>.GetAccessTokenAsync(ICredentialAccessTokenRequest tokenRequestParameters, ITokenChannelClient backChannel)
        {
            try
            {
                // Any other grant type, including null, is rejected here; the catch below turns
                // the throw into a Failure.
                if (tokenRequestParameters.GrantType != "client_credentials")
                {
                    throw new InvalidOperationException("Expected grant_type: client_credentials, Actual: " + tokenRequestParameters.GrantType);
                }

                var parameters = new MutableChannelParameters();
                // Local helper that skips null values, so an absent value adds no key to the form
                // at all.
                static void setNonNull(string key, string? value, ref MutableChannelParameters target)
                {
                    if (value is not null)
                    {
                        target.Insert(key, value);
                    }
                }

                setNonNull("grant_type", tokenRequestParameters.GrantType, ref parameters);
                // The scope list is joined through the space-delimited injection into the single
                // scope field; a null result adds no field.
                setNonNull("scope", ((IInjection<List<string>, string>)SpaceDelimitedStringInjection.Instance).Apply(tokenRequestParameters.Scopes), ref parameters);

                // A null endpoint throws here before anything is sent, and the catch reports it as
                // a Failure; the query part of the request is empty and only the form carries
                // values.
                ITokenChannelRequest request = ChannelRequestFactory.AsTokenChannelRequest(ChannelRequestFactory.Form(tokenRequestParameters.Endpoint ?? throw new NullReferenceException($"Cannot create a {nameof(IChannelRequest)} for {nameof(ClientCredentialsFlow)}.{nameof(IClientAccessTokenRequestFlow<ICredentialAccessTokenRequest, IAccessToken>.GetAccessTokenAsync)} because endpoint is null"), ChannelParameters.Empty, parameters));
                // With both an id and a secret, the pair is attached to the request as client
                // credentials; with only an id, client_id is set in the form parameters; with no
                // id, neither is done.
                if (tokenRequestParameters.ClientId is string clientId)
                {
                    if (tokenRequestParameters.ClientSecret is string clientSecret)
                    {
                        var credentials = new ClientCredentials(clientId, clientSecret);
                        request = ChannelRequestFactory.AsTokenChannelRequest(request, credentials);
                    }
                    else
                    {
                        setNonNull("client_id", clientId, ref parameters);
                    }
                }

                var response = await backChannel.PostAsync(request);

                // Success and error replies both carry JSON that parses into a token; a parsed
                // error reply is wrapped in Error rather than Success, and any other response kind
                // yields a generic Failure.
                if (response is BackChannelResponse.Success s)
                {
                    var token = await GetAccessTokenFromResponseAsync(() => s.JsonReader);
                    return new Success(token, token.ExtensionParameters);
                }

                if (response is BackChannelResponse.Error e)
                {
                    return new Error(await GetAccessTokenFromResponseAsync(() => e.JsonReader));
                }

                return new AccessTokenResult<IAccessToken>.Failure("Access token request was not successful");
            }
            catch (Exception ex)
            {
                return new AccessTokenResult<IAccessToken>.Failure($"Unexpected exception in {nameof(IClientAccessTokenRequestFlow<ICredentialAccessTokenRequest, IAccessToken>.GetAccessTokenAsync)}: {ex}");
            }
        }

        /// <summary>
        /// Takes a delegate instead of a reader so both response kinds share one path; a null
        /// reader throws, and GetAccessTokenAsync reports that as a Failure.
        /// </summary>
        internal static async Task<MutableAccessToken> GetAccessTokenFromResponseAsync(Func<IJsonReader?> getJsonReader)
        {
            var reader = getJsonReader();
            if (reader is null)
            {
                throw new InvalidOperationException($"Access token response does not have JSON");
            }

            var serializer = new InternalSerializer();
            return await serializer.DeserializeDocumentAsync(reader);
        }
    }
}
