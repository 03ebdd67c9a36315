/*
 * Builds channel requests from an endpoint URI plus optional query and form parameters. Each
 * factory method first validates the endpoint and splits any query string out of it. Query
 * parameters found in the URI are appended after the explicitly passed ones, and the request keeps
 * the URI without its query. The private request classes are read-only holders that replace null
 * parameter sets with the shared empty set. The AsTokenChannelRequest extensions copy a request's
 * parts and attach optional client credentials.
 */
namespace Solridex.OAuth2
{
    using System;

    public static class ChannelRequestFactory
    {
        /// <summary>
        /// Throws InvalidOperationException for a relative URI, a file or UNC path, or a URI with
        /// user info. Otherwise it returns the URI without its query, together with the parsed
        /// query.
        /// </summary>
        private static void ValidateEndpoint(Uri unvalidatedUri, out Uri uri, out ChannelParameters query)
        {
            if (unvalidatedUri.IsAbsoluteUri == false)
                throw new InvalidOperationException($"Channel request endpoint must be an absoute URI: {unvalidatedUri}");

            if (unvalidatedUri.IsUnc || unvalidatedUri.IsFile)
                throw new InvalidOperationException($"Channel request endpoint cannot be a file path: {unvalidatedUri}");

            // Any user info in the URI is rejected, even a user name without a password.
            if (unvalidatedUri.UserInfo != null && unvalidatedUri.UserInfo.Length > 0)
                throw new InvalidOperationException($"Channel request endpoint cannot contain credentials: {unvalidatedUri}");

            if (!unvalidatedUri.TrySplitQuery(out uri, out query, out var queryParsingError))
                throw new InvalidOperationException($"Unable to parse channel request endpoint: {unvalidatedUri}");
        }

        public static IChannelRequest Uri(Uri endpoint)
        {
            ValidateEndpoint(endpoint, out var baseUri, out var query);
            return new QueryChannel(baseUri, query);
        }

        public static IChannelRequest Query(Uri endpoint, ChannelParameters query)
        {
            // A null query is treated as empty, so only the URI's own query remains.
            if (query == null)
                query = ChannelParameters.Empty;

            ValidateEndpoint(endpoint, out var baseUri, out var endpointQuery);

            var mutableQuery = new MutableChannelParameters(query);
            // Explicit values come first for a shared key. For example, query scope=a with an
            // endpoint ending in ?scope=b gives scope the values [a, b].
            mutableQuery.InsertAll(endpointQuery);

            return new QueryChannel(baseUri, mutableQuery);
        }

        public static IChannelRequest Form(Uri endpoint, ChannelParameters query, ChannelParameters form)
        {
            ValidateEndpoint(endpoint, out var baseUri, out var endpointQuery);

            var mutableQuery = new MutableChannelParameters(query);
            mutableQuery.InsertAll(endpointQuery);

            // The form is stored as given; FormChannel substitutes the empty set when it is null.
            return new FormChannel(baseUri, mutableQuery, form);
        }

        public static ITokenChannelRequest AsTokenChannelRequest(this IChannelRequest channelRequest)
        {
            // Credentials are null here, so HttpClientBackChannelClient sends no Authorization
            // header for this request.
            return new TokenChannelRequest(channelRequest.Endpoint, channelRequest.Query, channelRequest.Form, null);
        }

        public static ITokenChannelRequest AsTokenChannelRequest(this IChannelRequest channelRequest, ClientCredentials credentials)
        {
            return new TokenChannelRequest(channelRequest.Endpoint, channelRequest.Query, channelRequest.Form, credentials);
        }

        /// <summary>
        /// A query-only request; its Form is always the empty set.
        /// </summary>
        private sealed class QueryChannel : IChannelRequest
        {
            private readonly Uri endpoint;
            private readonly ChannelParameters query;

            public QueryChannel(Uri endpoint, ChannelParameters query)
            {
                this.endpoint = endpoint;
                this.query = query ?? ChannelParameters.Empty;
            }

            Uri IChannelRequest.Endpoint
            {
                get { return endpoint; }
            }

            ChannelParameters IChannelRequest.Query
            {
                get { return query; }
            }

            ChannelParameters IChannelRequest.Form
            {
                get { return ChannelParameters.Empty; }
            }
        }

        private sealed class FormChannel : IChannelRequest
        {
            private readonly Uri endpoint;
            private readonly ChannelParameters query;
            private readonly ChannelParameters form;

            public FormChannel(Uri endpoint, ChannelParameters query, ChannelParameters form)
            {
                this.endpoint = endpoint;
                this.query = query ?? ChannelParameters.Empty;
                this.form = form ?? ChannelParameters.Empty;
            }

            Uri IChannelRequest.Endpoint
            {
                get { return endpoint; }
            }

            ChannelParameters IChannelRequest.Query
            {
                get { return query; }
            }

            ChannelParameters IChannelRequest.Form
            {
                get { return form; }
            }
        }

        /// <summary>
        /// Null query and form become empty, but null credentials stay null.
        /// </summary>
        private sealed class TokenChannelRequest : ITokenChannelRequest
        {
            private readonly Uri endpoint;
            private readonly ChannelParameters query;
            private readonly ChannelParameters form;
            private readonly ClientCredentials credentials;

            public TokenChannelRequest(Uri endpoint, ChannelParameters query, ChannelParameters form, ClientCredentials credentials)
            {
                this.endpoint = endpoint;
                this.query = query ?? ChannelParameters.Empty;
                this.form = form ?? ChannelParameters.Empty;
                this.credentials = credentials;
            }

            Uri IChannelRequest.Endpoint
            {
                get { return endpoint; }
            }

            ChannelParameters IChannelRequest.Query
            {
                get { return query; }
            }

            ChannelParameters IChannelRequest.Form
            {
                get { return form; }
            }

            ClientCredentials ITokenChannelRequest.Credentials
            {
                get { return credentials; }
            }
        }
    }
}
