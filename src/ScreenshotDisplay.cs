/*
 * Shows a popup for the latest screenshot once the player has finished the tutorial. It opens when
 * CEventPlayer_ActivateScreenshotDisplayScreen arrives and lets the player share the image through
 * the VoxelBusters share sheet. Closing plays the opening animation backwards. The listener is
 * added in OnEnable and removed in OnDisable. m_IsCloseScreen blocks repeated close requests
 * during the 0.4 s close delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class ScreenshotDisplay : MonoBehaviour
{
    public GameObject m_ScreenGrp;
    public Animation m_ScaleGrpAnim;

    private bool m_IsCloseScreen = false;
    private bool m_IsScreenOpen = false;
    private string m_ImagePath = string.Empty;

    private string animName = "RandomEventScreenOpen";

    void Start()
    {
        m_ScreenGrp.SetActive(false);
    }

    /// <summary>
    /// Unity also uses Reset as an editor message, so the editor can run this, not just the event
    /// handler.
    /// </summary>
    void Reset()
    {
        transform.localPosition = new Vector3(0f, -2.2f, -39.9f);
        m_ScreenGrp.SetActive(true);
        m_IsScreenOpen = true;
    }

    /// <summary>
    /// Restores forward speed and time 0 after a close, so the next open plays normally.
    /// </summary>
    private void ResetAnimation()
    {
        m_ScaleGrpAnim[animName].speed = 1.0f;
        m_ScaleGrpAnim[animName].time = 0.0f;
        m_ScaleGrpAnim.Rewind();
        m_ScaleGrpAnim.Play();
    }

    /// <summary>
    /// The clip plays backwards at half speed from 20% of its length. For a 1 s clip, that starts
    /// at 0.2 s and reaches 0 after 0.4 s, matching the wait in DelayCloseScreen.
    /// </summary>
    private void PlayCloseAnimation()
    {
        m_ScaleGrpAnim[animName].speed = -0.5f;
        m_ScaleGrpAnim[animName].time = m_ScaleGrpAnim[animName].length * 0.2f;
        m_ScaleGrpAnim.Play();
    }

    public void ShareButton()
    {
        ShareImageAtPathUsingShareSheet();
    }

    private void ShareImageAtPathUsingShareSheet()
    {
        ShareSheet _shareSheet = new ShareSheet();
        _shareSheet.Text = "I brushed #machocat today! Brush the pussycat at www.catgame.example";
        // Uses the path from the last activation event, which stays empty until an event arrives.
        _shareSheet.AttachImageAtPath(m_ImagePath);

        // Configuring view
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();

        // Displaying view
        NPBinding.Sharing.ShowView(_shareSheet, FinishedSharing);
    }

    private void FinishedSharing(eShareResult _result)
    {

    }

    public void CloseScreen()
    {
        if (CheckIsClosingScreen()) { return; }
        StartCoroutine(DelayCloseScreen());
        m_IsScreenOpen = false;
        // DailyRewardTimer clears this flag again when its cooldown expires.
        CPlayerData.m_HasShownCrossPromo = true;

    }

    IEnumerator DelayCloseScreen()
    {
        MusicPlayer.SFX_UIClose();
        m_IsCloseScreen = true;
        PlayCloseAnimation();
        yield return new WaitForSeconds(0.4f);
        ResetAnimation();
        m_ScreenGrp.SetActive(false);
        m_IsCloseScreen = false;
    }

    /// <summary>
    /// Returns true while DelayCloseScreen is running.
    /// </summary>
    private bool CheckIsClosingScreen()
    {
        if (m_IsCloseScreen) { return true; }
        return false;
    }

    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_ActivateScreenshotDisplayScreen>(CPlayer_OnActivateScreenshotDisplayScreen);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_ActivateScreenshotDisplayScreen>(CPlayer_OnActivateScreenshotDisplayScreen);
        }
    }

    private void CPlayer_OnActivateScreenshotDisplayScreen(CEventPlayer_ActivateScreenshotDisplayScreen evt)
    {
        if (!CPlayerData.m_HasFinishedTutorial) { return; }
        m_ScreenGrp.SetActive(true);
        MusicPlayer.SFX_CatMeowRandom();
        Reset();
        // The image path is stored after the screen is shown and reset.
        m_ImagePath = evt.m_ImagePath;
    }
}
