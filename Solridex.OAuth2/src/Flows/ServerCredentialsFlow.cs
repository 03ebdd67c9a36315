/*
 * Handles the server side of the client_credentials grant. It turns an incoming token channel
 * request into a credential token request and serializes an issued token into a success response.
 * GetTokenRequestAsync copies the query into a parameter set, maps single form values onto a
 * MutableCredentialFlowAccessTokenRequest, and then applies the channel's credentials; a mapping
 * failure or a credential error ends in a Failure. GetTokenResponseAsync works independently and
 * only serializes a token.
 */
namespace Solridex.OAuth2.Flows
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Solridex.Core.Json;
    using Solridex.OAuth2.Internal;

    public class ServerCredentialsFlow : IServerCredentialsFlow<ICredentialAccessTokenRequest, IAccessToken>
    {
        Task<ChannelRequestResult<ICredentialAccessTokenRequest>> IServerAccessTokenRequestFlow<ICredentialAccessTokenRequest, IAccessToken>.GetTokenRequestAsync(ITokenChannelRequest channelRequest)
        {
            var form = channelRequest.Form;
            var tempParams = new MutableChannelParameters();
            // Each flattened query pair is copied into tempParams, which goes to the form mapping
            // and is returned alongside a Success.
            foreach (var param in channelRequest.Query.Flatten())
            {
                tempParams.Insert(param.Key, param.Value);
            }

            // Formats one failure pair as key(value); for example, the key client_id with the
            // value x becomes "client_id(x)".
            static string mapError(KeyValuePair<string, string> r) => $"{r.Key}({r.Value})";

            // The endpoint comes from the channel request itself, not from any form field.
            var tokenRequest = new MutableCredentialFlowAccessTokenRequest
            {
                Endpoint = channelRequest.Endpoint,
            };

            var failures = form.TryMapSingleValuesToTarget(
                tokenRequest,
                new Dictionary<string, Action<MutableCredentialFlowAccessTokenRequest, string>>
                {
                    ["client_id"] = (MutableCredentialFlowAccessTokenRequest target, string value) => target.ClientId = value,
                    ["client_secret"] = (target, value) => target.ClientSecret = value,
                    ["grant_type"] = (target, value) =>
                    {
                        if (value != "client_credentials")
                        {
                            throw new InvalidOperationException("grant_type must be client_credentials");
                        }

                        target.GrantType = "client_credentials";
                    },
                },
                tempParams);

            // A null failures collection is treated the same as an empty one, meaning no failures.
            if (failures is not null && failures.Count != 0)
            {
                return Task.FromResult<ChannelRequestResult<ICredentialAccessTokenRequest>>(new ChannelRequestResult<ICredentialAccessTokenRequest>.Failure("Invalid parameters: " + string.Join(", ", failures.Select(mapError))));
            }

            // Credentials carried by the channel request are applied only after the form has
            // mapped cleanly; when TrySetCredentials gives no message, a fixed one is used.
            if (!tokenRequest.TrySetCredentials(channelRequest.Credentials, out string? credentialsError))
            {
                return Task.FromResult<ChannelRequestResult<ICredentialAccessTokenRequest>>(new ChannelRequestResult<ICredentialAccessTokenRequest>.Failure(credentialsError ?? "Unable to set credentials"));
            }

            return Task.FromResult<ChannelRequestResult<ICredentialAccessTokenRequest>>(new ChannelRequestResult<ICredentialAccessTokenRequest>.Success(tokenRequest, tempParams));
        }

        async Task<BackChannelResponse> IServerAccessTokenRequestFlow<ICredentialAccessTokenRequest, IAccessToken>.GetTokenResponseAsync(IAccessToken accessToken)
        {
            // Copies the token into a MutableAccessToken so InternalSerializer can write it; the
            // resulting JSON string becomes the body of the Success response.
            var serializable = new MutableAccessToken(accessToken);
            var serializer = new InternalSerializer();
            var json = await serializer.SerializeDocumentStringAsync(serializable);

            return new BackChannelResponse.Success(json);
        }
    }
}
