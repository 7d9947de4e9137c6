namespace NorvoRa
{
    /// <summary>
    /// What a build knows about its product on any platform; the platform's own subtype adds its
    /// part.
    /// </summary>
    public class ProductInfo
    {
        public Platform Platform;
        public string AnalyticsName;
        public string ParentsUrl;
        public PromoAPIMode CrossPromoAPI;
        public AnalyticsMode MixpanelMode;
    }
}
