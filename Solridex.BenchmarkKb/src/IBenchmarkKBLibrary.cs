/*
 * Declares the library calls: LoginAsync yields a string, and AssociateSearchAsync takes a session
 * key string plus paging and filter values and returns physician entries; both accept a
 * cancellation token.
 */
using System.Collections.Generic;
using System.Security;

namespace Solridex.BenchmarkKb
{
    public interface IBenchmarkKBLibrary
    {
        System.Threading.Tasks.Task<string> LoginAsync(string username, SecureString password, string integratorID, SecureString integratorPassword, System.Threading.CancellationToken cancellationToken);
        System.Threading.Tasks.Task<List<PhysicianEntry>> AssociateSearchAsync(string sessionKey, int firstRecord, int numberOfRecords, string lastName, string firstName, string specialty, string city, string state, string zip, System.Threading.CancellationToken cancellationToken);
    }
}
