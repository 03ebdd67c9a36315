namespace Solridex.InScribe.ServiceProxy
{
    using System;

    /// <summary>
    /// Static functions and constants for working with the associate-delivery-types controlled-vocabulary dictionary.
    /// </summary>
    public static class AssociateDeliveryTypes
    {
        /// <summary>
        /// Take the value-name in any case and return the integer-value of the entry from the AssociateDeliveryTypes controlled vocabulary dictionary.
        /// </summary>
        /// <param name="name">Value-name</param>
        /// <returns>Value in the AssociateDeliveryTypes controlled vocabulary dictionary.</returns>
        public static int GetValue(string name)
        {
            // The name is upper-cased invariantly, so "fax" and "FAX" both give 2. A null name
            // throws NullReferenceException.
            switch (name.ToUpperInvariant())
            {
                case "MAIL":
                    return Mail;
                case "FAX":
                    return Fax;
                case "REFERRAL":
                    return Referral;
                case "SECUREMESSAGING":
                    return SecureMessaging;
                default:
                    // An empty or unknown name throws ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Take the URI of the AssociateDeliveryTypes controlled vocabulary term and return the integer-value of the entry from the dictionary.
        /// </summary>
        /// <param name="uriValue">URI of the vocabulary-term</param>
        /// <returns>Value of the vocabulary-term</returns>
        public static int GetValue(Uri uriValue)
        {
            // Addresses are compared as exact, case-sensitive strings with the constants below.
            switch (uriValue.ToString())
            {
                case MailUriString:
                    return Mail;
                case FaxUriString:
                    return Fax;
                case ReferralUriString:
                    return Referral;
                case SecureMessagingUriString:
                    return SecureMessaging;
                default:
                    // An unrecognised address throws. A null Uri fails before the switch is
                    // reached.
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// These numbers stand for the delivery methods, from 1 to 4 with no gaps. 0 is not a term.
        /// </summary>
        public const int Mail = 1;
        public const int Fax = 2;
        public const int Referral = 3;
        public const int SecureMessaging = 4;

        /// <summary>
        /// Take the value in the AssociateDeliveryTypes controlled vocabulary and return the name of the enty in the dictionary.
        /// </summary>
        /// <param name="value">Value in the AssociateDeliveryTypes controlled vocabulary dictionary</param>
        /// <returns>Name of the value-name</returns>
        public static string GetName(int value)
        {
            // This maps a number back to its display name. The names are the last segments of the
            // term addresses.
            switch (value)
            {
                case Mail:
                    return "Mail";
                case Fax:
                    return "Fax";
                case Referral:
                    return "Referral";
                case SecureMessaging:
                    return "SecureMessaging";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Take the URI of the AssociateDeliveryTypes controlled vocabulary term and return the name.
        /// </summary>
        /// <param name="uriValue">URI of the vocabulary-term</param>
        /// <returns>Name of the vocabulary-term</returns>
        public static string GetName(Uri uriValue)
        {
            // This uses the same exact match as GetValue(Uri).
            switch (uriValue.ToString())
            {
                case MailUriString:
                    return "Mail";
                case FaxUriString:
                    return "Fax";
                case ReferralUriString:
                    return "Referral";
                case SecureMessagingUriString:
                    return "SecureMessaging";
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
            // This returns shared static Uri instances.
            switch (value)
            {
                case Mail:
                    return MailUri;
                case Fax:
                    return FaxUri;
                case Referral:
                    return ReferralUri;
                case SecureMessaging:
                    return SecureMessagingUri;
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
            // Matching ignores case because the input is upper-cased first.
            switch (name.ToUpperInvariant())
            {
                case "MAIL":
                    return MailUri;
                case "FAX":
                    return FaxUri;
                case "REFERRAL":
                    return ReferralUri;
                case "SECUREMESSAGING":
                    return SecureMessagingUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// These are the case labels for the Uri lookups and the sources of the Uri fields. Keep
        /// the two in step.
        /// </summary>
        public const string MailUriString = "http://atom.vocabulary.example/DeliveryType/Mail";
        public const string FaxUriString = "http://atom.vocabulary.example/DeliveryType/Fax";
        public const string ReferralUriString = "http://atom.vocabulary.example/DeliveryType/Referral";
        public const string SecureMessagingUriString = "http://atom.vocabulary.example/DeliveryType/SecureMessaging";

        /// <summary>
        /// These are created once, at type initialisation, from the constants above.
        /// </summary>
        public static readonly Uri MailUri = new Uri(MailUriString);
        public static readonly Uri FaxUri = new Uri(FaxUriString);
        public static readonly Uri ReferralUri = new Uri(ReferralUriString);
        public static readonly Uri SecureMessagingUri = new Uri(SecureMessagingUriString);

        /// <summary>
        /// Take the value-term and try to return the name-term of the vocabulary-term.
        /// </summary>
        /// <param name="value">Value-term</param>
        /// <param name="name">Name-term</param>
        /// <returns>True if the name-term was able to be found.</returns>
        public static bool TryGetName(int value, out string name)
        {
            // Every exception becomes false with a null name.
            try
            {
                name = GetName(value);
                return true;
            }
            catch
            {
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
            // On failure the out value is 0, outside the 1 to 4 range.
            try
            {
                value = GetValue(name);
                return true;
            }
            catch
            {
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
            // Null or unknown addresses give false and 0.
            try
            {
                value = GetValue(uri);
                return true;
            }
            catch
            {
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
            // Null or unknown addresses give false and a null name.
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
            // Numbers outside 1 to 4 give false and a null Uri.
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
            // Any failure, including a null name, gives false and a null Uri.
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
