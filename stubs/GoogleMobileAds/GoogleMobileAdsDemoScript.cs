// Stands in for the Google Mobile Ads banner, which can't be had here: HideAd only says so.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void HideAd() => Debug.Log("Ad banner hidden");
}
