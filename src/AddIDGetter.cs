/*
 * Runs ad setup once before the first scene loads, then serves interstitial and rewarded video ads
 * through static methods. Every static method works through one hidden object that keeps its
 * component in instance and survives scene changes, so the ad objects live for the whole session.
 * Interstitials are shown on every second request, and each interstitial is loaded again after it
 * is closed or found unready. A rewarded view stores the current local time, and for one day after
 * that IsAdRemoved skips interstitials and stops reward ads being offered.
 */
using System;
using System.Globalization;
using UnityEngine;
using GoogleMobileAds.Api;

public class AddIDGetter : MonoBehaviour
{
  private InterstitialAd interstitial;
  private GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;
  /// <summary>
  /// Set once at startup, when the device reports less than 1100 MB of memory. Low-memory devices
  /// skip the startup load of the rewarded video and the reload after it closes, so there it loads
  /// only through RequestRewardAd.
  /// </summary>
  private static bool lowMemory;
  private static AddIDGetter instance = null;
  private bool isRewardAdLoading;

  [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
  private static void AdLoad ()
  {
    // instance is set before PrepareInterstitialAd runs, because that method and all the others
    // reach the ad fields through it.
    GameObject adObject = new GameObject("AdManager" , new System.Type[1] { typeof(AddIDGetter) });
    DontDestroyOnLoad(adObject);
    instance = adObject.GetComponent<AddIDGetter>();
    Debug.Log("AdLoadStarted");
    Debug.Log("[Ads Inited]");
    string appId = "ADMOB_APP_ID";
    MobileAds.Initialize(appId);
    PrepareInterstitialAd();

    lowMemory = SystemInfo.systemMemorySize < 1100;
    instance.rewardBasedVideo = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;
    if (!lowMemory) {
      instance.RequestRewardBasedVideo();
    }
  }

  private static void PrepareInterstitialAd()
  {
    if (instance.interstitial != null) {
      instance.interstitial.Destroy();
    }
    string interstitialId = "ADMOB_INTERSTITIAL_UNIT_ID";
    instance.interstitial = new InterstitialAd(interstitialId);

    AdRequest request = new AdRequest.Builder()
        .AddTestDevice("TEST_DEVICE_ID_1")  // with a test device
        .AddTestDevice("TEST_DEVICE_ID_2")  // with a test device
        .AddTestDevice("TEST_DEVICE_ID_3")  // with a test device
        .AddTestDevice("TEST_DEVICE_ID_4")  // with a test device
        .Build();
    instance.interstitial.LoadAd(request);
  }

  public static void RequestInterstitialAd (Action _actionOnClose)
  {
    // Kept in a static field because the close handler runs later, in an ad event, and has no
    // other way to reach the callback.
    actionOnClose = _actionOnClose;

    if (IsAdRemoved()) {
      actionOnClose.Invoke();
      return;
    }

    // The stored counter only flips between 0 and 1. The first call reads the default 1, which is
    // odd, so it runs the callback at once and stores 0. The next call reads 0, shows the ad and
    // stores 1. Every second request shows an ad.
    int count = PlayerPrefs.GetInt("AD_SHOW_COUNT", 1);
    if (count % 2 == 0) {
      ShowInterstitialAd(_actionOnClose);
    } else {
      actionOnClose.Invoke();
    }
    PlayerPrefs.SetInt("AD_SHOW_COUNT", (count + 1) % 2);
  }

  private void RequestRewardBasedVideo ()
  {
    // Stays true until either load handler clears it, so IsRewardAdNeedLoad does not start a
    // second load while one is pending.
    isRewardAdLoading = true;

    string rewardId = "ADMOB_REWARD_UNIT_ID";
    AdRequest request = new AdRequest.Builder()
        .AddTestDevice("TEST_DEVICE_ID_1")  // with a test device
        .AddTestDevice("TEST_DEVICE_ID_2")  // with a test device
        .AddTestDevice("TEST_DEVICE_ID_3")  // with a test device
        .AddTestDevice("TEST_DEVICE_ID_4")  // with a test device
        .Build();
    // Removed before they are added, so repeated requests keep one of each.
    rewardBasedVideo.OnAdLoaded -= OnRewardAdLoadEnd;
    rewardBasedVideo.OnAdFailedToLoad -= OnRewardAdLoadEnd;
    rewardBasedVideo.OnAdLoaded += OnRewardAdLoadEnd;
    rewardBasedVideo.OnAdFailedToLoad += OnRewardAdLoadEnd;
    rewardBasedVideo.LoadAd(request, rewardId);
  }

  /// <summary>
  /// Both overloads clear the loading flag. Each event binds the overload that matches its argument
  /// type, so success and failure both end the pending state.
  /// </summary>
  private void OnRewardAdLoadEnd (object sender, EventArgs args)
  {
    isRewardAdLoading = false;
  }

  private void OnRewardAdLoadEnd (object sender, AdFailedToLoadEventArgs args)
  {
    isRewardAdLoading = false;
  }

  public static bool IsRewardAdNeedLoad ()
  {
    // A new load is needed only when no ad is ready and none is already loading.
    return !instance.rewardBasedVideo.IsLoaded() && !instance.isRewardAdLoading;
  }

  public static void RequestRewardAd ()
  {
    if (!IsRewardAdNeedLoad()) {
      return;
    }

    instance.RequestRewardBasedVideo();
  }

  private static void ShowInterstitialAd (Action action)
  {
    ShowInterstitialAdCore(action);
  }

  private static Action actionOnClose;

  private static void ShowInterstitialAdCore (Action action)
  {
    // If the ad is not ready, or Show throws, the callback runs at once so the caller's flow goes
    // on without an ad.
    if (instance.interstitial.IsLoaded()) {
      instance.interstitial.OnAdClosed += HandleOnAdClosed;
      try {
        instance.interstitial.Show();
      } catch {
        actionOnClose.Invoke();
      }
    } else {
      // A failed load is requested again, so a later show can succeed.
      PrepareInterstitialAd();
      actionOnClose.Invoke();
    }
  }

  static private void HandleOnAdClosed (object sender, EventArgs args)
  {
    // A fresh interstitial is loaded before the callback runs, so the next request has one ready.
    PrepareInterstitialAd();
    actionOnClose.Invoke();
  }

  void OnDestroy ()
  {
    if (interstitial != null) {
      interstitial.Destroy();
    }
  }

  /// <summary>
  /// The checks run in order: removed, missing, not loaded. disableReason is set only when false is
  /// returned. An ad that is not loaded gets a different message when a load is still pending than
  /// when none is running.
  /// </summary>
  public static bool IsAbleToShowRewardAd (ref string disableReason)
  {
    if (IsAdRemoved()) {
      disableReason = "既に広告が消去されています。";
      return false;
    }

    if (instance.rewardBasedVideo == null) {
      disableReason = "予期せぬエラーにより広告は利用不能です";
      return false;
    }

    if (!instance.rewardBasedVideo.IsLoaded()) {
      if (instance.isRewardAdLoading) {
        disableReason = "広告が読み込み中です。";
      } else {
        disableReason = "広告の読み込みに失敗しました。";
      }
      return false;
    }

    return true;
  }

  public static void ShowRewardAd ()
  {
    // Does nothing if no ad is loaded, so callers should check IsAbleToShowRewardAd first.
    if (instance.rewardBasedVideo.IsLoaded()) {
      // Removed before they are added, so repeated views keep one of each.
      instance.rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
      instance.rewardBasedVideo.OnAdClosed -= instance.HandleRewardBasedVideoClosed;
      instance.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
      instance.rewardBasedVideo.OnAdClosed += instance.HandleRewardBasedVideoClosed;
      instance.rewardBasedVideo.Show();
    }
  }

  public void HandleRewardBasedVideoClosed (object sender, EventArgs args)
  {
    // Loads the next rewarded video once this one closes, except on low-memory devices.
    if (!lowMemory) {
      RequestRewardBasedVideo();
    }
  }

  public static void HandleRewardBasedVideoRewarded (object sender, Reward args)
  {
    RemoveAdOneday();
  }

  /// <summary>
  /// Stores local time as an invariant-culture string; IsAdRemoved parses it back with the same
  /// rules, so a change of the device's language or region does not break it.
  /// </summary>
  public static void RemoveAdOneday ()
  {
    DateTime now = DateTime.Now;
    string nowStr = now.ToString(CultureInfo.InvariantCulture);
    PlayerPrefs.SetString("REMOVE_AD_DATE", nowStr);
  }

  public static bool IsAdRemoved ()
  {
    if (!PlayerPrefs.HasKey("REMOVE_AD_DATE")) {
      return false;
    }

    DateTime now = DateTime.Now;
    string lastRemoved = PlayerPrefs.GetString("REMOVE_AD_DATE");
    DateTime date = DateTime.Parse(lastRemoved, CultureInfo.InvariantCulture);

    // True only while the stored time is in the past and no more than one day old. For a store at
    // 10:00, a check the next day at 09:59 is true and one at 10:01 is false. A stored time later
    // than now, as after a clock change, gives a negative span and counts as not removed.
    if (now - date <= TimeSpan.FromDays(1) && now - date >= TimeSpan.Zero) {
      return true;
    }

    return false;
  }
}
