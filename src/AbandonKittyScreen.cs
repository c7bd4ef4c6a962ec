/*
 * Shows and hides the confirmation screen for abandoning a cat. A
 * CEventPlayer_ActivateAbandonCatButton event places the screen and shows it. Both buttons end in
 * CloseScreen. CloseScreen plays the open animation backward, waits, then hides the group. The
 * m_IsCloseScreen flag blocks a second close while one is already running.
 */
using UnityEngine;
using System.Collections;

public class AbandonKittyScreen : MonoBehaviour {

    public GameObject m_ScreenGrp;
    public Animation m_ScaleGrpAnim;

    private bool m_IsCloseScreen = false;

    /// <summary>
    /// Clip name shared by the open reset and the reversed close playback.
    /// </summary>
    private string animName = "RandomEventScreenOpen";

    // Use this for initialization
    void Reset () {
        // Puts the screen at a fixed spot and hides it, so the handler below can show it again
        // from a known state.
        transform.position = new Vector3(0, 0.88f, -1.5f);
        m_ScreenGrp.SetActive(false);
    }

    /// <summary>
    /// Sets the clip back to forward speed and time 0, so the next opening starts from the
    /// beginning.
    /// </summary>
    private void ResetAnimation() {
        m_ScaleGrpAnim[animName].speed = 1;
        m_ScaleGrpAnim[animName].time = 0f;
        m_ScaleGrpAnim.Rewind();
        m_ScaleGrpAnim.Play();
    }

    private void PlayCloseAnimation() {
        // Negative speed plays backward at half rate. Starting at 20% of the length, it takes 0.4
        // × length seconds to reach the start.
        m_ScaleGrpAnim[animName].speed = -0.5f;
        m_ScaleGrpAnim[animName].time = (m_ScaleGrpAnim[animName].length * 0.2f);
        m_ScaleGrpAnim.Play();
    }

    public void CloseScreen() {
        if (CheckIsClosingScreen())
            return;
        StartCoroutine(DelayCloseScreen());
    }

    private IEnumerator DelayCloseScreen() {
        MusicPlayer.SFX_UIClose();
        // Set before the wait so that CloseScreen calls made during the 0.4 s return early.
        m_IsCloseScreen = true;
        PlayCloseAnimation();
        yield return new WaitForSeconds(0.4f);
        ResetAnimation();
        m_ScreenGrp.SetActive(false);
        m_IsCloseScreen = false;
    }

    private bool CheckIsClosingScreen() {
        if (m_IsCloseScreen)
            return true;
        return false;
    }

    public void AbandonCatButton() {
        // Only clears the existence flag of the stored slot. The queued scene restart picks up the
        // change.
        CPlayerData.CatDataList[CPlayerData.m_AbandonCatStoredIndex].m_IsCatExists = false;
        CEventManager.QueueEvent(new CEventPlayer_RestartGameScene());
        CloseScreen();
    }

    public void CancelAbandonCatButton() {
        // Cancelling resets the stored slot to 0.
        CPlayerData.m_AbandonCatStoredIndex = 0;
        CloseScreen();
    }

    void OnEnable() {
        // Listeners are registered only while playing or on a mobile platform. OnDisable uses the
        // same condition, so adds and removes stay paired.
        if (Application.isPlaying || Application.isMobilePlatform)
            CEventManager.AddListener<CEventPlayer_ActivateAbandonCatButton>(CPlayer_OnActivateAbandonCatButton);
    }
    void OnDisable() {
        if (Application.isPlaying || Application.isMobilePlatform)
            CEventManager.RemoveListener<CEventPlayer_ActivateAbandonCatButton>(CPlayer_OnActivateAbandonCatButton);
    }

    void CPlayer_OnActivateAbandonCatButton(CEventPlayer_ActivateAbandonCatButton evt) {
        Reset();
        m_ScreenGrp.SetActive(true);
        MusicPlayer.SFX_UIOpen();
    }
}
