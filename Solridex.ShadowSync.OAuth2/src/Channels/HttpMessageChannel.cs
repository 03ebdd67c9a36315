/*
 * Adapts one pair of `HttpRequestMessage` and `HttpResponseMessage` to the authorization channel.
 * `ReceiveAsync` turns the incoming request into a channel request: a form request for POST, and a
 * query or bare-URI request otherwise. `SendAsync` answers by turning the response into a 302
 * redirect whose query carries the request's parameters. Both methods work on the messages given
 * to the constructor, and `SendAsync` changes the response's headers and status in place.
 */
using Solridex.OAuth2;
using System.Net;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Text;
using System.Web;

namespace Solridex.ShadowSync.OAuth2.Channels;

public class HttpMessageChannel : IAuthorizationChannel
{
    private HttpRequestMessage requestMessage;
    private HttpResponseMessage responseMessage;

    public HttpMessageChannel(
        HttpRequestMessage requestMessage,
        HttpResponseMessage responseMessage)
    {
        this.requestMessage = requestMessage;
        this.responseMessage = responseMessage;
    }

    public async Task<IChannelRequest> ReceiveAsync()
    {
        // The endpoint keeps only the scheme, authority and path, so query parameters are passed
        // on separately rather than inside the endpoint.
        var endpoint = new Uri(requestMessage.RequestUri!.GetLeftPart(UriPartial.Path));

        ChannelParameters queryChannelParameters;
        // When the query cannot be split, an empty parameter set is used rather than failing the
        // request.
        if (!requestMessage.RequestUri.TrySplitQuery(out _, out queryChannelParameters!, out _))
        {
            queryChannelParameters = ChannelParameters.Empty;
        }

        if (requestMessage.Method == HttpMethod.Post)
        {
            // A POST carries parameters in both places, so the form body is read and kept apart
            // from the query parameters.
            var formData = await requestMessage.Content!.ReadAsFormDataAsync();
            var formChannelParameters = ChannelParameters.Convert(formData, i => i.AllKeys!, (i, key) => i.GetValues(key)!);

            return ChannelRequestFactory.Form(endpoint, queryChannelParameters, formChannelParameters);
        }
        else
        {
            // A query with no parameters yields a bare URI request rather than an empty query
            // request.
            if (queryChannelParameters != null && queryChannelParameters.Count > 0)
                return ChannelRequestFactory.Query(endpoint, queryChannelParameters);
            else
                return ChannelRequestFactory.Uri(endpoint);
        }
    }

    public Task SendAsync(IChannelRequest request)
    {
        responseMessage.Headers.CacheControl = new CacheControlHeaderValue()
        {
            NoStore = true
        };
        responseMessage.Headers.Add("Pragma", "no-cache");

        // A redirect can carry only query parameters, so a non-empty form is rejected.
        if (request.Form is { Count: > 0 })
            throw new InvalidOperationException("Invalid request channel: Form");

        if (request.Endpoint is { } endpoint)
        {
            var queryBuilder = new StringBuilder();
            if (request.Query != null)
            {
                foreach (var i in request.Query.Flatten())
                {
                    // Pairs with a null key or value are skipped rather than written as empty.
                    if (i.Key == null)
                        continue;
                    if (i.Value == null)
                        continue;

                    // Keys and values are escaped as data, so '&' or '=' inside them keep
                    // the query splitting as intended.
                    var encodedKey = Uri.EscapeDataString(i.Key);
                    var encodedValue = Uri.EscapeDataString(i.Value);

                    // For example, pairs `a`="1" and `b`="x y" build "a=1&b=x%20y".
                    var separator = queryBuilder.Length > 0 ? "&" : "";
                    queryBuilder.Append($"{separator}{encodedKey}={encodedValue}");
                }
            }

            // Setting `Query` replaces any query the endpoint already had. With no pairs it is set
            // to null, which leaves the query empty.
            var uri = new UriBuilder(endpoint)
            {
                Query = queryBuilder.Length > 0
                    ? queryBuilder.ToString()!
                    : null
            };

            // The response becomes a 302 whose `Location` is the built URI.
            responseMessage.StatusCode = HttpStatusCode.Redirect;
            responseMessage.Headers.Location = uri.Uri;

            return Task.CompletedTask;
        }
        else
        {
            throw new InvalidOperationException("No endpoint specified for request channel");
        }
    }
}
