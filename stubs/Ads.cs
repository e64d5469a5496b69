// Stand-ins for the ad services (Unity Ads and the AdMob controller); they are not rebuilt. Each
// logs what the game asked of it and does nothing else.
using UnityEngine;

public static class UnityAdsHelper
{
    public static void ShowAd() { Debug.Log("Ad stand-in: UnityAdsHelper.ShowAd"); }
}

// On the object named AdMobNorreRixController.
public class AdMobNorreRixController : MonoBehaviour
{
    public virtual void HideAdmobBanner() { Debug.Log("Ad stand-in: HideAdmobBanner"); }
    public virtual void AdmobInterShow() { Debug.Log("Ad stand-in: AdmobInterShow"); }
}
