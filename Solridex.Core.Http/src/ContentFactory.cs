using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace Solridex.Core.Http;

/// <summary>
/// Provides a small set of factory methods for generating known content for
/// use with HTTP requests.
/// </summary>
public static class ContentFactory
{
    /// <summary>
    /// Creates a <see cref="FormUrlEncodedContent"/> from the specified
    /// <paramref name="dictionary"/> of key/value pairs.
    /// </summary>
    /// <param name="dictionary">
    /// The dictionary from which to create the content.
    /// </param>
    /// <returns>A <see cref="FormUrlEncodedContent"/> instance.</returns>
    public static FormUrlEncodedContent FormUrlEncodedContent(
        IReadOnlyDictionary<string, string> dictionary) => 
        new(dictionary.ToArray());
}
