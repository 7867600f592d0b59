// Plain stand-in for the ConsoliAds ad SDK: no ad network is reached. Each placement shown is
// printed and recorded; a rewarded video counts as watched and raises the completed event.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
	static ConsoliAds instance;
	public static ConsoliAds Instance { get { return instance ?? (instance = new ConsoliAds()); } }
	public static event Action onRewardedVideoAdCompletedEvent;

	/// The placements shown, oldest first, and whether the banner is up.
	public readonly List<int> shown = new List<int>();
	public bool bannerShown;

	public void ShowInterstitial(int placement) { Record("interstitial", placement); }
	public void ShowRewardedVideo(int placement)
	{
		Record("rewarded video", placement);
		onRewardedVideoAdCompletedEvent?.Invoke();
	}
	public void ShowBanner(int placement) { Record("banner", placement); bannerShown = true; }
	public void HideBanner() { Debug.Log("Ad: banner hidden"); bannerShown = false; }

	void Record(string kind, int placement)
	{
		Debug.Log("Ad: " + kind + " at placement " + placement);
		shown.Add(placement);
	}

	/// Forgets what was shown and who listens (the host's reset between runs).
	public static void Reset() { instance = null; onRewardedVideoAdCompletedEvent = null; }
}

/// Plain stand-in for the publisher's ConsoliAds helper: each call is printed and recorded; the
/// rewarded video goes through ConsoliAds, so its completed event is raised.
public static class ConsoliGSSUtills
{
	public static readonly List<string> calls = new List<string>();

	public static void showBanner() { Record("showBanner"); }
	public static void hideBanner() { Record("hideBanner"); }
	public static void showExitAd() { Record("showExitAd"); }
	public static void showRewardedVideo() { Record("showRewardedVideo"); ConsoliAds.Instance.ShowRewardedVideo(0); }
	public static void showAd(int scene) { Record("showAd " + scene); }
	public static void logScreen(string screen) { Record("logScreen " + screen); }
	public static void sendFeedbackEmail() { Record("sendFeedbackEmail"); }
	public static void openRateApp() { Record("openRateApp"); }

	static void Record(string call) { Debug.Log("ConsoliGSSUtills." + call); calls.Add(call); }
}
