using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings screen. It opens on CEventPlayer_ActivateSettingScreen. Each control switches one
/// saved setting of CPlayerData: sound and music (SoundManager reads them itself), the touch
/// cursor and photo mode (each queues the event its reader listens for: TouchScreenVisibility,
/// NoUIMode). It can also replay the tutorial. Each setting's text shows "On" or "Off".
/// </summary>
public class SettingScreen : MonoBehaviour
{
    public GameObject m_ScreenGrp;
    public Text m_SoundText;
    public Text m_MusicText;
    public Text m_CursorText;
    public Text m_PhotoText;

    /// <summary>
    /// Sound is on at a decrease of 0 and off at 1.
    /// </summary>
    public void SoundButton()
    {
        CPlayerData.m_SoundVolumeDecrease = CPlayerData.m_SoundVolumeDecrease == 0f ? 1f : 0f;
        ShowSettings();
    }

    public void MusicButton()
    {
        CPlayerData.m_MusicVolumeDecrease = CPlayerData.m_MusicVolumeDecrease == 0f ? 1f : 0f;
        ShowSettings();
    }

    public void CursorButton()
    {
        CPlayerData.m_IsCursorOff = !CPlayerData.m_IsCursorOff;
        CEventManager.QueueEvent(new CEventPlayer_UpdateCursorVisibility());
        ShowSettings();
    }

    public void PhotoButton()
    {
        CPlayerData.m_IsPhotoOn = !CPlayerData.m_IsPhotoOn;
        CEventManager.QueueEvent(new CEventPlayer_EvaluateNoUIMode());
        ShowSettings();
    }

    /// <summary>
    /// ResetTutorial restarts the scene, so the tutorial starts again from its first step.
    /// </summary>
    public void ReplayTutorialButton()
    {
        m_ScreenGrp.SetActive(false);
        CPlayerData.ResetTutorial();
    }

    public void CloseScreen()
    {
        MusicPlayer.SFX_UIClose();
        m_ScreenGrp.SetActive(false);
    }

    void ShowSettings()
    {
        m_SoundText.text = OnOff(CPlayerData.m_SoundVolumeDecrease == 0f);
        m_MusicText.text = OnOff(CPlayerData.m_MusicVolumeDecrease == 0f);
        m_CursorText.text = OnOff(!CPlayerData.m_IsCursorOff);
        m_PhotoText.text = OnOff(CPlayerData.m_IsPhotoOn);
    }

    static string OnOff(bool isOn)
    {
        return isOn ? "On" : "Off";
    }

    void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_ActivateSettingScreen>(CPlayer_OnActivateSettingScreen);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_ActivateSettingScreen>(CPlayer_OnActivateSettingScreen);
        }
    }

    void CPlayer_OnActivateSettingScreen(CEventPlayer_ActivateSettingScreen evt)
    {
        ShowSettings();
        m_ScreenGrp.SetActive(true);
        MusicPlayer.SFX_UIOpen();
    }
}
