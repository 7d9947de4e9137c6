/*
 * Adds an Android-only MinSdkVersion to the shared product info read from JSON.
 */
namespace NorvoRa
{
    public class AndroidProductInfo : ProductInfo
    {
        public int MinSdkVersion;
    }
}
