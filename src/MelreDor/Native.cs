/*
 * Exposes app, device, locale, screen and OS details to Unity code by calling static Java methods
 * on a device-info plugin class, and drives native video playback, analytics events, web views and
 * the settings, parents and promo tiles through a bridge singleton. Every Java handle lives in a
 * private field that a matching property at the bottom creates on first use and then reuses, so
 * callers never construct one themselves. Screen, network and sensor values come from Unity's own
 * Screen, SystemInfo and Application APIs instead. The web view and intro movie paths branch on a
 * version number from the plugin or bridge, picking either the bridge or an older route. Tile and
 * web view state is kept in public flags that the Show, Hide and PreLoad methods set alongside
 * their native calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NorvoRa;
using Newtonsoft.Json;
using Screen = UnityEngine.Screen;

namespace MelreDor
{
    public class Native : MonoBehaviour
    {
        /// <summary>
        /// Cached Java handles; NonSerialized keeps Unity from serializing them, and each stays
        /// null until its lazy property below fills it.
        /// </summary>
        [NonSerialized] private AndroidJavaObject m_AndroidActivity;
        [NonSerialized] private AndroidJavaObject m_AndroidDeviceInfo;
        [NonSerialized] private AndroidJavaObject m_AndroidDebug;
        [NonSerialized] private AndroidJavaObject m_AndroidMixpanel;
        [NonSerialized] private AndroidJavaObject m_AndroidParentsWebView;
        [NonSerialized] private AndroidJavaObject m_AndroidPromoWebView;
        [NonSerialized] private AndroidJavaObject m_AndroidWebView;
        [NonSerialized] private AndroidJavaObject m_AndroidNativeBridge;

        /// <summary>
        /// Only the member names are used, as the strings that InternetConnectionType returns.
        /// </summary>
        public enum ConnectivityType { WIFI, DATA, NONE }

        //
        // App info
        //
        public string BundleId
        {
            get
            {
                // Most getters pass the cached current activity as the first Java argument;
                // UrlScheme returns this same value and AnalyticsName looks up product info with
                // it.
                return AndroidDeviceInfo.CallStatic<string>("getAppBundleId", AndroidActivity);
            }
        }

        public string AppStoreName
        {
            get
            {
                string appStoreName = AndroidDeviceInfo.CallStatic<string>("getAppStoreName", AndroidActivity);

                // A null result falls through to default and is returned as null; only the two
                // known installer package names are mapped to short labels, and any other value
                // passes through unchanged.
                switch (appStoreName)
                {
                    case "com.amazon.venezia":
                        return "Amazon";

                    case "com.android.vending":
                        return "GooglePlay";

                    default:
                        return appStoreName;
                }
            }
        }

        public string BundleVersion
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<string>("getAppVersionName", AndroidActivity).ToString();
            }
        }

        public string BundleVersionCode
        {
            get
            {
                // The version code comes back as a Java int and is turned into its decimal string,
                // so 42 becomes "42".
                return AndroidDeviceInfo.CallStatic<int>("getAppVersionCode", AndroidActivity).ToString();
            }
        }

        public string AndroidDeviceArchitecture
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<string>("getArchitecture");
            }
        }

        public string AndroidBoard
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<string>("getBoard");
            }
        }

        public string DisplayName
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<string>("getAppDisplayName", AndroidActivity);
            }
        }

        public string AnalyticsName
        {
            get
            {
                // A null, empty or whitespace-only AnalyticsName, such as "  ", falls back to the
                // display name; otherwise the name is returned untrimmed.
                var productInfo = PlatformUtil.GetActiveProductInfo(this.BundleId);
                return (productInfo.AnalyticsName != null && productInfo.AnalyticsName.Trim().Length > 0) ? productInfo.AnalyticsName : DisplayName;
            }
        }

        public string UrlScheme
        {
            get
            {
                return BundleId;
            }
        }

        //
        // Android Debugging
        //
        public void EnableDebugMode()
        {
            // The three debug members call static methods on the logging class, so no instance or
            // activity is needed.
            AndroidDebug.CallStatic("enableDebugging");
        }

        public void DisableDebugMode()
        {
            AndroidDebug.CallStatic("disableDebugging");
        }

        public bool IsDebuggingEnabled
        {
            get
            {
                return AndroidDebug.CallStatic<bool>("isDebuggingEnabled");
            }
        }

        //
        // Device info
        //
        public string Manufacturer
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<string>("getManufacturer");
            }
        }

        public string DeviceModel
        {
            get
            {
                // Model and name come from Unity, not the plugin, unlike Manufacturer and Brand.
                return UnityEngine.SystemInfo.deviceModel;
            }
        }

        public string DeviceName
        {
            get
            {
                return UnityEngine.SystemInfo.deviceName;
            }
        }

        public string Brand
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<string>("getBrand");
            }
        }

        public long TotalMemory
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<long>("totalMemory", AndroidActivity);
            }
        }

        public long AvailableMemory
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<long>("availableMemory", AndroidActivity);
            }
        }

        public string LowMemory
        {
            get
            {
                // The Java boolean becomes C#'s "True" or "False" and is then lowercased, giving
                // the same "true" or "false" strings that PlatformFeatures uses.
                return AndroidDeviceInfo.CallStatic<bool>("isLowMemory", AndroidActivity).ToString().ToLower();
            }
        }

        public List<App> CheckAppsAvailability(List<App> apps)
        {
            // The list goes to Java as one compact JSON string built with the shared
            // CSharpToJsonSettings, and the plugin's JSON reply is read back with the same
            // settings, so both directions use one naming scheme; the result is a new list, not
            // the one passed in.
            var appsJson = JsonConvert.SerializeObject(apps, Formatting.None, Service.CSharpToJsonSettings);

            DebugUtil.Log("Sending serialized app list to native:\n" + appsJson);

            var availableAppsString = AndroidDeviceInfo.CallStatic<string>("getInstalledAppsWithPackageNames", AndroidActivity, appsJson);
            return JsonConvert.DeserializeObject<List<App>>(availableAppsString, Service.CSharpToJsonSettings);
        }

        public string InternetConnectionType
        {
            get
            {
                // Unity's local-area reachability, which covers any LAN link, is reported as WIFI,
                // carrier data as DATA, and anything else, including not reachable, as NONE.
                switch (UnityEngine.Application.internetReachability)
                {
                    case UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork:
                        return ConnectivityType.WIFI.ToString();
                    case UnityEngine.NetworkReachability.ReachableViaCarrierDataNetwork:
                        return ConnectivityType.DATA.ToString();
                    default:
                        return ConnectivityType.NONE.ToString();
                }
            }
        }

        //
        // Locale info
        //
        public string Locale
        {
            get
            {
                // Joins the two plugin values with a hyphen, so "en" and "US" give "en-US"; each
                // read makes two Java calls.
                return Language + "-" + Region;
            }
        }
        public string Language
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<string>("getLanguage");
            }
        }
        public Platform Platform
        {
            get
            {
                return PlatformUtil.ActivePlatform;
            }
        }
        public string Region
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<string>("getCountry");
            }
        }
        public string[] PreferredLanguages
        {
            get
            {
                // Always a one-element array, built fresh from Locale on every read.
                return new string[]{ Locale };
            }
        }

        //
        // OS info
        //
        public string OperatingSystem
        {
            get
            {
                return "Android";
            }
        }

        public string OperatingSystemVersion
        {
            get
            {
                // This is the same integer that the web view code compares against 19 to choose
                // its path.
                return AndroidDeviceInfo.CallStatic<int>("getOSVersion").ToString();
            }
        }

        public bool HasCamera
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<bool>("hasCamera", AndroidActivity);

            }
        }

        public bool HasFrontCamera
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<bool>("hasFrontCamera", AndroidActivity);
            }
        }

        public bool HasRearCamera
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<bool>("hasRearCamera", AndroidActivity);
            }
        }

        public Dictionary<string, string> PlatformFeatures
        {
            get
            {
                // Builds a new dictionary on every read with five fixed keys, each mapped to the
                // string "true" or "false"; the keys are distinct, so Add never meets a duplicate.
                string accelerometerKey = "Accelerometer";
                string gyroscopeKey = "Gyroscope";
                string locationServiceKey = "Location Service";
                string vibrationKey = "Vibration";
                string cameraKey = "Has Camera";

                string yes = "true";
                string no = "false";

                Dictionary<string, string> features = new Dictionary<string, string>();

                if(UnityEngine.SystemInfo.supportsAccelerometer)
                    features.Add(accelerometerKey, yes);
                else
                    features.Add(accelerometerKey, no);

                if(UnityEngine.SystemInfo.supportsGyroscope)
                    features.Add(gyroscopeKey, yes);
                else
                    features.Add(gyroscopeKey, no);

                if(UnityEngine.SystemInfo.supportsLocationService)
                    features.Add(locationServiceKey, yes);
                else
                    features.Add(locationServiceKey, no);

                if(UnityEngine.SystemInfo.supportsVibration)
                    features.Add(vibrationKey, yes);
                else
                    features.Add(vibrationKey, no);

                // Only this entry needs a Java call, made through HasCamera.
                features.Add(cameraKey, HasCamera ? yes : no);

                return features;
            }
        }

        public float ScreenDensity
        {
           get
           {
                return UnityEngine.Screen.dpi;
           }
        }

        public UnityEngine.ScreenOrientation ScreenOrientation
        {
           get
           {
                return UnityEngine.Screen.orientation;
           }
        }

        public int ScreenHeight
        {
           get
           {
                return UnityEngine.Screen.height;
           }
        }

        public int ScreenWidth
        {
           get
           {
                return UnityEngine.Screen.width;
           }
        }

        public int ScreenAdjustedHeight
        {
           get
           {
                return UnityEngine.Screen.height;
           }
        }

        public int ScreenAdjustedWidth
        {
           get
           {
                return UnityEngine.Screen.width;
           }
        }

        public string TimeZone
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<string>("getTimeZone");
            }
        }

        public string VendorId
        {
            get
            {
                return AndroidDeviceInfo.CallStatic<string>("getAndroidId");
            }
        }

        public EdgeInsets SafeAreaInsets{
           get
           {
                // Always returns zero insets on all four sides.
                float none = 0.0f;
                float left, right, bottom, top;
                left = right = bottom = top = none;

                return new EdgeInsets(left, right, bottom, top);
           }
        }

        public Rect SafeAreaRect{
           get
           {
                // Always the full screen from the origin, consistent with the all-zero insets
                // above.
                float left = 0.0f;
                float bottom = 0.0f;
                float width = Screen.width;
                float height = Screen.height;

                return new Rect(left, bottom, width, height);
           }
        }

        public DeviceAspectRatioType AspectRatioType{
           get
           {
                // Only the two portrait orientations count as portrait; every other reported
                // orientation is handled as landscape.
                bool isPortrait = (Screen.orientation == UnityEngine.ScreenOrientation.Portrait || Screen.orientation == UnityEngine.ScreenOrientation.PortraitUpsideDown);

                float aspectRatio;
                // Both branches divide the short side by the long side for that orientation, so
                // one threshold serves portrait and landscape alike.
                if (isPortrait) {
                    aspectRatio =  (float) Screen.width / (float) Screen.height;
                }
                else {
                    aspectRatio =  (float) Screen.height / (float) Screen.width;
                }

                // Below 0.5 counts as wide: a 1080 by 2400 portrait screen gives 0.45 and is
                // ExtraTall, while 1536 by 2048 gives 0.75 and is Normal.
                if (aspectRatio < 0.5f) {
                    return isPortrait ? DeviceAspectRatioType.ExtraTall : DeviceAspectRatioType.ExtraWide;
                }
                else {
                    return DeviceAspectRatioType.Normal;
                }
            }
        }

        //
        // Movie Player
        //
        public void PlayIntroMovie(string filename)
        {
            // The bridge's SDK level picks the path: 17 or above plays through the bridge, and
            // lower levels use Unity's full-screen player with a white background, cancel on any
            // input and aspect-fit scaling.
            if (AndroidNativeBridge.Call<int>("GetSdkLevel") >= 17)
            {
                AndroidNativeBridge.Call("PlayIntroMovie", filename);
            }
            else
            {
                Handheld.PlayFullScreenMovie(filename,
                                             Color.white,
                                             FullScreenMovieControlMode.CancelOnInput,
                                             FullScreenMovieScalingMode.AspectFit);
            }
        }

        //
        // Video player
        //
        public void PlayMovie(string path, Color backgroundColor, float startTime, VideoAspectMode aspect, bool isStreamingAsset)
        {
            // The colour goes as four separate floats and the aspect enum as its integer value, so
            // the Java method has to accept exactly this order and these types.
            AndroidNativeBridge.Call("PlayMovieAsView",
                                     path,
                                     backgroundColor.r,
                                     backgroundColor.g,
                                     backgroundColor.b,
                                     backgroundColor.a,
                                     startTime,
                                     (int)aspect,
                                     isStreamingAsset);
        }

        public void PlayMovieWithProperties(string path, Color backgroundColor, float startTime, VideoAspectMode aspect, bool isStreamingAsset, bool closeButton = false, bool closeOnTouch = false, bool closeOnFinish = true, bool showMediaControls = false)
        {
            // Same Java method name with four more booleans, so it resolves to a different Java
            // overload; changing the argument count or types changes which overload is matched.
            AndroidNativeBridge.Call("PlayMovieAsView",
                                     path,
                                     backgroundColor.r,
                                     backgroundColor.g,
                                     backgroundColor.b,
                                     backgroundColor.a,
                                     startTime,
                                     (int)aspect,
                                     isStreamingAsset,
                                     closeButton,
                                     closeOnTouch,
                                     closeOnFinish,
                                     showMediaControls);
        }

        //
        // Mixpanel
        //
        public bool HasMixpanel
        {
            get
            {
                return true;
            }
        }

        public void MixpanelEvent(string name, Dictionary<string, object> properties)
        {
            // A null or empty property set sends only the name; otherwise the dictionary is
            // serialized to compact JSON with Json.NET defaults rather than CSharpToJsonSettings,
            // so keys go out exactly as given.
            if (properties == null || properties.Count == 0)
            {
                AndroidMixpanel.Call("trackEvent", name);
            }
            else
            {
                AndroidMixpanel.Call("trackEventWithProperties", name, JsonConvert.SerializeObject(properties, Formatting.None) );
            }
        }

        public void MixpanelTimeEvent(string name)
        {
            DebugUtil.Log("Mixpanel Time event is not implemented yet for UNITY_ANDROID");
        }

        public string MixpanelId
        {
            get
            {
                // Reads and writes the analytics singleton's distinct id directly, with nothing
                // cached on the C# side.
                return AndroidMixpanel.Call<string>("getDistinctID");
            }
            set
            {
                AndroidMixpanel.Call("setDistinctID", value);
            }
        }

        public Dictionary<string, object> MixpanelProperties
        {
            set
            {
                // Write-only: each assignment serializes the whole dictionary to compact JSON and
                // hands it to the singleton's registerSuperProperties.
                AndroidMixpanel.Call("registerSuperProperties", JsonConvert.SerializeObject(value, Formatting.None));
            }
        }

        public string MixpanelToken
        {
            set
            {


            }
        }

        /***********************
         *       WebView       *
         ***********************/

        public bool isWebViewVisible { get; set; }
        public bool isPromoWebViewVisible { get; set; }
        public bool isParentsWebViewVisible { get; set; }
        public string SettingsTileError { get; protected set; }
        public bool SettingsTileReady { get; protected set; }
        public string ParentsWebViewError { get; protected set; }
        public bool ParentsWebViewReady { get; protected set; }
        public string ParentsTileError { get; protected set; }
        public bool ParentsTileReady { get; protected set; }
        public bool ParentsWebViewSupported
        {
            get
            {
                return true;
            }
        }
        public string PromoWebViewError { get; protected set; }
        public bool PromoWebViewReady { get; protected set; }
        public string PromoTileError { get; protected set; }
        public bool PromoTileReady { get; protected set; }
        public bool PromoWebViewSupported
        {
            get
            {
                return true;
            }
        }

        /***********************
        *       Native UI     *
        ***********************/

        public void PreLoadSettingsTile()
        {
            // Preloading does no native work: each PreLoad call sets its ready flag to true at
            // once, so anything waiting on that flag can go ahead immediately.
            OnSettingsTileReadyToShow();
        }

        public void PreLoadParentsWebView()
        {
            OnParentsWebViewReadyToShow();
        }

        public void PreLoadPromoWebView()
        {
            OnPromoWebViewReadyToShow();
        }

        public void PreLoadPromoTile()
        {
            OnPromoTileReadyToShow();
        }

        public void OpenParentsWebView(string url, bool defer = false)
        {
            // At OS version 19 or above the bridge opens the view with the parents appear and
            // disappear names and three true flags; older versions fall back to the lazily built
            // parents web view object.
            if (AndroidDeviceInfo.CallStatic<int>("getOSVersion") >= 19)
            {
                AndroidNativeBridge.Call("OpenWebView", url, "InvokeOnParentsWebViewWillAppear", "InvokeOnParentsWebViewDidDisappear",
                    true, true, true);
            }
            else
            {
                AndroidParentsWebView.Call("display", url);
            }
        }

        public void OpenWebView(string url)
        {
            if (AndroidDeviceInfo.CallStatic<int>("getOSVersion") >= 19)
            {
                // Same split as the parents view, but with the promo names and the flag pattern
                // true, false, true.
                AndroidNativeBridge.Call("OpenWebView", url, "InvokeOnPromoWebViewWillAppear", "InvokeOnPromoWebViewDidDisappear",
                    true, false, true);
            }
            else
            {
                AndroidPromoWebView.Call("display", url);
            }
        }

        public void OpenNativeWebView(string url)
        {
            // Always goes through the bridge with no version check, using its own generic appear
            // and disappear names.
            AndroidNativeBridge.Call("OpenWebView", url, "InvokeOnWebViewWillAppear", "InvokeOnWebViewDidDisappear", false, true, true);
        }

        public void CloseWebView()
        {
            DebugUtil.Log("CloseWebView NOT IMPLEMENTED FOR ANDROID");
        }

        // The web views' appear and disappear callbacks, which Android sends by name to this object.
        public void InvokeOnWebViewWillAppear(string message)
        {
            isWebViewVisible = true;
        }

        public void InvokeOnWebViewDidDisappear(string message)
        {
            isWebViewVisible = false;
        }

        public void InvokeOnPromoWebViewWillAppear(string message)
        {
            isPromoWebViewVisible = true;
        }

        public void InvokeOnPromoWebViewDidDisappear(string message)
        {
            isPromoWebViewVisible = false;
        }

        public void InvokeOnParentsWebViewWillAppear(string message)
        {
            isParentsWebViewVisible = true;
        }

        public void InvokeOnParentsWebViewDidDisappear(string message)
        {
            isParentsWebViewVisible = false;
        }

        public bool isParentalLockVisible
        {
            get
            {
                // Reads ParentalLock's static visibility; no Java call is involved.
                return ParentalLock.visible;
            }
        }
        public bool isSettingsTileVisible { get; set; }
        public bool isParentsTileVisible { get; set; }
        public bool isPromoTileVisible { get; set; }

        public void ShowSettingsTile()
        {
            // Each Show and Hide method pairs a visibility flag update with a bridge toggle, so
            // the flags record the last request rather than confirmed native state.
            isSettingsTileVisible = true;
            AndroidNativeBridge.Call("ToggleSettings", true);
        }

        public void ShowParentsTile(bool animated = true)
        {
            isParentsTileVisible = true;
            AndroidNativeBridge.Call("ToggleGrownups", true);
        }

        public void ShowPromoTile()
        {
            // PromoData must already be set on the controller's service, because its ImageUrl is
            // both logged and sent as the tile image.
            var promoData = Controller.Instance.Service.PromoData;

            isPromoTileVisible = true;
            DebugUtil.Log(string.Format("Native.ShowPromoTile. PromoData: {0}", promoData.ImageUrl));
            AndroidNativeBridge.Call("TogglePromo", true, promoData.ImageUrl);
        }

        public void ShowCloseButton()
        {
            // Do nothing since Android will have it's own close button
        }

        public void HideSettingsTile()
        {
            AndroidNativeBridge.Call("ToggleSettings", false);
            isSettingsTileVisible = false;
        }

        public void HideParentsTile(bool animated = true)
        {
            isParentsTileVisible = false;
            AndroidNativeBridge.Call("ToggleGrownups", false);
        }

        public void HidePromoTile(bool animated = true)
        {
            isPromoTileVisible = false;
            // Hiding sends an empty image URL because the Java method takes the same two arguments
            // as when showing.
            AndroidNativeBridge.Call("TogglePromo", false, string.Empty);
        }

        public void SetGuiEnabled(bool enabled)
        {
            AndroidNativeBridge.Call("ToggleGuiEnabled", enabled);
        }

        public void SendDetailsToCrashLytics(string str)
        {
            // Do nothing
        }

        public void SetUseAnimatedAutorotation(bool useAnimatedAutorotation)
        {
            // Do nothing since android doesn't do anything
        }

        //
        // Private methods and properties
        //

        private float UnityVersion()
        {
            try
            {
                // Swaps the version's dots for the current culture's decimal separator, keeps the
                // first three characters and parses them, so a version starting with a digit, a
                // dot and a digit yields that one-decimal number.
                return float.Parse(
                    Application.unityVersion.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                        .Substring(0, 3)
                );
            }
            catch (Exception e)
            {
                // Any parse or substring failure, such as a version shorter than three characters,
                // is logged and gives -1.
                DebugUtil.Log("Exception while parsing unity version: " + Application.unityVersion);
                DebugUtil.LogException(e);
                return -1;
            }
        }

        public void ShowSettings(string settingsString)
        {
            // The product info has to be the Android subtype; null or any other type makes the
            // as-cast give null, which logs and returns before any native call.
            NorvoRa.AndroidProductInfo info = Facade.ProductInfo() as NorvoRa.AndroidProductInfo;

            if (info == null) {
                DebugUtil.Log("Failed to find ProductInfo!?");
                return;
            }

            // Release modes are sent as empty strings, and any other mode as its enum name.
            var crossPromoAPIString = info.CrossPromoAPI != NorvoRa.PromoAPIMode.Release ? info.CrossPromoAPI.ToString() : string.Empty;
            var mixpanelModeString = info.MixpanelMode  != NorvoRa.AnalyticsMode.Release ? info.MixpanelMode.ToString() : string.Empty;
            // Joins the minimum and target SDK versions with a slash, so 16 and 28 give "16/28".
            var sdkVersionString = info.MinSdkVersion + "/" + NorvoRa.AndroidBuildProperties.TARGET_SDK_VERSION;
            var parentsUrlIdentifier = "for-parents/";
            // Keeps only the part of ParentsUrl after the first "for-parents/", so
            // base/for-parents/abc yields "abc"; a missing marker (-1) or a marker at index 0
            // yields an empty string, and a null ParentsUrl throws here.
            var parentsUrlStartIndex = info.ParentsUrl.IndexOf(parentsUrlIdentifier);
            var parentsUrl = parentsUrlStartIndex > 0 ? info.ParentsUrl.Substring(parentsUrlStartIndex + parentsUrlIdentifier.Length) : string.Empty;

            DebugUtil.Log("Showing settings with params crosspromomode: " + crossPromoAPIString + ", analyticsMode: " + mixpanelModeString + ", sdk: " + sdkVersionString + ", parentsUrl: " + parentsUrl);

            // A ready-made object array is taken as the params array itself, so the Java method
            // receives these six values in this order.
            var args = new object[] { settingsString, Version.Current, crossPromoAPIString, mixpanelModeString, sdkVersionString, parentsUrl };
            AndroidNativeBridge.Call("ShowSettings", args);
        }

        /// <summary>
        /// These four handlers are the only places the matching Ready flags are set, and they only
        /// ever set them to true.
        /// </summary>
        private void OnParentsWebViewReadyToShow()
        {
            ParentsWebViewReady = true;
        }

        private void OnPromoWebViewReadyToShow()
        {
            PromoWebViewReady = true;
        }

        private void OnSettingsTileReadyToShow()
        {
            SettingsTileReady = true;
        }

        private void OnPromoTileReadyToShow()
        {
            PromoTileReady = true;
        }

        //
        // Android classes
        //
        private AndroidJavaObject AndroidActivity
        {
            get
            {
                // Read once from the Unity player's static currentActivity and then reused; the
                // cache is never refreshed, so it keeps the activity that was current on first
                // use.
                if (m_AndroidActivity == null)
                {
                    var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    m_AndroidActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
                }
                return m_AndroidActivity;
            }
        }

        private AndroidJavaObject AndroidMixpanel
        {
            get
            {
                if (m_AndroidMixpanel == null)
                {
                    // The class handle is disposed as soon as the singleton instance is read, and
                    // only the instance is kept.
                    using (var mixpanelClass = new AndroidJavaClass("com.draletra.plugin.Mixpanel"))
                    {
                        DebugUtil.Log("Fetching AndroidMixpanel singleton");
                        m_AndroidMixpanel = mixpanelClass.GetStatic<AndroidJavaObject>("INSTANCE");
                    }
                }
                return m_AndroidMixpanel;
            }
        }

        private AndroidJavaObject AndroidDeviceInfo
        {
            get
            {
                // Kept as a class rather than an instance because every device-info call is
                // static; it is created on first use.
                m_AndroidDeviceInfo = m_AndroidDeviceInfo ?? new AndroidJavaClass("com.draletra.plugin.AndroidDeviceInfo");
                return m_AndroidDeviceInfo;
            }
        }

        private AndroidJavaObject AndroidParentsWebView
        {
            get
            {
                if (m_AndroidParentsWebView == null)
                {
                    // Chooses the web view class by the same OS threshold of 19; the two
                    // constructors take different argument lists, booleans for one and strings for
                    // the other.
                    if (AndroidDeviceInfo.CallStatic<int>("getOSVersion") >= 19)
                    {
                        m_AndroidParentsWebView = new AndroidJavaObject("com.draletra.sdkwebview.SDKWebView", "parentsDialogFragment",
                               "InvokeOnParentsWebViewWillAppear", "InvokeOnParentsWebViewDidDisappear", true, true, true);
                    }
                    else
                    {
                        m_AndroidParentsWebView = new AndroidJavaObject("com.draletra.xwalk.WebView", "parentsDialogFragment",
                               "InvokeOnParentsWebViewWillAppear", "InvokeOnParentsWebViewDidDisappear", "true");
                    }
                }
                return m_AndroidParentsWebView;
            }
        }

        private AndroidJavaObject AndroidPromoWebView
        {
            get
            {
                if (m_AndroidPromoWebView == null)
                {
                    // Built like the parents view, but with the promo names and false as the first
                    // flag.
                    if (AndroidDeviceInfo.CallStatic<int>("getOSVersion") >= 19)
                    {
                        m_AndroidPromoWebView = new AndroidJavaObject("com.draletra.sdkwebview.SDKWebView", "promoDialogFragment",
                               "InvokeOnPromoWebViewWillAppear", "InvokeOnPromoWebViewDidDisappear", false, true, true);
                    }
                    else
                    {
                        m_AndroidPromoWebView = new AndroidJavaObject("com.draletra.xwalk.WebView", "promoDialogFragment",
                               "InvokeOnPromoWebViewWillAppear", "InvokeOnPromoWebViewDidDisappear", "false", "true");
                    }
                }
                return m_AndroidPromoWebView;
            }
        }

        private AndroidJavaObject AndroidWebView
        {
            get
            {
                if (m_AndroidWebView == null)
                {
                    // Built with the generic web view names and the flags false, true, true, the
                    // same values OpenNativeWebView passes to the bridge.
                    m_AndroidWebView = new AndroidJavaObject("com.draletra.sdkwebview.SDKWebView", "webDialogFragment",
                               "InvokeOnWebViewWillAppear", "InvokeOnWebViewDidDisappear", false, true, true);
                }
                return m_AndroidWebView;
            }
        }

        private AndroidJavaObject AndroidNativeBridge
        {
            get
            {
                if (m_AndroidNativeBridge == null)
                {
                    // Same singleton pattern as AndroidMixpanel: the static INSTANCE is read once
                    // and the temporary class handle is disposed.
                    using (var bridgeClass = new AndroidJavaClass("com.draletra.NativeBridge"))
                    {
                        m_AndroidNativeBridge = bridgeClass.GetStatic<AndroidJavaObject>("INSTANCE");
                    }
                }
                return m_AndroidNativeBridge;
            }
        }

        private AndroidJavaObject AndroidDebug
        {
            get
            {
                // A static-only logging class, cached the same way as AndroidDeviceInfo.
                m_AndroidDebug = m_AndroidDebug ?? new AndroidJavaClass("com.draletra.Logging");
                return m_AndroidDebug;
            }
        }
    }
}
