/*
 * Groups application name constants by client platform. Each platform has a ValidApplications list
 * of the names it accepts. Every read of ValidApplications builds a new list, so changing one
 * result does not affect later reads. Some names share strings across platforms, such as "bradaTro
 * One" and "PMC iMobile". Others differ, so a name checked against the wrong platform's list is
 * rejected.
 */
using System.Collections.Generic;

namespace Solridex.ShadowSync.OAuth2
{
    public static class ShadowSyncApplications
    {
        public static class Windows
        {
            public const string InSync = "InSync";
            public const string InScribe = "InScribe";
            public const string InTouch = "InTouch";
            /// <summary>
            /// All three Windows names are accepted.
            /// </summary>
            public static List<string> ValidApplications { get => new List<string> { InSync, InScribe, InTouch }; }
        }

        public static class IOS
        {
            public const string BradaTroOne = "bradaTro One";
            public const string GMT = "GMT Mobile";
            public const string Quavaria = "Quavaria";
            public const string PMC = "PMC iMobile";
            public const string SRS = "SRS Tx Mobile";
            public const string Clinic360 = "Clinic 360";
            public const string BradatroRH = "bradaTro RH";

            public const string Branorel = "Branorel";
            /// <summary>
            /// Only five of the declared names are accepted; Clinic360, BradatroRH and Branorel are
            /// declared but not in this list.
            /// </summary>
            public static List<string> ValidApplications { get => new List<string> { BradaTroOne, GMT, Quavaria, PMC, SRS }; }
        }

        public static class Android
        {
            public const string BradaTroOne = "bradaTro One";
            public const string GMT = "GMT Mobile";
            /// <summary>
            /// Differs from the iOS value "Quavaria", as SRS also differs between the two
            /// platforms.
            /// </summary>
            public const string Quavaria = "Quavaria Mobile";
            public const string PMC = "PMC iMobile";
            public const string SRS = "SRS Tx";
            public const string Clinic360 = "Transcription";

            public const string BradatroRH = "bradaTro RH";

            /// <summary>
            /// Clinic360 and BradatroRH are declared for Android but are not in this list.
            /// </summary>
            public static List<string> ValidApplications { get => new List<string> { BradaTroOne, GMT, Quavaria, PMC, SRS }; }
        }
    }
}
