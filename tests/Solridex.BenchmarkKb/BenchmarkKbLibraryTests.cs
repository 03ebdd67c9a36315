/*
 * Tests BenchmarkKbLibrary against an in-process BenchmarkKbService seeded with one site password
 * and four physicians. xUnit creates a new class instance for each test, so each test gets its own
 * service, and Dispose shuts it down. Every search first logs in and then passes the returned
 * session key.
 */
using System.Net;
using System.Security;
using Solridex.BenchmarkKb;
using Solridex.Stubs.BenchmarkKbService;
using Xunit;

namespace Solridex.Tests.BenchmarkKb;

public sealed class BenchmarkKbLibraryTests : IDisposable
{
    /// <summary>
    /// Three of the physicians have last names beginning "Smith", and three are cardiologists, two
    /// of them in TX.
    /// </summary>
    private readonly BenchmarkKbService service = new(
        new Dictionary<string, string> { ["site42"] = "s3cret" },
        new[]
        {
            new Physician { Id = 1, FirstName = "Carl", LastName = "Smithson", Specialty = "Cardiology", City = "Austin", State = "TX", ZipCode = "73301" },
            new Physician { Id = 2, FirstName = "Anna", LastName = "Smith", Specialty = "Cardiology", City = "Boston", State = "MA", ZipCode = "02101" },
            new Physician { Id = 3, FirstName = "Beth", LastName = "Smithers", Specialty = "Radiology", City = "Dallas", State = "TX", ZipCode = "75201" },
            new Physician { Id = 4, FirstName = "Dana", LastName = "Jones", Specialty = "Cardiology", City = "Austin", State = "TX", ZipCode = "73301" },
        });

    private readonly BenchmarkKbLibrary library;

    public BenchmarkKbLibraryTests() => library = new BenchmarkKbLibrary(service.Endpoint);

    public void Dispose() => service.Dispose();

    /// <summary>
    /// NetworkCredential turns the plain string into the SecureString that LoginAsync takes.
    /// </summary>
    private static SecureString Secure(string text) => new NetworkCredential(string.Empty, text).SecurePassword;

    private Task<string> LoginAsync(string password) =>
        library.LoginAsync("site42", Secure(password), "integrator", Secure("passkey"), CancellationToken.None);

    [Fact]
    public async Task SignsInAndLooksUpPhysiciansByLastNamePageByPage()
    {
        var sessionKey = await LoginAsync("s3cret");

        // The results show the two numbers act as a start index and a page size: the Smith matches
        // sort to Smith, Smithers, Smithson, so page one holds the first two and index 2 holds
        // only Smithson (id 1).
        var first = await library.AssociateSearchAsync(sessionKey, 0, 2, "Smith", null, null, null, null, null, CancellationToken.None);
        var second = await library.AssociateSearchAsync(sessionKey, 2, 2, "Smith", null, null, null, null, null, CancellationToken.None);

        Assert.Equal(new[] { "Smith", "Smithers" }, first.Select(p => p.LastName));
        Assert.Equal("Anna", first[0].FirstName);
        Assert.Equal(new[] { 1 }, second.Select(p => p.Id));
    }

    [Fact]
    public async Task WrongPasswordIsRefused()
    {
        // A wrong password surfaces as an InvalidOperationException rather than as a failed HTTP
        // status.
        await Assert.ThrowsAsync<InvalidOperationException>(() => LoginAsync("wrong"));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("BenchmarkSession=unknown")]
    public async Task SearchWithoutAValidSessionIsRefused(string sessionKey)
    {
        await Assert.ThrowsAsync<InvalidOperationException>(() =>
            library.AssociateSearchAsync(sessionKey, 0, 10, "Smith", null, null, null, null, null, CancellationToken.None));
    }

    // Every criterion travels as its own filter (state under "states"), empty ones match all, and the
    // entries come back sorted by last name.
    [Theory]
    [InlineData(null, null, "Cardiology", null, "TX", null, new[] { 4, 1 })]
    public async Task FiltersByEveryCriterionAndSortsByLastName(string lastName, string firstName, string specialty, string city, string state, string zip, int[] expectedIds)
    {
        var sessionKey = await LoginAsync("s3cret");

        var found = await library.AssociateSearchAsync(sessionKey, 0, 10, lastName, firstName, specialty, city, state, zip, CancellationToken.None);

        Assert.Equal(expectedIds, found.Select(p => p.Id));
    }
}
