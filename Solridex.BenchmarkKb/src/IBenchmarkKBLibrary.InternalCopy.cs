/*
 * Shared contract for the JSON and XML clients; BenchmarkKbLibrary picks one by endpoint URL. The
 * key LoginAsync returns feeds AssociateSearchAsync.
 */
using System.Security;

namespace Solridex.BenchmarkKb
{
    internal interface IBenchmarkKBLibrary
    {
        Task<string> LoginAsync(string username, SecureString password, string integratorID, SecureString integratorPassword, CancellationToken cancellationToken);
        Task<List<PhysicianEntry>> AssociateSearchAsync(string sessionKey, int firstRecord, int numberOfRecords, string lastName, string firstName, string specialty, string city, string state, string zip, CancellationToken cancellationToken);
    }
}
