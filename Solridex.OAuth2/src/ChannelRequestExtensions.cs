/*
 * Extension methods that derive new channel requests or values from an existing request without
 * changing it. AddingQuery and AddingForm copy the original parameters and then append the new
 * ones, so a repeated key gains values rather than being replaced. Both rebuild the request
 * through ChannelRequestFactory.Form, which validates the endpoint again. GetEndpointWithQuery
 * renders the query back into the endpoint URI.
 */
namespace Solridex.OAuth2
{
    using Solridex.Core;
    using System;
    using Microsoft.AspNetCore.WebUtilities;

    public static class ChannelRequestExtensions
    {
        public static IChannelRequest AddingQuery(this IChannelRequest channelRequest, ChannelParameters? query)
        {
            var mergedQuery = new MutableChannelParameters();

            var originalQueryParameters = channelRequest.Query;
            if (originalQueryParameters != null)
            {
                mergedQuery.InsertAll(originalQueryParameters);
            }

            if (query != null)
            {
                mergedQuery.InsertAll(query);
            }

            // This always produces a form-style request, even when the original request carried
            // only a query.
            return ChannelRequestFactory.Form(channelRequest.Endpoint, mergedQuery, channelRequest.Form);
        }

        public static IChannelRequest AddingForm(this IChannelRequest channelRequest, ChannelParameters? form)
        {
            var mergedForm = new MutableChannelParameters();

            var originalFormParameters = channelRequest.Form;
            if (originalFormParameters != null)
            {
                mergedForm.InsertAll(originalFormParameters);
            }

            if (form != null)
            {
                mergedForm.InsertAll(form);
            }

            return ChannelRequestFactory.Form(channelRequest.Endpoint, channelRequest.Query, mergedForm);
        }

        /// <summary>
        /// For a shared key, query values come before form values. The result is a new mutable set
        /// that is separate from both sources.
        /// </summary>
        public static ChannelParameters CombineAllParameters(this IChannelRequest channelRequest)
        {
            var allParameters = new MutableChannelParameters();

            var queryParameters = channelRequest.Query;
            if (queryParameters != null)
            {
                allParameters.InsertAll(queryParameters);
            }

            var formParameters = channelRequest.Form;
            if (formParameters != null)
            {
                allParameters.InsertAll(formParameters);
            }

            return allParameters;
        }

        public static Uri GetEndpointWithQuery(this IChannelRequest channelRequest)
        {
            var endpoint = channelRequest.Endpoint;
            // No URI can be built without an endpoint, so this throws InvalidOperationException.
            if (endpoint == null)
                throw new InvalidOperationException("Channel Request does not have an endpoint.");

            string endpointUriWithQuery;
            var query = channelRequest.Query;
            if (query != null)
            {
                endpointUriWithQuery = endpoint.ToString();

                foreach (var currentParameter in query)
                {
                    foreach (string currentParameterValue in currentParameter.Value)
                    {
                        // Each value of a multi-valued key adds its own pair. For example, key
                        // scope with values a and b appends scope=a and then scope=b, each escaped
                        // by QueryHelpers.
                        endpointUriWithQuery =
                            QueryHelpers.AddQueryString(endpointUriWithQuery, currentParameter.Key, currentParameterValue);
                    }
                }
            }
            else
            {
                endpointUriWithQuery = endpoint.ToString();
            }

            return new Uri(endpointUriWithQuery);
        }
    }
}
