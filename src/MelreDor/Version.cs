namespace MelreDor
{
    public static class Version
    {
        // The SDK's version string, sent with the settings.
        public const string Current = "1.0.0";
    }
}
