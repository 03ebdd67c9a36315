using System.Net;
using Solridex.Core;
using Solridex.Core.Http;

namespace Solridex.BenchmarkKb
{
    /// <summary>
    /// This class calls the BenchmarkKB REST API
    /// </summary>
    internal class BenchMarkAPILegacy : IBenchmarkKBLibrary
    {
        /// <summary>
        /// The endpoint is fixed per instance; both calls resolve their paths against it.
        /// </summary>
        private Uri benchmarkEndpointURL;
        /// <summary>
        /// One serializer instance is shared by request building and response parsing for this
        /// client.
        /// </summary>
        private BenchmarkKbXmlSerializer xmlSerializer;
        private const string Content_Type = "application/xml";


        public BenchMarkAPILegacy(Uri benchmarkEndpointURL)
        {
            this.benchmarkEndpointURL = benchmarkEndpointURL;
            xmlSerializer = new BenchmarkKbXmlSerializer();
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
            Uri requestUrl = new Uri(benchmarkEndpointURL, new Uri("Physician/Lookup", UriKind.Relative));

            // The parameters are written as a Lookup element in the BenchmarkKB namespace. Null
            // filter values are still sent as elements, marked nil by the string serializer.
            XmlContent<AssociateSearchParameters> content = XmlContent.Create(new AssociateSearchParameters()
            {
                FirstRecord = firstRecord,
                NumberOfRecords = numberOfRecords,
                LastName = new BenchmarkKbString { Value = lastName },
                FirstName = new BenchmarkKbString { Value = firstName },
                Specialty = new BenchmarkKbString { Value = specialty },
                City = new BenchmarkKbString { Value = city },
                State = new BenchmarkKbString { Value = state },
                Zip = new BenchmarkKbString { Value = zip },
                Direction = "ASC",
                SortBy = "lastName",
            }, xmlSerializer, BenchmarkKBHelper.LOOKUP_ELEMENT_NAME, BenchmarkKBHelper.BENCHMARKKB_NAMESPACE);
            // The root declares the schema-instance prefix once, so nil attributes on child
            // elements can reuse it instead of each declaring it again.
            content.AddRootNamespace(BenchmarkKBHelper.XML_SCHEMA_PREFIX, BenchmarkKBHelper.XML_SCHEMA_NAMESPACE);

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
                    throw new InvalidOperationException(
                        $"Invalid Response Code: {response.StatusCode}");
                }

                //deseliaze the result
                string xml = await response.Content.ReadAsStringAsync();
                // The whole body is read into a string before parsing, so the full response is
                // held in memory.
                PhysicianEntries? physicianResponse = await xmlSerializer.DeserializeDocumentAsync<PhysicianEntries>(xml);

                //check if the result was valid
                if (physicianResponse is null)
                {
                    // Only a document that deserializes to null reaches this; malformed XML fails
                    // inside the serializer instead.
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
            XmlContent<LoginParameters> content = XmlContent.Create(new LoginParameters
            {
                Username = username,
                Password = password,
                IntegratorID = integratorID,
                IntegratorPassword = integratorPassword
            }, xmlSerializer, BenchmarkKBHelper.SIGNIN_ELEMENT_NAME, BenchmarkKBHelper.BENCHMARKKB_NAMESPACE);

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
                    // included.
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
