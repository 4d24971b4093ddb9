// Stand-in for the AdMob plug-in: an ad service that shows no ad and counts the interstitials asked for.
public class AdmobAd {
	static readonly AdmobAd instance = new AdmobAd();
	public int shown;

	public static AdmobAd Instance() { return instance; }
	public void HideBannerAd() { }
	public void LoadInterstitialAd(bool show) { }
	public void ShowInterstitialAd() { shown++; }
}
