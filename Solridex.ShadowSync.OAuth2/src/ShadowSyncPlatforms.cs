/*
 * Holds the three platform names that application validation accepts. ValidPlatforms builds a new
 * list on every read, so a caller can change its copy without affecting others.
 */
using System.Collections.Generic;

namespace Solridex.ShadowSync.OAuth2;

public static class ShadowSyncPlatforms {

    public const string iOS = "iOS";
    public const string Android = "Android";
    public const string Windows = "Windows";

    public static List<string> ValidPlatforms {
        get {
            return new() {
                ShadowSyncPlatforms.iOS,
                ShadowSyncPlatforms.Android,
                ShadowSyncPlatforms.Windows,
            };
        }
    }

}
