using System.Net;
using System.Net.Http;
using Newtonsoft.Json;

namespace Solridex.BenchmarkKb
{
    /// <summary>
    /// This class calls the BenchmarkKB REST API
    /// </summary>
    internal class BenchMarkAPI : IBenchmarkKBLibrary
    {
        private Uri benchmarkEndpointURL;
        private const string Content_Type = "application/json";


        public BenchMarkAPI(Uri benchmarkEndpointURL)
        {
            this.benchmarkEndpointURL = benchmarkEndpointURL;
        }

        /// <summary>
        /// makes the appropriate REST API calls to obtain physicians that match the given criteria
        /// Performed Asynchronously and can be cancelled.
        /// </summary>
        /// <param name="sessionKey">
        /// returned by call to LoginAsync and defines an authenticated session.
        /// </param>
        /// <param name="firstRecord">
        /// Number of recordes to skip before returning list of physicians
        /// </param>
        /// <param name="numberOfRecords">
        /// Maximum number of physicians to be return.
        /// </param>
        /// <param name="lastName">
        /// Last name of the Physician to search for
        /// </param>
        /// <param name="firstName">
        /// first name of the Physician to search for
        /// </param>
        /// <param name="specialty">
        /// specialty of the Physician to search for
        /// </param>
        /// <param name="city">
        /// City of the Physician to search for
        /// </param>
        /// <param name="state">
        /// State of the Physician to search for
        /// </param>
        /// <param name="zip">
        /// zip of the Physician to search for
        /// </param>
        /// <param name="cancellationToken">
        /// If this task is cancelled will raise an TaskCancelled Exception
        /// </param>
        public async Task<List<PhysicianEntry>> AssociateSearchAsync(string sessionKey, int firstRecord, int numberOfRecords, string lastName, string firstName, string specialty, string city, string state, string zip, CancellationToken cancellationToken)
        {
            // The relative path resolves against the endpoint's path: with no trailing slash on
            // the endpoint, its last segment is replaced rather than extended.
            Uri requestUrl = new Uri(benchmarkEndpointURL, new Uri("Physician/Lookup", UriKind.Relative));
            string? query = null;

            // Every filter is always sent, even when its value is null or empty; the state value
            // goes out under the property name "states".
            var conditions = new List<EntityFilter>{
                new EntityFilter("firstName", firstName),
                new EntityFilter("lastName", lastName),
                new EntityFilter("specialty", specialty),
                new EntityFilter("city", city),
                new EntityFilter("zip", zip),
                new EntityFilter("states", state)
            };
            // Filters and sorters are serialized to JSON strings first and then embedded as string
            // fields, so the body carries JSON text inside JSON rather than nested arrays.
            string? conditionsString = JsonConvert.SerializeObject(conditions.ToArray());

            var sorters = new List<EntitySort>
                {
                    new EntitySort("lastName", "ASC")
                };
            string? sortersString = JsonConvert.SerializeObject(sorters.ToArray());

            // Skip and Take carry the paging window directly; for example Skip 20 and Take 10 ask
            // for the third page of ten. Query stays null here.
            var val = new
            {
                Range = 1,
                Skip = firstRecord,
                Take = numberOfRecords,
                Query = query,
                Sorters = sortersString,
                Filters = conditionsString
            };
            // The body is UTF-8 JSON and the same media type is sent in the Accept header by
            // CreateModelRequest.
            StringContent? content = new(JsonConvert.SerializeObject(val), System.Text.Encoding.UTF8, Content_Type);

            //for non login calls do not use a cookie container but process cookies manually
            using (var handler = new HttpClientHandler { UseCookies = false })
            using (var httpClient = new HttpClient(handler))
            using (var request = BenchmarkKBHelper.CreateModelRequest(requestUrl, content, sessionKey, Content_Type))
            using (var response = await httpClient.SendAsync(request, cancellationToken))
            {
                //check for error
                if (response is null)
                {
                    // SendAsync does not return null on its own, so this guard only covers an
                    // unusual handler.
                    throw new InvalidOperationException("No Response returned");
                }

                //check for invalid status code
                if (response.StatusCode is not HttpStatusCode.OK)
                {
                    // Any status other than 200 fails, including other success codes such as 204.
                    throw new InvalidOperationException(
                        $"Invalid Response Code: {response.StatusCode}");
                }

                //deseliaze the result
                PhysicianEntries? physicianResponse = JsonConvert.DeserializeObject<PhysicianEntries>(await response.Content.ReadAsStringAsync());

                //check if the result was valid
                if (physicianResponse is null)
                {
                    // This message says xml although this client reads JSON; only a body that
                    // deserializes to null reaches it.
                    throw new InvalidOperationException("Invalid xml response");
                }

                //return physicians
                return physicianResponse.Entries;
            }
        }

        /// <summary>
        /// makes the appropriate REST API calls to obtain a sessionKey to be used
        /// on the next call to the library.
        /// Performed Asynchronously and can be cancelled.
        /// </summary>
        /// <param name="username">
        /// The username of your benchmark account.
        /// </param>
        /// <param name="password">
        /// The password of your benchmark account.
        /// </param>
        /// <param name="integratorID">
        /// The id of the Interfix Integrator making the request.
        /// </param>
        /// <param name="integratorPassword">
        /// The password of the Interfix Integrator making the request.
        /// </param>
        /// <param name="cancellationToken">
        /// If this task is cancelled will raise an TaskCancelled Exception
        /// </param>
        public async Task<string> LoginAsync(string username, System.Security.SecureString password, string integratorID, System.Security.SecureString integratorPassword, CancellationToken cancellationToken)
        {
            // Sign-in goes to the same base endpoint as lookup, resolved with the same
            // relative-path rule.
            Uri requestUrl = new Uri(benchmarkEndpointURL, new Uri("Authentication/SignIn", UriKind.Relative));

            //serialize and post the content to the benchmarkkb server
            StringContent? content = new(JsonConvert.SerializeObject(new
            {
                Username = username,
                Password = new System.Net.NetworkCredential(string.Empty, password).Password,
                IntegratorID = integratorID,
                IntegratorPassword = new System.Net.NetworkCredential(string.Empty, integratorPassword).Password
            }), System.Text.Encoding.UTF8, Content_Type);


            // This client keeps the default cookie handling; the session cookie is read from the
            // response headers rather than from a container.
            using (HttpClient? httpClient = new HttpClient())
            using (var request = BenchmarkKBHelper.CreateModelRequest(requestUrl, content, null, Content_Type))
            using (var response = await httpClient.SendAsync(request, cancellationToken))
            {
                //check for error
                if (response is null)
                {
                    throw new InvalidOperationException("No Response returned");
                }

                //check for invalid status code
                if (response.StatusCode is not HttpStatusCode.OK)
                {
                    throw new InvalidOperationException(
                        $"Invalid Response Code: {response.StatusCode}");
                }

                //find and check the session key from the headers
                if (response.Headers.TryGetValues("Set-Cookie", out var values))
                {
                    // Only the first Set-Cookie value is kept and returned whole, attributes
                    // included; it is later sent back verbatim as the Cookie header.
                    string? sessionKey = values.FirstOrDefault();
                    if (sessionKey != null)
                        return sessionKey;
                }
                // Reached when the header is absent or has no values, so a 200 without a cookie
                // still counts as a failed login.
                throw new InvalidOperationException("Session key was not returned");
            }
        }
    }
}
