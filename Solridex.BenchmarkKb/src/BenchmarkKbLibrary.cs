using System.Diagnostics;
using Solridex.Core.Http;

namespace Solridex.BenchmarkKb
{
    /// <summary>
    /// This class provides an interface to the BenchmarkKB Api
    /// </summary>
    public class BenchmarkKbLibrary : IBenchmarkKBLibrary
    {
        /// <summary>
        /// The trace source is named after the runtime type, so a listener configured for that full
        /// name receives the start, error and stop events.
        /// </summary>
        private TraceSource traceSource;
        private IBenchmarkKBLibrary _benchmarkKBLibrary;

        public BenchmarkKbLibrary(Uri benchmarkEndpointURL)
        {
            traceSource = new TraceSource(GetType().FullName!);
            // Only an exact match with this address selects the XML client; any other URI,
            // including one with a different path, selects the JSON client.
            if (benchmarkEndpointURL == new Uri("https://benchmarkkb.interfix.biz"))
            {
                _benchmarkKBLibrary = new BenchMarkAPILegacy(benchmarkEndpointURL);
            }
            else
            {
                _benchmarkKBLibrary = new BenchMarkAPI(benchmarkEndpointURL);
            }
            
        }


        /// <summary>
        /// Interacts with the benchmarkKB API to get back a valid sessionKey to be used on future calls to the library.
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
            // Every call logs Start, and Stop in finally, so each Start has a matching Stop even
            // when the call throws.
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(LoginAsync));
            try
            {
                return await _benchmarkKBLibrary.LoginAsync(username, password, integratorID, integratorPassword, cancellationToken);
            }
            catch (Exception ex)
            {
                // Errors are logged and then rethrown unchanged, keeping the original stack trace
                // for the caller.
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(LoginAsync)}: {ex}");
                throw;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Interacts with the benchmarkKB API to get back a list of physicians.
        /// Performed Asynchronously and can be cancelled.
        /// </summary>
        /// <param name="sessionKey">
        /// The session key obtained by calling LoginAsync.
        /// </param>
        /// <param name="firstRecord">
        /// Number of recordes to skip before returning list of physicians.
        /// </param>
        /// <param name="numberOfRecords">
        /// Maximum number of physicians to be returned.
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
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(AssociateSearchAsync));
            try
            {
                // Only null is rejected here; an empty or expired key is passed to the server and
                // fails there.
                if(sessionKey is null)
                {
                    throw new InvalidOperationException("Login required for associate search");
                }

                return await _benchmarkKBLibrary.AssociateSearchAsync(sessionKey, firstRecord, numberOfRecords, lastName, firstName, specialty, city, state, zip, cancellationToken);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(AssociateSearchAsync)}: {ex}");
                throw;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
