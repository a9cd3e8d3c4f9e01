// Stand-in for the ad network and the store's billing, neither of which is here: each request is
// printed and nothing is shown; a purchase answers unpaid and grants nothing; no rewarded video can
// be served.
using UnityEngine;

public class AddsManager : MonoBehaviour
{
    public static AddsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ChartBoostPriority() => Debug.Log("ads: ChartBoostPriority");
    public void ShowAdds(bool gameEnd) => Debug.Log("ads: ShowAdds(" + gameEnd + ")");
    public void ShowAddmobInterstitial() => Debug.Log("ads: ShowAddmobInterstitial");
    public void LoadingGame() => Debug.Log("ads: LoadingGame");
    public void InappPurchase(string sku) => Debug.Log("billing: " + sku + " not paid, nothing granted");

    public void ShowRewardedAd(string reward, int amount)
    {
        Debug.Log("ads: ShowRewardedAd(" + reward + ", " + amount + "): no video can be served");
        MainUIController.Instance.VideoNotAvailable();
    }
}
