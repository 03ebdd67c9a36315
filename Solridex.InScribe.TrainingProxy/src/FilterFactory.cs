/*
 * Builds predicates for filtering sequences. The CombineFilter overloads OR two to five predicates
 * into one. CreateWildCardFilter builds a case-insensitive text test on one field of each item.
 * FilterResults applies a predicate to a sequence that may be null. Predicates can be combined
 * before being passed to FilterResults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Solridex.InScribe.TrainingProxy
{
    internal static class FilterFactory
    {
        internal static Func<T, bool> CombineFilter<T>(Func<T, bool> f0, Func<T, bool> f1)
        {
            // Short-circuits: f1 runs only when f0 returns false, so the combined filter is true
            // if either is true.
            Func<T, bool> filter = (i) =>
            {
                if (f0(i)) return true;
                if (f1(i)) return true;
                return false;
            };
            return filter;
        }

        internal static Func<T, bool> CombineFilter<T>(Func<T, bool> f0, Func<T, bool> f1, Func<T, bool> f2)
        {
            // Nesting keeps evaluation left to right, so f0 is tried first and each later
            // predicate runs only while all earlier ones are false.
            return CombineFilter(CombineFilter(f0, f1), f2);
        }

        internal static Func<T, bool> CombineFilter<T>(Func<T, bool> f0, Func<T, bool> f1, Func<T, bool> f2, Func<T, bool> f3)
        {
            return CombineFilter(CombineFilter(f0, f1, f2), f3);
        }

        internal static Func<T, bool> CombineFilter<T>(Func<T, bool> f0, Func<T, bool> f1, Func<T, bool> f2, Func<T, bool> f3, Func<T, bool> f4)
        {
            return CombineFilter(CombineFilter(f0, f1, f2, f3), f4);
        }

        internal static IEnumerable<T> FilterResults<T>(this IEnumerable<T> currentItems, Func<T, bool> filter)
        {
            //Return result or empty is null
            if (currentItems == null)
                return Enumerable.Empty<T>();

            // Where is deferred, so the filter runs only when the result is enumerated.
            return currentItems.Where(filter);
        }

        internal static Func<T, bool> CreateWildCardFilter<T>(Func<T, string> fieldAccessor, string match, WildCardFilterMatchType filterType)
        {
            Regex? regEx;
            //Assume wild card search if match contains '%'
            if (match.Contains("%"))
            {
                // Regex.Escape leaves '%' as is, so each '%' becomes ".*". For example "ab%cd"
                // yields "ab.*cd", which in StartsWith mode becomes "\Aab.*cd" and matches "abXcd"
                // but not "xabcd". In other modes the pattern can match anywhere in the value.
                string escaped = Regex.Escape(match.Trim()).Replace("%", ".*");

                //Check for starts with
                if (filterType == WildCardFilterMatchType.StartsWith)
                    escaped = "\\A" + escaped;

                //Create regex to match
                regEx = new Regex($"{escaped}", RegexOptions.IgnoreCase);
            }
            else
                regEx = null;


            // A failed regex test falls through to the literal checks. These compare against the
            // trimmed match, '%' characters included, while the field value itself is not trimmed.
            Func<T, bool> filter = (i) =>
            {
                //Null guard for record
                var searchValue = fieldAccessor(i);
                if (searchValue == null)
                    return false;

                //If wild card search then check becomes reg ex
                if (regEx != null && regEx.IsMatch(searchValue))
                    return true;

                //Else test for standard matching mode
                if (filterType == WildCardFilterMatchType.Contains && searchValue.IndexOf(match.Trim(), StringComparison.CurrentCultureIgnoreCase) >= 0)
                    return true;

                // This is the only literal test in StartsWith mode. For example, a value "Abcd"
                // passes for match " ab " because the match is trimmed and case is ignored.
                if (searchValue.StartsWith(match.Trim(), StringComparison.CurrentCultureIgnoreCase))
                    return true;

                return false;
            };

            return filter;
        }
    }
}
