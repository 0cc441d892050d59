// Stand-in for the ad plug-in's script: no ads are served here, each call only logs.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void RequestInterstitial() => Debug.Log("Ads: RequestInterstitial");
	public void ShowInterstitial() => Debug.Log("Ads: ShowInterstitial");
	public void DestroyBanner() => Debug.Log("Ads: DestroyBanner");
}
