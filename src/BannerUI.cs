/*
 * Shows a banner ad at the bottom edge for each scene whose BannerUI starts, unless ads are
 * removed. The banner and its hide reasons are static, so one BannerView is shared by every scene.
 * A new banner is requested only when none exists or the last request is over a minute old.
 * SetShowAd lets any caller hide the banner under a key until that same key shows it again.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using FancyScrollView;

using GoogleMobileAds.Api;

public class BannerUI : MonoBehaviour
{
  private static BannerView bannerView = null;
  private static System.DateTime lastRequestTime = new System.DateTime();
  /// <summary>
  /// A set of keys, each a reason to keep the banner hidden. The banner shows only when this list
  /// is empty.
  /// </summary>
  static List<string> adNotShowReason = new List<string>();

  void Start ()
  {
    if (AddIDGetter.IsAdRemoved()) {
      return;
    }
    RequestBanner();
  }

  private void RequestBanner ()
  {
    // Within one minute of the last request the existing banner is shown again instead of
    // requesting a new one.
    if (bannerView != null && System.DateTime.Now - lastRequestTime <= System.TimeSpan.FromMinutes(1)) {
      bannerView.Show();
      return;
    }
    lastRequestTime = System.DateTime.Now;

    string bannerId = "ADMOB_BANNER_UNIT_ID";
    float dpi = Screen.dpi;

    // A dpi near zero is treated as 160 so the position below does not divide by zero.
    if (dpi < 0.001f) {
      dpi = 160f;
    }

    float h = Screen.height;

    if (bannerView != null) {
      bannerView.Destroy();
    }

    try {
      AdSize adSize = new AdSize(320, 50);
      // The y offset scales with screen height and inversely with dpi. At dpi 160 and height 1080:
      // 320 * 36 = 11520, divided by 160 gives 72, times 1080 and divided by 1080 gives 72.
      bannerView = new BannerView(bannerId, adSize, 0, (int)(320 * 36 / dpi * h / 1080));
      AdRequest request = new AdRequest.Builder()
    .AddTestDevice("TEST_DEVICE_ID_1")  // with a test device
    .AddTestDevice("TEST_DEVICE_ID_2")  // with a test device
    .AddTestDevice("TEST_DEVICE_ID_3")  // with a test device
    .AddTestDevice("TEST_DEVICE_ID_4")  // with a test device
    .Build();
      bannerView.OnAdFailedToLoad += BannerView_OnAdFailedToLoad;
      bannerView.OnAdLoaded += AdLoaded;
      bannerView.LoadAd(request);
    } catch (System.Exception) {
      throw;
    }
  }

  void AdLoaded (object sender, System.EventArgs e)
  {
  }

  private void BannerView_OnAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
  {
  }

  public static void SetShowAd (bool isShow, string key)
  {
    if (isShow) {
      adNotShowReason.Remove(key);
    } else if (!adNotShowReason.Contains(key)) {
      adNotShowReason.Add(key);
    }

    if (bannerView == null) {
      return;
    }
    // The banner shows only when no key is hiding it and ads are not removed.
    if (adNotShowReason.Count == 0 && !AddIDGetter.IsAdRemoved()) {
      bannerView.Show();
    } else {
      bannerView.Hide();
    }
  }

  void OnDestroy ()
  {
    if (bannerView != null) {
      // Hidden rather than destroyed, so the next scene's BannerUI can show the same banner again
      // within the one-minute window.
      bannerView.Hide();
    }
  }
}
