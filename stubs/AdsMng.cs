// Stand-in for the ad service's component on the Manager: it shows no ads, it only logs what was asked.
using UnityEngine;

public class AdsMng : MonoBehaviour
{
	public void setImIconView(bool bView)
	{
		Engine.Log("Ads icon " + (bView ? "shown" : "hidden"));
	}

	public void AdInterstitial()
	{
		Engine.Log("Ads interstitial");
	}
}
