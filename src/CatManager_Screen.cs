/*
 * Opens and closes the cat manager panel and sells extra rooms for gems. The open event shows the
 * panel and hides the unlock groups for rooms already unlocked. Closing plays the panel's open
 * animation backwards for 0.4 s, then hides the panel and the black backdrop. After a place event,
 * closing queues a game scene restart instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CatManager_Screen : MonoBehaviour
{      
    public GameObject           m_ScreenGrp;
    public GameObject           m_BlackScreenGrp;

    public GameObject           m_UnlockRoomGrp1;
    public GameObject           m_UnlockRoomGrp2;

    public Animation m_ScaleGrpAnim;
    private bool m_IsCloseScreen;
    private string m_AnimName = "IAP_Open";

    /// <summary>
    /// Set by any place event while this component listens; it changes what closing does.
    /// </summary>
    private bool m_HasSwappedCat;

    public void CloseScreen()
    {
        StartCoroutine(DelayCloseScreen());       
    }

    IEnumerator DelayCloseScreen()
    {
        if (m_HasSwappedCat)
        {
            CEventManager.QueueEvent(new CEventPlayer_RestartGameScene());
        }
        else
        {
            // Guards against a second close starting while the 0.4 s close animation is running.
            if (!m_IsCloseScreen)
            {
                MusicPlayer.SFX_UIClose();

                m_IsCloseScreen = true;
                PlayCloseAnimation();
                yield return new WaitForSeconds(0.4f);
                 
                // Rewinds and plays the animation forwards again before hiding, so the next open
                // starts from the beginning.
                ResetAnimation();
                m_ScreenGrp.SetActive(false);
                m_BlackScreenGrp.SetActive(false);

                m_IsCloseScreen = false;
            }

         
        }
    }

    // Unlock an extra room with gems
    public void UnlockRoom(int index)
    {
        // A room costs 500 gems; the cost is deducted by queuing a negative AddGem event.
        if(CPlayerData.GemAmount >= 500)
        {
            MusicPlayer.SFX_BuyItemWithGem();
            CEventManager.QueueEvent(new CEventPlayer_AddGem(-500));

            // Index 1 is room 2 and index 2 is room 3; any other index still takes the 500 gems.
            if (index == 1)
            {
                print("Unlock room 2");
                CPlayerData.SetUnlockRoom(index);
                m_UnlockRoomGrp1.SetActive(false);
            }
            else if (index == 2)
            {
                print("Unlock room 3");
                CPlayerData.SetUnlockRoom(index);
                m_UnlockRoomGrp2.SetActive(false);
            }
        }
        else
        {
            print("Not enough star");
            // Too few gems opens the IAP screen with argument 1 instead.
            CEventManager.QueueEvent(new CEventPlayer_OpenIAPScreen(1));
        }
    }

    void ResetAnimation()
    {
        m_ScaleGrpAnim[m_AnimName].speed = 1f;
        m_ScaleGrpAnim[m_AnimName].time = 0f;
        m_ScaleGrpAnim.Rewind();
        m_ScaleGrpAnim.Play();
    }

    void PlayCloseAnimation()
    {
        // Reverse play from 90% of the clip; for example, a 0.5 s clip starts at 0.45 s and runs
        // back toward 0.
        m_ScaleGrpAnim[m_AnimName].speed = -1f;
        m_ScaleGrpAnim[m_AnimName].time = m_ScaleGrpAnim[m_AnimName].length * 0.9f;
        m_ScaleGrpAnim.Play();
    }

    // Add event listeners when the component is enabled
    void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_OpenCatManagerScreen>(CPlayer_OnOpenCatManagerScreen);
            CEventManager.AddListener<CEventPlayer_ActivatePlaceCatButton>(CPlayer_OnActivatePlaceCatButton);
        }      
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_OpenCatManagerScreen>(CPlayer_OnOpenCatManagerScreen);
            CEventManager.RemoveListener<CEventPlayer_ActivatePlaceCatButton>(CPlayer_OnActivatePlaceCatButton);
        }
    }

    private void CPlayer_OnOpenCatManagerScreen(CEventPlayer_OpenCatManagerScreen evt)
    {
        MusicPlayer.SFX_UIOpen();
        m_ScreenGrp.SetActive(true);
        m_BlackScreenGrp.SetActive(true);

        if (CPlayerData.HasUnlockedRoom2)
        {
            m_UnlockRoomGrp1.SetActive(false);
        }
        if (CPlayerData.HasUnlockedRoom3)
        {
            m_UnlockRoomGrp2.SetActive(false);
        }
    }

    private void CPlayer_OnActivatePlaceCatButton(CEventPlayer_ActivatePlaceCatButton evt)
    {
        MusicPlayer.SFX_ChangeCat();
        m_HasSwappedCat = true;
    }
}
