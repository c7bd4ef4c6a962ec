/*
 * Runs a watch-ad popup through events. An activate event stores the ad index, resets the panel to
 * its watch-ad state and shows it. The watch button queues two events, and a finished-ad event
 * swaps in the finished group. Closing plays the scale animation backward, waits, then hides the
 * panel, while a flag blocks repeated closes.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;






public class WatchAdScreen : MonoBehaviour 
{
    public GameObject m_ScreenGrp;
    public Animation m_ScaleGrpAnim;
    string animName = "RandomEventScreenOpen";
    bool m_IsCloseScreen;
    public GameObject m_WatchAdGrp;
    public GameObject m_FinishedAdGrp;


    /// <summary>
    /// Also called on each activation, so every showing starts from the watch-ad state.
    /// </summary>
    private void Reset()
    {
        transform.localPosition = new Vector3(0, -22.2f, -39.9f);
        m_ScreenGrp.SetActive(false);
        m_WatchAdGrp.SetActive(true);
        m_FinishedAdGrp.SetActive(false);
    }

    void ResetAnimation()
    {
        // Restores forward playback from the start, so the next opening plays normally.
        m_ScaleGrpAnim[animName].speed = 1f;
        m_ScaleGrpAnim[animName].time = 0f;
        m_ScaleGrpAnim.Rewind();
        m_ScaleGrpAnim.Play();
    }

    void PlayCloseAnimation()
    {
        // Plays backward at half speed from 20% of the clip. For a 1 s clip it starts at 0.2 s and
        // reaches 0 after 0.4 s, which matches the wait in DelayCloseScreen.
        m_ScaleGrpAnim[animName].speed = -0.5f;
        m_ScaleGrpAnim[animName].time = m_ScaleGrpAnim[animName].length * 0.2f;
        m_ScaleGrpAnim.Play();
    }

    public void CloseScreen()
    {
        if (CheckIsClosingScreen())
            return;
        StartCoroutine(DelayCloseScreen());
    }

    IEnumerator DelayCloseScreen()
    {
        MusicPlayer.SFX_UIClose();
        // Set before the animation starts so that CloseScreen calls during the 0.4 s wait return
        // early.
        m_IsCloseScreen = true;
        PlayCloseAnimation();

        yield return new WaitForSeconds(0.4f);
        ResetAnimation();

        m_ScreenGrp.SetActive(false);
        m_IsCloseScreen = false;
    }

    bool CheckIsClosingScreen()
    {
        if (m_IsCloseScreen == true)
            return true;
        return false;
    }



    public void WatchAdButton()
    {
        print("Watch Ad");
        // m_AdIndex holds the index from the last activate event, or 0 if none has arrived yet.
        CEventManager.QueueEvent(new CEventPlayer_WatchAds(m_AdIndex));
        ShowAd();
        

    }

    int m_AdIndex;
    public void ShowAd()
    {
        CEventManager.QueueEvent(new CEventPlayer_WatchAdsAppodeal());

    }



    void OnEnable()
    {
        if(Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_ActivateWatchAdScreen>(CPlayer_OnActivateWatchAdScreen);
            CEventManager.AddListener<CEventPlayer_WatchAdsAppodealFinished>(CPlayer_OnWatchAdsAppodealFinished);
        }

    }

    void OnDisable()
    {
        if(Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_ActivateWatchAdScreen>(CPlayer_OnActivateWatchAdScreen);
            CEventManager.RemoveListener<CEventPlayer_WatchAdsAppodealFinished>(CPlayer_OnWatchAdsAppodealFinished);
        }
    }

    void CPlayer_OnActivateWatchAdScreen(CEventPlayer_ActivateWatchAdScreen evt)
    {
        m_AdIndex = evt.m_AdIndex;
        Reset();
        m_ScreenGrp.SetActive(true);
        MusicPlayer.SFX_UIOpen();
    }

    void CPlayer_OnWatchAdsAppodealFinished(CEventPlayer_WatchAdsAppodealFinished evt)
    {
        m_WatchAdGrp.SetActive(false);
        m_FinishedAdGrp.SetActive(true);
    }
}
