using UnityEngine;

using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

/// <summary>
/// The bridge between the watch-ad screen and the ad network: on CEventPlayer_WatchAdsAppodeal it
/// shows a rewarded video, and once the video has finished it queues
/// CEventPlayer_WatchAdsAppodealFinished. It grants no reward.
/// </summary>
public class CAppodealManager : MonoBehaviour, IRewardedVideoAdListener
{
    void OnEnable()
    {
        if(Application.isPlaying || Application.isMobilePlatform)
        {
            Appodeal.setRewardedVideoCallbacks(this);
            CEventManager.AddListener<CEventPlayer_WatchAdsAppodeal>(CPlayer_OnWatchAdsAppodeal);
        }
    }

    void OnDisable()
    {
        if(Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_WatchAdsAppodeal>(CPlayer_OnWatchAdsAppodeal);
        }
    }

    void CPlayer_OnWatchAdsAppodeal(CEventPlayer_WatchAdsAppodeal evt)
    {
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    public void onRewardedVideoFinished(double amount, string name)
    {
        CEventManager.QueueEvent(new CEventPlayer_WatchAdsAppodealFinished());
    }
}
