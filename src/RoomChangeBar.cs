/*
 * Shows a bar of room buttons, opened and closed by a toggle event. Closing plays the open clip
 * backwards at double speed and hides the bar after 0.4 s. Room 0 can always be entered; rooms 1
 * and 2 need their unlock flags. Without them, the button opens the cat manager screen and, 0.1 s
 * later, asks it to scroll to that unlock entry. Entering a room stores its index and queues a
 * scene restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoomChangeBar : MonoBehaviour
{
    public Animation m_ScaleGrpAnim;
    public GameObject m_ScreenGrp;
    private bool m_IsCloseScreen;
    private string m_AnimName = "Bar_Open";

    public GameObject m_LockedImage1;
    public GameObject m_LockedImage2;

    /// <summary>
    /// Tracks open or closed for the toggle event; the menu cascade event forces it closed.
    /// </summary>
    private bool m_BarIsOpen;

    // Use this for initialization
    void Start ()
    {
        m_ScreenGrp.SetActive(false);
    }

    public void CloseScreen()
    {       
        StartCoroutine(DelayCloseScreen());       
    }

    IEnumerator DelayCloseScreen()
    {
        // Skips the close while an earlier close is still in its 0.4 s wait.
        if (!m_IsCloseScreen)
        {
            m_IsCloseScreen = true;
            PlayCloseAnimation();
            yield return new WaitForSeconds(0.4f);

            ResetAnimation();
            m_ScreenGrp.SetActive(false);

            m_IsCloseScreen = false;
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
        // Speed -2 runs the clip backwards twice as fast as the cat manager panel's close.
        m_ScaleGrpAnim[m_AnimName].speed = -2f;
        m_ScaleGrpAnim[m_AnimName].time = m_ScaleGrpAnim[m_AnimName].length * 0.9f;
        m_ScaleGrpAnim.Play();
    }

    public void ChangeRoomButton(int roomIndex)
    {
        if(roomIndex == 0)
        {
            ChangeRoom(roomIndex);
        }
        else if(roomIndex == 1)
        {
            if (CPlayerData.HasUnlockedRoom2)
            {
                ChangeRoom(roomIndex);
            }
            else
            {
                // Opens the manager screen where the room can be bought.
                CEventManager.QueueEvent(new CEventPlayer_OpenCatManagerScreen());
                StartCoroutine(DelayOpenScrollUnlockRoom(1));
            }
        }
        else if(roomIndex == 2)
        {
            if (CPlayerData.HasUnlockedRoom3)
            {
                ChangeRoom(roomIndex);
            }
            else
            {
                CEventManager.QueueEvent(new CEventPlayer_OpenCatManagerScreen());
                StartCoroutine(DelayOpenScrollUnlockRoom(2));
            }
        }
    }

    IEnumerator DelayOpenScrollUnlockRoom(int index)
    {
        // The scroll event is queued 0.1 s after the open event.
        yield return new WaitForSeconds(0.1f);
        CEventManager.QueueEvent(new CEventPlayer_ScrollToUnlockRoom(index));
    }

    void ChangeRoom(int roomIndex)
    {
        // The index is stored before the restart is queued.
        CPlayerData.SetCurrentRoomIndex(roomIndex);
        CEventManager.QueueEvent(new CEventPlayer_RestartGameScene());
        MusicPlayer.SFX_UIOpen();
    }

    // Add event listeners when the component is enabled
    void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_ActivateChangeRoomBar>(CPlayer_OnActivateChangeRoomBar);
            CEventManager.AddListener<CEventPlayer_PressedMenuCascadeButton>(CPlayer_OnPressedMenuCascadeButton);         
        }     
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_ActivateChangeRoomBar>(CPlayer_OnActivateChangeRoomBar);
            CEventManager.RemoveListener<CEventPlayer_PressedMenuCascadeButton>(CPlayer_OnPressedMenuCascadeButton);
        }
    }

    private void CPlayer_OnActivateChangeRoomBar(CEventPlayer_ActivateChangeRoomBar evt)
    {
        // The group is switched on every time, so when the toggle closes it the close animation
        // has something to play before hiding it.
        m_ScreenGrp.SetActive(true);

        m_BarIsOpen = !m_BarIsOpen;
        if (!m_BarIsOpen)
        {
            CloseScreen();
        }

        // The lock images are hidden when their rooms are unlocked; this code never shows them
        // again.
        if (CPlayerData.HasUnlockedRoom2)
        {
            m_LockedImage1.SetActive(false);
        }
        if (CPlayerData.HasUnlockedRoom3)
        {
            m_LockedImage2.SetActive(false);
        }      
    }

    private void CPlayer_OnPressedMenuCascadeButton(CEventPlayer_PressedMenuCascadeButton evt)
    {
        m_BarIsOpen = false;
        CloseScreen();
    }

}
