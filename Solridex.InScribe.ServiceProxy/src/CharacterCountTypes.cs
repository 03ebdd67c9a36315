namespace Solridex.InScribe.ServiceProxy
{
    using System;

    /// <summary>
    /// Static functions and constants for working with the character-count-types controlled-vocabulary dictionary.
    /// </summary>
    public static class CharacterCountTypes
    {
        /// <summary>
        /// Take the value-name in any case and return the integer-value of the entry from the CharacterCountTypes controlled vocabulary dictionary.
        /// </summary>
        /// <param name="name">Value-name</param>
        /// <returns>Value in the CharacterCountTypes controlled vocabulary dictionary.</returns>
        public static int GetValue(string name)
        {
            // The match ignores case because the name is upper-cased with the invariant culture
            // first, so "allcharacters" and "AllCharacters" both give 1. A null name throws
            // NullReferenceException here, not ArgumentOutOfRangeException.
            switch (name.ToUpperInvariant())
            {
                // Case labels must stay upper-case. A label with any lower-case letter could never
                // match the upper-cased input.
                case "ALLCHARACTERS":
                    return AllCharacters;
                case "VISIBLEBLACKCHARACTERS":
                    return VisibleBlackCharacters;
                default:
                    // Any name outside the vocabulary, including an empty string, ends here.
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Take the URI of the CharacterCountTypes controlled vocabulary term and return the integer-value of the entry from the dictionary.
        /// </summary>
        /// <param name="uriValue">URI of the vocabulary-term</param>
        /// <returns>Value of the vocabulary-term</returns>
        public static int GetValue(Uri uriValue)
        {
            // Matching is an exact, case-sensitive comparison of the Uri's string form against the
            // constants below. A term address written differently, for example with a trailing
            // slash or a changed path case, is not recognised and throws.
            switch (uriValue.ToString())
            {
                case AllCharactersUriString:
                    return AllCharacters;
                case VisibleBlackCharactersUriString:
                    return VisibleBlackCharacters;
                default:
                    // An unknown address throws. A null Uri throws NullReferenceException before
                    // the switch is reached.
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// These numbers are the values exchanged for the terms. The URI and name tables below must
        /// map to the same pairs, so each term keeps one number, one name and one address.
        /// </summary>
        public const int AllCharacters = 1;
        public const int VisibleBlackCharacters = 2;

        /// <summary>
        /// Take the value in the CharacterCountTypes controlled vocabulary and return the name of the enty in the dictionary.
        /// </summary>
        /// <param name="value">Value in the CharacterCountTypes controlled vocabulary dictionary</param>
        /// <returns>Name of the value-name</returns>
        public static string GetName(int value)
        {
            // There is no entry for 0, so the default int value is never a valid term and always
            // throws.
            switch (value)
            {
                case AllCharacters:
                    return "AllCharacters";
                case VisibleBlackCharacters:
                    return "VisibleBlackCharacters";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Take the URI of the CharacterCountTypes controlled vocabulary term and return the name.
        /// </summary>
        /// <param name="uriValue">URI of the vocabulary-term</param>
        /// <returns>Name of the vocabulary-term</returns>
        public static string GetName(Uri uriValue)
        {
            // This uses the same exact string match as GetValue(Uri), so both overloads accept and
            // reject the same addresses.
            switch (uriValue.ToString())
            {
                case AllCharactersUriString:
                    return "AllCharacters";
                case VisibleBlackCharactersUriString:
                    return "VisibleBlackCharacters";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Take the value-term and return the URI of the vocabulary-term.
        /// </summary>
        /// <param name="value">Value-term</param>
        /// <returns>URI of the vocabulary-term.</returns>
        public static Uri GetUri(int value)
        {
            // This returns the shared static Uri instances, so repeated calls for one value give
            // the same object.
            switch (value)
            {
                case AllCharacters:
                    return AllCharactersUri;
                case VisibleBlackCharacters:
                    return VisibleBlackCharactersUri;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Take the name-term and return the URI of the vocabulary-term.
        /// </summary>
        /// <param name="name">Name-term</param>
        /// <returns>URI of the vocabulary-term.</returns>
        public static Uri GetUri(string name)
        {
            // This uses the same case-insensitive name matching as GetValue(string).
            switch (name.ToUpperInvariant())
            {
                case "ALLCHARACTERS":
                    return AllCharactersUri;
                case "VISIBLEBLACKCHARACTERS":
                    return VisibleBlackCharactersUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// These strings are the case labels for the Uri lookups and the source of the Uri objects.
        /// Changing one changes which incoming addresses are recognised.
        /// </summary>
        public const string AllCharactersUriString = "http://atom.vocabulary.example/CharacterCountType/AllCharacters";
        public const string VisibleBlackCharactersUriString = "http://atom.vocabulary.example/CharacterCountType/VisibleBlackCharacters";

        /// <summary>
        /// These static fields are built from the constants once, when the type is initialised.
        /// They are declared after the switch methods, which reference them only at run time, so
        /// the order of declaration does not matter.
        /// </summary>
        public static readonly Uri AllCharactersUri = new Uri(AllCharactersUriString);
        public static readonly Uri VisibleBlackCharactersUri = new Uri(VisibleBlackCharactersUriString);

        /// <summary>
        /// Take the value-term and try to return the name-term of the vocabulary-term.
        /// </summary>
        /// <param name="value">Value-term</param>
        /// <param name="name">Name-term</param>
        /// <returns>True if the name-term was able to be found.</returns>
        public static bool TryGetName(int value, out string name)
        {
            // The Try methods turn every exception into a false return, including the
            // NullReferenceException thrown for a null argument.
            try
            {
                name = GetName(value);
                return true;
            }
            catch
            {
                // On failure the out value is null, so callers must check the return value before
                // using it.
                name = null;
                return false;
            }
        }

        /// <summary>
        /// Take the name-term and try to return the value-term of the vocabulary-term.
        /// </summary>
        /// <param name="name">Name-term</param>
        /// <param name="value">Value-term</param>
        /// <returns>True if the value-term was able to be found.</returns>
        public static bool TryGetValue(string name, out int value)
        {
            try
            {
                value = GetValue(name);
                return true;
            }
            catch
            {
                // On failure the out value is 0, which is not a vocabulary value.
                value = default(int);
                return false;
            }
        }

        /// <summary>
        /// Take the URI of the vocabulary-term and try to return the value-term of the vocabulary-term.
        /// </summary>
        /// <param name="uri">URI-term</param>
        /// <param name="value">Value-term</param>
        /// <returns>True if the value-term was able to be found.</returns>
        public static bool TryGetValue(Uri uri, out int value)
        {
            try
            {
                value = GetValue(uri);
                return true;
            }
            catch
            {
                // Same as above: 0 on failure, never a valid term.
                value = default(int);
                return false;
            }
        }

        /// <summary>
        /// Take the URI of the vocabulary-term and try to return the name-term of the vocabulary-term.
        /// </summary>
        /// <param name="uri">URI-term</param>
        /// <param name="name">Name-term</param>
        /// <returns>True if the name-term was able to be found.</returns>
        public static bool TryGetName(Uri uri, out string name)
        {
            try
            {
                name = GetName(uri);
                return true;
            }
            catch
            {
                name = null;
                return false;
            }
        }

        /// <summary>
        /// Take the value-term and try to return the URI of the vocabulary-term.
        /// </summary>
        /// <param name="value">Value-term</param>
        /// <param name="uri">URI-term</param>
        /// <returns>True if the URI-term was able to be found.</returns>
        public static bool TryGetUri(int value, out Uri uri)
        {
            // The bare catch swallows everything, so an unknown value and an unexpected error both
            // come back as false.
            try
            {
                uri = GetUri(value);
                return true;
            }
            catch
            {
                uri = null;
                return false;
            }
        }

        /// <summary>
        /// Take the name-term and try to return the URI of the vocabulary-term.
        /// </summary>
        /// <param name="name">Name-term</param>
        /// <param name="uri">URI-term</param>
        /// <returns>True if the URI-term was able to be found.</returns>
        public static bool TryGetUri(string name, out Uri uri)
        {
            try
            {
                uri = GetUri(name);
                return true;
            }
            catch
            {
                uri = null;
                return false;
            }
        }
    }
}
