/*
 * The app SDK's static entry point for the game scripts. It creates one Native component on a game
 * object that survives level loads, keeps it, and hands the start, GUI tile, intro movie and
 * product info calls to it.
 */
using UnityEngine;
using NorvoRa;

namespace MelreDor
{
    public static class Facade
    {
        private static Native s_Native;

        public static void OnApplicationStart()
        {
            // Starting makes the kept Native; any other call starts the SDK first if it is not
            // running, also after the engine has destroyed the Native.
            if (s_Native == null)
            {
                var go = new GameObject("Native");
                Object.DontDestroyOnLoad(go);
                s_Native = go.AddComponent<Native>();
            }
        }

        /// <summary>
        /// The SDK's GUI is its settings and parents tiles, plus the promo tile when asked for.
        /// </summary>
        public static void ShowGUI(bool animated, bool showPromo)
        {
            Native.ShowSettingsTile();
            Native.ShowParentsTile(animated);
            if (showPromo)
            {
                Native.ShowPromoTile();
            }
        }

        public static void HideGUI(bool animated)
        {
            Native.HideSettingsTile();
            Native.HideParentsTile(animated);
            Native.HidePromoTile(animated);
        }

        public static void PlayIntroMovie(string filename)
        {
            Native.PlayIntroMovie(filename);
        }

        public static NorvoRa.ProductInfo ProductInfo()
        {
            return PlatformUtil.GetActiveProductInfo(Native.BundleId);
        }

        private static Native Native
        {
            get
            {
                OnApplicationStart();
                return s_Native;
            }
        }
    }
}
