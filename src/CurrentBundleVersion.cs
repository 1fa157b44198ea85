/*
 * Holds a read-only bundle identifier and a version string that, unlike the identifier, any code
 * may reassign.
 */
using UnityEngine;

public class CurrentBundleVersion {
    public static readonly string bundleIdentifier = "com.talnovia.game.yqlpy";
    public static string version = "1.0";
}
