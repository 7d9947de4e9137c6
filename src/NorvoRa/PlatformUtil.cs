/*
 * The running build's platform and product info. They are settings that ship beside the code in
 * Settings/ProductInfo.json, read each time the product info is made; this build is one product on
 * Android, so the file holds its one AndroidProductInfo whatever bundle id asks.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace NorvoRa
{
    public static class PlatformUtil
    {
        public static Platform ActivePlatform
        {
            get
            {
                return GetActiveProductInfo(null).Platform;
            }
        }

        public static ProductInfo GetActiveProductInfo(string bundleId)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings", "ProductInfo.json");
            return JsonConvert.DeserializeObject<AndroidProductInfo>(File.ReadAllText(path));
        }
    }
}
