/*
 * Wraps the admob plugin for banner and interstitial ads. Awake initialises the plugin, preloads
 * an interstitial and subscribes to its events; Banner and HideBanner show or remove a banner;
 * Interstitial polls until the preloaded ad is ready and shows it. An opened interstitial sets
 * izledi.
 */
using UnityEngine;
using System.Collections;

public class Reklam : MonoBehaviour {
    public bool izledi;
    private void Awake() {
        // Initialisation comes first so the load and event subscription that follow act on a
        // set-up plugin.
        admob.Admob.Instance().initAdmob("YOUR_BANNER_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");
        admob.Admob.Instance().loadInterstitial();
        admob.Admob.Instance().interstitialEventHandler += onInterstitialEvent;
    }

    public void Banner(string yer) {
        // Values other than "BOTTOM" or "TOP" show nothing; the two positions also use different
        // banner sizes.
        switch (yer) {
            case "BOTTOM":
                admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0);
                break;
            case "TOP":
                admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.TOP_CENTER, 0);
                break;
        }
    }

    public void HideBanner() {
        admob.Admob.Instance().removeBanner();
    }

    public void Interstitial() {
        StopCoroutine(TryInterstitial());
        StartCoroutine(TryInterstitial());
    }

    void onInterstitialEvent(string eventName, string msg) {
        Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);

        if (eventName == admob.AdmobEvent.onAdOpened) {
            // Nothing here resets izledi, so it stays true after the first opened ad.
            izledi = true;
        }
    }

    /// <summary>
    /// While not ready, each attempt waits 0.005 seconds and starts a new coroutine, repeating
    /// until the ad can be shown.
    /// </summary>
    IEnumerator TryInterstitial() {
        if (admob.Admob.Instance().isInterstitialReady()) {
            admob.Admob.Instance().showInterstitial();
        } else {
            yield return new WaitForSeconds(0.005f);
            StartCoroutine(TryInterstitial());
        }
    }
}
