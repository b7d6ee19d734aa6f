// Stand-in for the AdMob ad plug-in (namespace admob) that Reklam calls. No ad service is reached:
// an interstitial is ready once loaded and used up when shown, and a banner is only noted and printed.
using System;

namespace admob {
    public enum AdSize { Banner, SmartBanner }

    public enum AdPosition { TOP_CENTER, BOTTOM_CENTER }

    public static class AdmobEvent {
        public const string onAdOpened = "onAdOpened";
    }

    public delegate void AdmobEventHandler(string eventName, string msg);

    public class Admob {
        static Admob instance;
        string bannerId, interstitialId;

        public bool interstitialReady;
        // The banner showing now ("Banner BOTTOM_CENTER"), or null.
        public string banner;

        public event AdmobEventHandler interstitialEventHandler;

        public static Admob Instance() => instance ??= new Admob();

        public void initAdmob(string bannerId, string interstitialId) {
            this.bannerId = bannerId;
            this.interstitialId = interstitialId;
        }

        public void loadInterstitial() => interstitialReady = true;

        public bool isInterstitialReady() => interstitialReady;

        public void showInterstitial() {
            if (!interstitialReady) return;
            interstitialReady = false;
            Console.WriteLine("[ad] interstitial " + interstitialId + " shown");
            interstitialEventHandler?.Invoke(AdmobEvent.onAdOpened, interstitialId);
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY) {
            banner = size + " " + position;
            Console.WriteLine("[ad] banner " + bannerId + ": " + banner);
        }

        public void removeBanner() {
            banner = null;
            Console.WriteLine("[ad] banner removed");
        }
    }
}
