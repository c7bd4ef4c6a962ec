// A plain, small stand-in for the Appodeal ads plug-in (an ad-network SDK that can't be had here),
// written from the calls of the game's ad bridge (src/CAppodealManager.cs): rewarded video only.
// There is no ad network: a shown rewarded video "plays" for two seconds of frames, then reports
// itself finished to the listener. It prints when a video starts and when it has finished.

using UnityEngine;

namespace AppodealAds.Unity.Common
{
    /// <summary>What the game hears back about a rewarded video.</summary>
    public interface IRewardedVideoAdListener
    {
        /// <summary>The video was watched to its end.</summary>
        void onRewardedVideoFinished(double amount, string name);
    }
}

namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    public static class Appodeal
    {
        public const int REWARDED_VIDEO = 128;

        /// <summary>How long a video plays, in unscaled seconds.</summary>
        public const float VideoSeconds = 2f;

        static IRewardedVideoAdListener s_RewardedVideoListener;
        static AppodealRewardedVideo s_Playing;

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            s_RewardedVideoListener = listener;
        }

        /// <summary>
        /// Starts a rewarded video; false (and nothing shown) for another ad type or while a video
        /// is playing.
        /// </summary>
        public static bool show(int adTypes)
        {
            if (adTypes != REWARDED_VIDEO || s_Playing != null)
                return false;
            GameObject video = new GameObject("AppodealRewardedVideo");
            Object.DontDestroyOnLoad(video);
            s_Playing = video.AddComponent<AppodealRewardedVideo>();
            Debug.Log("Appodeal: rewarded video shown");
            return true;
        }

        internal static void OnVideoFinished()
        {
            s_Playing = null;
            Debug.Log("Appodeal: rewarded video finished");
            if (s_RewardedVideoListener != null)
                s_RewardedVideoListener.onRewardedVideoFinished(0, string.Empty);
        }
    }

    /// <summary>The playing video: counts down its time, then reports itself finished and ends.</summary>
    public class AppodealRewardedVideo : MonoBehaviour
    {
        float m_TimeLeft = Appodeal.VideoSeconds;

        void Update()
        {
            m_TimeLeft -= Time.unscaledDeltaTime;
            if (m_TimeLeft > 0f)
                return;
            Destroy(gameObject);
            enabled = false;
            Appodeal.OnVideoFinished();
        }
    }
}
