// Stand-in for the AdMob interstitial ad plugin: an ad service, not rebuilt; no network, no ads.
using System;

/// <summary>
/// One instance; an interstitial is ready once loaded and used up when shown.
/// </summary>
public class AdmobAd {

	static AdmobAd instance;
	bool ready;

	public static AdmobAd Instance()
	{
		if(instance == null)
		{
			instance = new AdmobAd();
		}
		return instance;
	}

	/// <summary>
	/// Makes an interstitial ready; the flag is the caller's and changes nothing here.
	/// </summary>
	public void LoadInterstitialAd(bool flag)
	{
		ready = true;
	}

	public void ShowInterstitialAd()
	{
		Console.WriteLine(ready ? "Ad: shows the ready interstitial" : "Ad: no interstitial is ready");
		ready = false;
	}
}
