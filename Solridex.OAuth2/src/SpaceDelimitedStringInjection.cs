/*
 * Converts a list of strings to one space-separated string and back, passing null through in both
 * directions.
 */
namespace Solridex.OAuth2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Solridex.Core;

    public class SpaceDelimitedStringInjection : IReversibleInjection<List<string>, string>
    {
        public static readonly IReversibleInjection<List<string>, string> Instance = new SpaceDelimitedStringInjection();

        string IInjection<List<string>, string>.Apply(List<string> source)
        {
            if (source == null)
                return null;
            return String.Join(" ", source);
        }

        bool IReversibleInjection<List<string>, string>.TryReverse(string target, out List<string> source)
        {
            if (target == null)
            {
                source = null;
                return true;
            }

            // Empty text gives an empty list rather than null.
            if (target == string.Empty)
            {
                source = new List<string>();
                return true;
            }

            // Runs of spaces collapse, so "a  b " gives [a, b]. Only the space character
            // separates, not tabs. An element that itself contains a space comes back as two
            // elements.
            source = target.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            return true;
        }
    }
}
