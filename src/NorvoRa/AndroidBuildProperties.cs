/*
 * Holds one compile-time integer constant for Android builds.
 */
namespace NorvoRa
{
    public static class AndroidBuildProperties
    {
        public const int TARGET_SDK_VERSION = 28;
    }
}
