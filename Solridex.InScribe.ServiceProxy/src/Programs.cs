/*
 * Maps each entry of a fixed program vocabulary between three forms: an integer code, a name
 * string and an absolute URI. Six switch-based lookups cover value to name, value to URI, name to
 * value, name to URI, URI to value and URI to name, and each throws ArgumentOutOfRangeException
 * for an unknown key. Six Try wrappers turn any exception from those lookups into a false result.
 * Shared state is only compile-time constants plus Uri instances built once from the URI strings,
 * so the lookups hold no mutable state and need no call order.
 */
namespace Solridex.InScribe.ServiceProxy
{
    using System;

    /// <summary>
    /// Static functions and constants for working with the programs controlled-vocabulary dictionary.
    /// </summary>
    public static class Programs
    {
        /// <summary>
        /// Take the value-name in any case and return the integer-value of the entry from the Programs controlled vocabulary dictionary.
        /// </summary>
        /// <param name="name">Value-name</param>
        /// <returns>Value in the Programs controlled vocabulary dictionary.</returns>
        public static int GetValue(string name)
        {
            // ToUpperInvariant makes the match case-insensitive without depending on the current
            // culture, so any casing of a key reaches the same upper-case label; a null name
            // throws NullReferenceException here rather than reaching the default branch.
            switch (name.ToUpperInvariant())
            {
                // Keys are compared ordinally against these upper-case literals, so leading or
                // trailing spaces or any other extra character fall through to the default and
                // throw.
                case "INSYNC":
                    return InSync;
                case "INSCRIBE":
                    return InScribe;
                case "EMDATLITE":
                    return SolridexLite;
                case "EMDATMOBILEFORIOS":
                    return SolridexMobileforiOS;
                case "INSYNCNET":
                    return InSyncNET;
                case "BRANORELMOBILEFORIOS":
                    return BranorelMobileforiOS;
                case "PMCIMOBILEFORIOS":
                    return IxteVanMobileforiOS;
                case "GMTMOBILEFORIOS":
                    return GMTMobileforiOS;
                case "SRSTXFORIOS":
                    return SRSTxforiOS;
                case "EMDATMOBILEFORANDROID":
                    return SolridexMobileforAndroid;
                case "QUAVARIAFORIOS":
                    return QuavariaforiOS;
                case "NUANCECLINIC360FORIOS":
                    return NuanceClinic360foriOS;
                case "INSCRIBENET":
                    return InScribeNET;
                case "NUANCEESCRIPTIONRHFORIOS":
                    return NuanceeScriptionRHforiOS;
                case "QUAVARIAFORANDROID":
                    return QuavariaforAndroid;
                case "NUANCECLINIC360FORANDROID":
                    return NuanceClinic360forAndroid;
                case "NUANCEESCRIPTIONRHFORANDROID":
                    return NuanceeScriptionRHforAndroid;
                case "GMTMOBILEFORANDROID":
                    return GMTMobileforAndroid;
                case "PMCIMOBILEFORANDROID":
                    return IxteVanMobileforAndroid;
                case "SRSTXFORANDROID":
                    return SRSTxforAndroid;
                case "INQUIRYPRINTAGENT":
                    return InQuiryPrintAgent;
                // Unknown keys, including an empty string, land here; the Try wrappers rely on
                // this throw to report false.
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Take the URI of the Programs controlled vocabulary term and return the integer-value of the entry from the dictionary.
        /// </summary>
        /// <param name="uriValue">URI of the vocabulary-term</param>
        /// <returns>Value of the vocabulary-term</returns>
        public static int GetValue(Uri uriValue)
        {
            // Matching compares the Uri's string form exactly to the constants below, so the path
            // must match in case and there may be no trailing slash, query or fragment; Uri
            // canonicalises scheme and host to lower case before ToString, so those parts may
            // differ in case. A null Uri throws NullReferenceException here.
            switch (uriValue.ToString())
            {
                // Case labels must be compile-time constants, which is why the URI strings are
                // const rather than read back from the Uri fields.
                case InSyncUriString:
                    return InSync;
                case InScribeUriString:
                    return InScribe;
                case SolridexLiteUriString:
                    return SolridexLite;
                case SolridexMobileforiOSUriString:
                    return SolridexMobileforiOS;
                case InSyncNETUriString:
                    return InSyncNET;
                case BranorelMobileforiOSUriString:
                    return BranorelMobileforiOS;
                case IxteVanMobileforiOSUriString:
                    return IxteVanMobileforiOS;
                case GMTMobileforiOSUriString:
                    return GMTMobileforiOS;
                case SRSTxforiOSUriString:
                    return SRSTxforiOS;
                case SolridexMobileforAndroidUriString:
                    return SolridexMobileforAndroid;
                case QuavariaforiOSUriString:
                    return QuavariaforiOS;
                case NuanceClinic360foriOSUriString:
                    return NuanceClinic360foriOS;
                case InScribeNETUriString:
                    return InScribeNET;
                case NuanceeScriptionRHforiOSUriString:
                    return NuanceeScriptionRHforiOS;
                case QuavariaforAndroidUriString:
                    return QuavariaforAndroid;
                case NuanceClinic360forAndroidUriString:
                    return NuanceClinic360forAndroid;
                case NuanceeScriptionRHforAndroidUriString:
                    return NuanceeScriptionRHforAndroid;
                case GMTMobileforAndroidUriString:
                    return GMTMobileforAndroid;
                case IxteVanMobileforAndroidUriString:
                    return IxteVanMobileforAndroid;
                case SRSTxforAndroidUriString:
                    return SRSTxforAndroid;
                case InQuiryPrintAgentUriString:
                    return InQuiryPrintAgent;
                // Every URI other than the 21 listed strings ends here and throws.
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Codes are not contiguous: 1 to 3, then 10 to 27, leaving 4 to 9 unassigned, so a code in
        /// that gap, 0 or any negative number is rejected by every int lookup. Because these are
        /// const, their numbers are copied into callers in other assemblies, which must be rebuilt
        /// if a number changes.
        /// </summary>
        public const int InSync = 1;
        public const int InScribe = 2;
        public const int SolridexLite = 3;
        public const int SolridexMobileforiOS = 10;
        public const int InSyncNET = 11;
        public const int BranorelMobileforiOS = 12;
        public const int IxteVanMobileforiOS = 13;
        public const int GMTMobileforiOS = 14;
        public const int SRSTxforiOS = 15;
        public const int SolridexMobileforAndroid = 16;
        public const int QuavariaforiOS = 17;
        public const int NuanceClinic360foriOS = 18;
        public const int InScribeNET = 19;
        public const int NuanceeScriptionRHforiOS = 20;
        public const int QuavariaforAndroid = 21;
        public const int NuanceClinic360forAndroid = 22;
        public const int NuanceeScriptionRHforAndroid = 23;
        public const int GMTMobileforAndroid = 24;
        public const int IxteVanMobileforAndroid = 25;
        public const int SRSTxforAndroid = 26;
        /// <summary>
        /// Adding an entry means a new const here plus a URI string, a Uri field and a case in each
        /// of the six switch methods; a duplicated number would not compile, because the labels of
        /// one switch must be distinct.
        /// </summary>
        public const int InQuiryPrintAgent = 27;

        /// <summary>
        /// Take the value in the Programs controlled vocabulary and return the name of the enty in the dictionary.
        /// </summary>
        /// <param name="value">Value in the Programs controlled vocabulary dictionary</param>
        /// <returns>Name of the value-name</returns>
        public static string GetName(int value)
        {
            // Returned names are literals equal to the constant identifiers and to the last path
            // segment of the matching URI string; for example, code 27 gives the same text as the
            // tail of its URI.
            switch (value)
            {
                // Each label is the named constant, so renumbering a constant keeps this mapping
                // consistent without editing the case.
                case InSync:
                    return "InSync";
                case InScribe:
                    return "InScribe";
                case SolridexLite:
                    return "SolridexLite";
                case SolridexMobileforiOS:
                    return "SolridexMobileforiOS";
                case InSyncNET:
                    return "InSyncNET";
                case BranorelMobileforiOS:
                    return "BranorelMobileforiOS";
                case IxteVanMobileforiOS:
                    return "IxteVanMobileforiOS";
                case GMTMobileforiOS:
                    return "GMTMobileforiOS";
                case SRSTxforiOS:
                    return "SRSTxforiOS";
                case SolridexMobileforAndroid:
                    return "SolridexMobileforAndroid";
                case QuavariaforiOS:
                    return "QuavariaforiOS";
                case NuanceClinic360foriOS:
                    return "NuanceClinic360foriOS";
                case InScribeNET:
                    return "InScribeNET";
                case NuanceeScriptionRHforiOS:
                    return "NuanceeScriptionRHforiOS";
                case QuavariaforAndroid:
                    return "QuavariaforAndroid";
                case NuanceClinic360forAndroid:
                    return "NuanceClinic360forAndroid";
                case NuanceeScriptionRHforAndroid:
                    return "NuanceeScriptionRHforAndroid";
                case GMTMobileforAndroid:
                    return "GMTMobileforAndroid";
                case IxteVanMobileforAndroid:
                    return "IxteVanMobileforAndroid";
                case SRSTxforAndroid:
                    return "SRSTxforAndroid";
                case InQuiryPrintAgent:
                    return "InQuiryPrintAgent";
                // Codes 0, 4 to 9, values above 27 and all negatives reach this throw.
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Take the URI of the Programs controlled vocabulary term and return the name.
        /// </summary>
        /// <param name="uriValue">URI of the vocabulary-term</param>
        /// <returns>Name of the vocabulary-term</returns>
        public static string GetName(Uri uriValue)
        {
            // Uses the same exact string match as GetValue(Uri); the result for each listed URI
            // equals GetName applied to the code GetValue(Uri) returns for it, e.g. the value-27
            // URI yields the same name as GetName(27).
            switch (uriValue.ToString())
            {
                case InSyncUriString:
                    return "InSync";
                case InScribeUriString:
                    return "InScribe";
                case SolridexLiteUriString:
                    return "SolridexLite";
                case SolridexMobileforiOSUriString:
                    return "SolridexMobileforiOS";
                case InSyncNETUriString:
                    return "InSyncNET";
                case BranorelMobileforiOSUriString:
                    return "BranorelMobileforiOS";
                case IxteVanMobileforiOSUriString:
                    return "IxteVanMobileforiOS";
                case GMTMobileforiOSUriString:
                    return "GMTMobileforiOS";
                case SRSTxforiOSUriString:
                    return "SRSTxforiOS";
                case SolridexMobileforAndroidUriString:
                    return "SolridexMobileforAndroid";
                case QuavariaforiOSUriString:
                    return "QuavariaforiOS";
                case NuanceClinic360foriOSUriString:
                    return "NuanceClinic360foriOS";
                case InScribeNETUriString:
                    return "InScribeNET";
                case NuanceeScriptionRHforiOSUriString:
                    return "NuanceeScriptionRHforiOS";
                case QuavariaforAndroidUriString:
                    return "QuavariaforAndroid";
                case NuanceClinic360forAndroidUriString:
                    return "NuanceClinic360forAndroid";
                case NuanceeScriptionRHforAndroidUriString:
                    return "NuanceeScriptionRHforAndroid";
                case GMTMobileforAndroidUriString:
                    return "GMTMobileforAndroid";
                case IxteVanMobileforAndroidUriString:
                    return "IxteVanMobileforAndroid";
                case SRSTxforAndroidUriString:
                    return "SRSTxforAndroid";
                case InQuiryPrintAgentUriString:
                    return "InQuiryPrintAgent";
                // A URI that differs from a listed one only in path case still throws here.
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
            // Returns the shared static Uri instance rather than a new one, so repeated calls for
            // the same code give reference-equal results; Uri is immutable, so callers cannot
            // change it through the returned reference.
            switch (value)
            {
                // For example GetUri(1) returns the field built from the first URI string;
                // ToString on it gives back that same string, so GetValue on the result returns 1
                // again, and the same round trip holds for every assigned code.
                case InSync:
                    return InSyncUri;
                case InScribe:
                    return InScribeUri;
                case SolridexLite:
                    return SolridexLiteUri;
                case SolridexMobileforiOS:
                    return SolridexMobileforiOSUri;
                case InSyncNET:
                    return InSyncNETUri;
                case BranorelMobileforiOS:
                    return BranorelMobileforiOSUri;
                case IxteVanMobileforiOS:
                    return IxteVanMobileforiOSUri;
                case GMTMobileforiOS:
                    return GMTMobileforiOSUri;
                case SRSTxforiOS:
                    return SRSTxforiOSUri;
                case SolridexMobileforAndroid:
                    return SolridexMobileforAndroidUri;
                case QuavariaforiOS:
                    return QuavariaforiOSUri;
                case NuanceClinic360foriOS:
                    return NuanceClinic360foriOSUri;
                case InScribeNET:
                    return InScribeNETUri;
                case NuanceeScriptionRHforiOS:
                    return NuanceeScriptionRHforiOSUri;
                case QuavariaforAndroid:
                    return QuavariaforAndroidUri;
                case NuanceClinic360forAndroid:
                    return NuanceClinic360forAndroidUri;
                case NuanceeScriptionRHforAndroid:
                    return NuanceeScriptionRHforAndroidUri;
                case GMTMobileforAndroid:
                    return GMTMobileforAndroidUri;
                case IxteVanMobileforAndroid:
                    return IxteVanMobileforAndroidUri;
                case SRSTxforAndroid:
                    return SRSTxforAndroidUri;
                case InQuiryPrintAgent:
                    return InQuiryPrintAgentUri;
                // The rejected codes are the same set GetName(int) rejects, so the two int lookups
                // succeed or fail together.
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
            // Accepts the same upper-cased keys as GetValue(string), case for case, so for any
            // input either both throw or this returns the URI whose GetValue gives the code
            // GetValue(string) returns.
            switch (name.ToUpperInvariant())
            {
                case "INSYNC":
                    return InSyncUri;
                case "INSCRIBE":
                    return InScribeUri;
                case "EMDATLITE":
                    return SolridexLiteUri;
                case "EMDATMOBILEFORIOS":
                    return SolridexMobileforiOSUri;
                case "INSYNCNET":
                    return InSyncNETUri;
                case "BRANORELMOBILEFORIOS":
                    return BranorelMobileforiOSUri;
                case "PMCIMOBILEFORIOS":
                    return IxteVanMobileforiOSUri;
                case "GMTMOBILEFORIOS":
                    return GMTMobileforiOSUri;
                case "SRSTXFORIOS":
                    return SRSTxforiOSUri;
                case "EMDATMOBILEFORANDROID":
                    return SolridexMobileforAndroidUri;
                case "QUAVARIAFORIOS":
                    return QuavariaforiOSUri;
                case "NUANCECLINIC360FORIOS":
                    return NuanceClinic360foriOSUri;
                case "INSCRIBENET":
                    return InScribeNETUri;
                case "NUANCEESCRIPTIONRHFORIOS":
                    return NuanceeScriptionRHforiOSUri;
                case "QUAVARIAFORANDROID":
                    return QuavariaforAndroidUri;
                case "NUANCECLINIC360FORANDROID":
                    return NuanceClinic360forAndroidUri;
                case "NUANCEESCRIPTIONRHFORANDROID":
                    return NuanceeScriptionRHforAndroidUri;
                case "GMTMOBILEFORANDROID":
                    return GMTMobileforAndroidUri;
                case "PMCIMOBILEFORANDROID":
                    return IxteVanMobileforAndroidUri;
                case "SRSTXFORANDROID":
                    return SRSTxforAndroidUri;
                case "INQUIRYPRINTAGENT":
                    return InQuiryPrintAgentUri;
                // A null name never reaches here, because ToUpperInvariant throws
                // NullReferenceException first, so null surfaces as that exception and not as this
                // one.
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Each string ends in a path segment equal to the name GetName returns for that entry; the
        /// switches compare against these exact texts, so editing one changes which URIs are
        /// recognised and also what GetUri returns.
        /// </summary>
        public const string InSyncUriString = "http://atom.vocabulary.example/Program/InSync";
        public const string InScribeUriString = "http://atom.vocabulary.example/Program/InScribe";
        public const string SolridexLiteUriString = "http://atom.vocabulary.example/Program/SolridexLite";
        public const string SolridexMobileforiOSUriString = "http://atom.vocabulary.example/Program/SolridexMobileforiOS";
        public const string InSyncNETUriString = "http://atom.vocabulary.example/Program/InSyncNET";
        public const string BranorelMobileforiOSUriString = "http://atom.vocabulary.example/Program/BranorelMobileforiOS";
        public const string IxteVanMobileforiOSUriString = "http://atom.vocabulary.example/Program/IxteVanMobileforiOS";
        public const string GMTMobileforiOSUriString = "http://atom.vocabulary.example/Program/GMTMobileforiOS";
        public const string SRSTxforiOSUriString = "http://atom.vocabulary.example/Program/SRSTxforiOS";
        public const string SolridexMobileforAndroidUriString = "http://atom.vocabulary.example/Program/SolridexMobileforAndroid";
        public const string QuavariaforiOSUriString = "http://atom.vocabulary.example/Program/QuavariaforiOS";
        public const string NuanceClinic360foriOSUriString = "http://atom.vocabulary.example/Program/NuanceClinic360foriOS";
        public const string InScribeNETUriString = "http://atom.vocabulary.example/Program/InScribeNET";
        public const string NuanceeScriptionRHforiOSUriString = "http://atom.vocabulary.example/Program/NuanceeScriptionRHforiOS";
        public const string QuavariaforAndroidUriString = "http://atom.vocabulary.example/Program/QuavariaforAndroid";
        public const string NuanceClinic360forAndroidUriString = "http://atom.vocabulary.example/Program/NuanceClinic360forAndroid";
        public const string NuanceeScriptionRHforAndroidUriString = "http://atom.vocabulary.example/Program/NuanceeScriptionRHforAndroid";
        public const string GMTMobileforAndroidUriString = "http://atom.vocabulary.example/Program/GMTMobileforAndroid";
        public const string IxteVanMobileforAndroidUriString = "http://atom.vocabulary.example/Program/IxteVanMobileforAndroid";
        public const string SRSTxforAndroidUriString = "http://atom.vocabulary.example/Program/SRSTxforAndroid";
        public const string InQuiryPrintAgentUriString = "http://atom.vocabulary.example/Program/InQuiryPrintAgent";

        /// <summary>
        /// Each Uri is parsed once from its constant when the class's static fields are
        /// initialised; if a string were edited into something that is not an absolute URI, the Uri
        /// constructor would throw and the class would fail to initialise.
        /// </summary>
        public static readonly Uri InSyncUri = new Uri(InSyncUriString);
        public static readonly Uri InScribeUri = new Uri(InScribeUriString);
        public static readonly Uri SolridexLiteUri = new Uri(SolridexLiteUriString);
        public static readonly Uri SolridexMobileforiOSUri = new Uri(SolridexMobileforiOSUriString);
        public static readonly Uri InSyncNETUri = new Uri(InSyncNETUriString);
        public static readonly Uri BranorelMobileforiOSUri = new Uri(BranorelMobileforiOSUriString);
        public static readonly Uri IxteVanMobileforiOSUri = new Uri(IxteVanMobileforiOSUriString);
        public static readonly Uri GMTMobileforiOSUri = new Uri(GMTMobileforiOSUriString);
        public static readonly Uri SRSTxforiOSUri = new Uri(SRSTxforiOSUriString);
        public static readonly Uri SolridexMobileforAndroidUri = new Uri(SolridexMobileforAndroidUriString);
        public static readonly Uri QuavariaforiOSUri = new Uri(QuavariaforiOSUriString);
        public static readonly Uri NuanceClinic360foriOSUri = new Uri(NuanceClinic360foriOSUriString);
        public static readonly Uri InScribeNETUri = new Uri(InScribeNETUriString);
        public static readonly Uri NuanceeScriptionRHforiOSUri = new Uri(NuanceeScriptionRHforiOSUriString);
        public static readonly Uri QuavariaforAndroidUri = new Uri(QuavariaforAndroidUriString);
        public static readonly Uri NuanceClinic360forAndroidUri = new Uri(NuanceClinic360forAndroidUriString);
        public static readonly Uri NuanceeScriptionRHforAndroidUri = new Uri(NuanceeScriptionRHforAndroidUriString);
        public static readonly Uri GMTMobileforAndroidUri = new Uri(GMTMobileforAndroidUriString);
        public static readonly Uri IxteVanMobileforAndroidUri = new Uri(IxteVanMobileforAndroidUriString);
        public static readonly Uri SRSTxforAndroidUri = new Uri(SRSTxforAndroidUriString);
        /// <summary>
        /// Field order does not matter here, because each initialiser reads only a const, which
        /// needs no initialisation of its own.
        /// </summary>
        public static readonly Uri InQuiryPrintAgentUri = new Uri(InQuiryPrintAgentUriString);

        /// <summary>
        /// Take the value-term and try to return the name-term of the vocabulary-term.
        /// </summary>
        /// <param name="value">Value-term</param>
        /// <param name="name">Name-term</param>
        /// <returns>True if the name-term was able to be found.</returns>
        public static bool TryGetName(int value, out string name)
        {
            // Turns a failure of GetName(int) into a false result; the bare catch also absorbs any
            // other exception type.
            try
            {
                // For example, value 5 sits in the unassigned gap, so GetName throws and the
                // method returns false with name null.
                name = GetName(value);
                return true;
            }
            catch
            {
                // Out parameters must be assigned on every path, so the failure branch sets null,
                // which no successful lookup ever returns.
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
            // A null name makes GetValue throw NullReferenceException inside this try, and the
            // bare catch turns that into false instead of letting it escape.
            try
            {
                value = GetValue(name);
                return true;
            }
            catch
            {
                // 0 is never a program code, so a caller that ignores the return value still
                // cannot mistake this default for a real entry.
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
            // Same pattern for URIs: null, a differently cased path or an extra trailing slash all
            // give false rather than an exception.
            try
            {
                value = GetValue(uri);
                return true;
            }
            catch
            {
                // Again 0, which lies outside the codes 1 to 3 and 10 to 27 in use.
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
            // Returns true for exactly the URIs that TryGetValue(Uri) accepts, since both wrap
            // switches over the same 21 strings.
            try
            {
                name = GetName(uri);
                return true;
            }
            catch
            {
                // Null signals failure here; a name that was found is never null.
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
            // Succeeds for the 21 assigned codes only; on success the out Uri is the shared static
            // instance, so comparing it by reference to one of the static Uri fields gives the
            // same answer as comparing by value.
            try
            {
                uri = GetUri(value);
                return true;
            }
            catch
            {
                // Null marks failure, since every successful lookup yields one of the non-null
                // static fields.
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
            // A null name or an unknown key gives false and a null uri; on success the result is
            // the same shared instance GetUri(int) returns for the code GetValue(string) would
            // give.
            try
            {
                uri = GetUri(name);
                return true;
            }
            catch
            {
                // Callers must check the return value before using uri, which is null on this
                // path.
                uri = null;
                return false;
            }
        }
    }
}
