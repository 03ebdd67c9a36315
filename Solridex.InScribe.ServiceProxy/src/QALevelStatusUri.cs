/*
 * Maps QA level status codes to and from fixed URIs, exposing each URI both as a compile-time
 * string and as a Uri instance. TryGetQALevelStatusUri turns a nullable integer code into its URI
 * and TryGetQALevelStatusValue reverses it, so a code that converts one way converts back to the
 * same code. The two methods differ on null: a null code has no URI, while a null URI converts
 * successfully to a null code.
 */
using System;

namespace Solridex.InScribe.ServiceProxy
{
    public static class QALevelStatusUri
    {
        // ReSharper disable InconsistentNaming

        // Constant values must be compile time constant and therefore the raw URI string must be
        // the declared value.
        public const string DefaultString = "http://atom.solridex.example/QALevelStatus/Default";
        public const string DeliverToClientString = "http://atom.solridex.example/QALevelStatus/DeliverToClient";
        public const string ShadowScribeString = "http://atom.solridex.example/QALevelStatus/ShadowScribe";
        public const string OutsourceQAString = "http://atom.solridex.example/QALevelStatus/OutsourceQA";
        public const string ClientQAString = "http://atom.solridex.example/QALevelStatus/ClientQA";
        public const string TranscriptionString = "http://atom.solridex.example/QALevelStatus/Transcription";
        public const string QALevel1String = "http://atom.solridex.example/QALevelStatus/QALevel1";
        public const string QALevel2String = "http://atom.solridex.example/QALevelStatus/QALevel2";
        public const string QALevel3String = "http://atom.solridex.example/QALevelStatus/QALevel3";
        public const string QALevel4String = "http://atom.solridex.example/QALevelStatus/QALevel4";
        public const string QALevel5String = "http://atom.solridex.example/QALevelStatus/QALevel5";

        // NOTE: Constant fields cannot be initialized with Uri instances since that is not a
        // compile-time constant because the constructor might have side effects (like
        // validating a URI string). Therefore, the Uri fields are marked as static readonly
        // with an in-line initializer and they are declared after their string counterparts.
        public static readonly Uri Default = new Uri(DefaultString);
        /// <summary>
        /// Each Uri is parsed from its string constant once, when the class is first initialized,
        /// so an invalid string would make that initialization throw.
        /// </summary>
        public static readonly Uri DeliverToClient = new Uri(DeliverToClientString);
        public static readonly Uri ShadowScribe = new Uri(ShadowScribeString);
        public static readonly Uri OutsourceQA = new Uri(OutsourceQAString);
        public static readonly Uri ClientQA = new Uri(ClientQAString);
        public static readonly Uri Transcription = new Uri(TranscriptionString);
        public static readonly Uri QALevel1 = new Uri(QALevel1String);
        public static readonly Uri QALevel2 = new Uri(QALevel2String);
        public static readonly Uri QALevel3 = new Uri(QALevel3String);
        public static readonly Uri QALevel4 = new Uri(QALevel4String);
        public static readonly Uri QALevel5 = new Uri(QALevel5String);

        // ReSharper restore InconsistentNaming

        public static bool TryGetQALevelStatusUri(int? id, out Uri? uri)
        {
            // A null code has no status URI, so the method reports failure with a null uri.
            if (id is null) {
                uri = default;
                return false;
            }

            // Codes map one-to-one: -1234 gives Default, -4 through -1 give DeliverToClient,
            // ShadowScribe, OutsourceQA and ClientQA, 0 gives Transcription, and 1 through 5 give
            // QALevel1 through QALevel5.
            switch (id) {
                case -1234:
                    uri = Default;
                    return true;
                case -4:
                    uri = DeliverToClient;
                    return true;
                case -3:
                    uri = ShadowScribe;
                    return true;
                case -2:
                    uri = OutsourceQA;
                    return true;
                case -1:
                    uri = ClientQA;
                    return true;
                case 0:
                    uri = Transcription;
                    return true;
                case 1:
                    uri = QALevel1;
                    return true;
                case 2:
                    uri = QALevel2;
                    return true;
                case 3:
                    uri = QALevel3;
                    return true;
                case 4:
                    uri = QALevel4;
                    return true;
                case 5:
                    uri = QALevel5;
                    return true;
                // Any other code, such as 6 or -5, fails with a null uri.
                default:
                    uri = default;
                    return false;
            }
        }

        /// <summary>
        /// Inverse of TryGetQALevelStatusUri; for example QALevel3 gives 3, and passing 3 to the
        /// other method gives QALevel3 back.
        /// </summary>
        public static bool TryGetQALevelStatusValue(Uri? uri, out int? result)
        {
            // Unlike the forward method, a missing URI counts as success and yields a null code,
            // so an absent status converts without error.
            if (uri is null) {
                result = default;
                return true;
            }

            // Uri's equality operator compares values, not references, so a Uri parsed separately
            // from the same string still matches these fields.
            if (Default == uri) {
                result = -1234;
                return true;
            } else if (DeliverToClient == uri) {
                result = -4;
                return true;
            } else if (ShadowScribe == uri) {
                result = -3;
                return true;
            } else if (OutsourceQA == uri) {
                result = -2;
                return true;
            } else if (ClientQA == uri) {
                result = -1;
                return true;
            } else if (Transcription == uri) {
                result = 0;
                return true;
            } else if (QALevel1 == uri) {
                result = 1;
                return true;
            } else if (QALevel2 == uri) {
                result = 2;
                return true;
            } else if (QALevel3 == uri) {
                result = 3;
                return true;
            } else if (QALevel4 == uri) {
                result = 4;
                return true;
            } else if (QALevel5 == uri) {
                result = 5;
                return true;
            } else {
                // An unrecognized URI fails and leaves result null.
                result = default;
                return false;
            }
        }


    }
}
