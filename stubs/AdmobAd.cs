// Stand-in for the AdMob plug-in: no ad is served here, a request is only logged.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() => instance;

	public void LoadInterstitialAd(bool show) => Debug.Log("AdmobAd: interstitial ad requested");
}
