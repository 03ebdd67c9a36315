using Microsoft.AspNetCore.WebUtilities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Solridex.OAuth2
{
    /// <summary>
    /// A set of utility methods for helping with <see cref="Uri"/>s
    /// </summary>
    public static class UriExtensions
    {
        /// <summary>
        /// An empty query value
        /// </summary>
        public static readonly IReadOnlyDictionary<string, IReadOnlyList<string>> EmptyQuery
            = new Dictionary<string, IReadOnlyList<string>>();

        /// <summary>
        /// Attempts to split a <see cref="Uri"/> into its parts: authority, query, and fragment
        /// </summary>
        /// <param name="target">The <see cref="Uri"/> to split</param>
        /// <param name="uri">The authority (without the query nor fragment) part of the <see cref="Uri"/></param>
        /// <param name="query">The collection of query parameters</param>
        /// <param name="fragment">The fragment part of the <see cref="Uri"/></param>
        /// <returns><see langword="true"/> if the <paramref name="target"/> could be split successfully; otherwise - <see langword="false"/></returns>
        public static bool TrySplitQuery(this Uri target,
                                         [NotNullWhen(true)] out Uri? uri,
                                         [NotNullWhen(true)] out ChannelParameters? query,
                                         [NotNullWhen(true)] out string? fragment)
        {
            // A null target yields false with a null uri and fragment, but query is still set to
            // the empty parameter set, never null.
            if (target is object)
            {
                // Uri.Fragment includes the leading '#', so a length of 1 means an empty fragment;
                // Substring(1) drops the '#'.
                if (target.Fragment is string fr && fr.Length > 1)
                    fragment = fr.Substring(1);
                else
                    fragment = string.Empty;

                // GetLeftPart(Path) keeps scheme, authority and path and drops query and fragment;
                // re-parsing it as absolute means a relative target fails here.
                if (target.GetLeftPart(UriPartial.Path) is string lp && Uri.TryCreate(lp, UriKind.Absolute, out uri))
                {
                    // parse query if not empty
                    if (target.Query is string q && q.Length > 1)
                    {
                        // ParseQuery accepts the leading '?' that Uri.Query keeps, so the raw
                        // value is passed as is.
                        if (QueryHelpers.ParseQuery(q) is Dictionary<string, Microsoft.Extensions.Primitives.StringValues> pq)
                            query = ChannelParameters.Convert(pq, i => i);
                        else
                        {
                            // On this failure path every out value is reset, so callers see no
                            // partly filled result.
                            uri = null;
                            query = ChannelParameters.Empty;
                            fragment = null;
                            return false;
                        }
                    }
                    else
                        query = ChannelParameters.Empty;

                    // Enough to say we were a success
                    return true;
                }
                else
                {
                    // The path part could not be rebuilt as an absolute Uri, so the split fails
                    // with the same reset outputs as a null target.
                    uri = null;
                    query = ChannelParameters.Empty;
                    fragment = null;
                    return false;
                }
            }
            else
            {
                // we fail. We hate null
                uri = null;
                query = ChannelParameters.Empty;
                fragment = null;
                return false;
            }
        }
    }
}
