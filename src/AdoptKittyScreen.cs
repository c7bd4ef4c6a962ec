/*
 * Runs the adopt-a-cat screen. When a CEventPlayer_ActivateAdoptCatButton arrives, it shows either
 * the adopt group or the no-kitty group, depending on CPlayerData.HasAdoptedCat. It also stores
 * the target slot from the event. The adopt button opens the touch keyboard and listens once for
 * CEventPlayer_WaitForKeyboardInput. The typed name (or a default name) is written with the stored
 * texture indices into that slot, and a scene restart is queued. A CEventPlayer_RefreshCatAdopt
 * rerolls the offered textures and closes the screen. Closing uses the same reversed-animation
 * coroutine and re-entry flag as the abandon screen.
 */
using UnityEngine;
using System.Collections;

public class AdoptKittyScreen : MonoBehaviour {

    public GameObject m_ScreenGrp;
    public GameObject m_AdoptGrp;
    public GameObject m_NoKittyGrp;
    
    public GameObject m_CatPreview;
    /// <summary>
    /// Texture choices are copied here when the adopt button is pressed, so a reroll after that
    /// point does not change the cat being created.
    /// </summary>
    private int m_CatTextureIndex;
    private int m_CatEyeTextureIndex;

    public Animation m_ScaleGrpAnim;

    private bool m_IsCloseScreen = false;

    private string animName = "RandomEventScreenOpen";

    /// <summary>
    /// The slot to fill. It comes from the activation event and is used later in SetNewCatData.
    /// </summary>
    private int m_CatIndex;

    private void CheckIfCatAvailable() {
        // An adopted cat is still inside its wait period. The preview stays hidden and only the
        // no-kitty message shows.
        if(CPlayerData.HasAdoptedCat == true) {
            print("Not available");
            m_AdoptGrp.SetActive(false);
            m_NoKittyGrp.SetActive(true);
            m_CatPreview.SetActive(false);
            return;
        }
        m_AdoptGrp.SetActive(true);
        m_NoKittyGrp.SetActive(false);
        // The preview turns on 0.1 s later, after the screen group has been activated by the
        // caller.
        StartCoroutine(DelayEnableCatModel());
    }

    // Use this for initialization
    void Reset() {
        transform.position = new Vector3(0, 0.88f, -1.5f);
        m_CatPreview.SetActive(false);
        m_ScreenGrp.SetActive(false);
    }

    private void ResetAnimation() {
        m_ScaleGrpAnim[animName].speed = 1;
        m_ScaleGrpAnim[animName].time = 0f;
        m_ScaleGrpAnim.Rewind();
        m_ScaleGrpAnim.Play();
    }

    private void PlayCloseAnimation() {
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
        // The preview is hidden before the close animation starts, not after the 0.4 s wait.
        m_CatPreview.SetActive(false);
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

    public void AdoptCatButton() {
        m_CatTextureIndex = CPlayerData.CatAdoptTextureIndex;
        m_CatEyeTextureIndex = CPlayerData.CatAdoptEyeTextureIndex;
        TouchKeyboardManager.StartInput(TouchScreenKeyboardType.Social);
        // The listener is added on each press. Each handler path removes it once a name arrives,
        // so a single keyboard result creates a single cat.
        CEventManager.AddListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);
        print("Set cat name here");
        MusicPlayer.SFX_UIOpen();
    }

    private void SetNewCatData(string catName) {
        // Sets the flag that AdoptCatTimer counts against. CheckIfCatAvailable then shows the
        // no-kitty group until the timer clears it.
        CPlayerData.HasAdoptedCat = true;
        CPlayerData.SetNewCatData(m_CatIndex, catName, m_CatTextureIndex, m_CatEyeTextureIndex);
        CEventManager.QueueEvent(new CEventPlayer_RestartGameScene());
        CloseScreen();
    }

    void OnEnable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.AddListener<CEventPlayer_ActivateAdoptCatButton>(CPlayer_OnActivateAdoptCatButton);
            CEventManager.AddListener<CEventPlayer_RefreshCatAdopt>(CPlayer_OnRefreshCatAdopt);
        }
    }
    void OnDisable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.RemoveListener<CEventPlayer_ActivateAdoptCatButton>(CPlayer_OnActivateAdoptCatButton);
            // Also drops a keyboard listener that is still pending, in case the object is disabled
            // before input arrives.
            CEventManager.RemoveListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);
            CEventManager.RemoveListener<CEventPlayer_RefreshCatAdopt>(CPlayer_OnRefreshCatAdopt);
        }
    }

    void CPlayer_OnActivateAdoptCatButton(CEventPlayer_ActivateAdoptCatButton evt) {
        Reset();
        CheckIfCatAvailable();
        m_ScreenGrp.SetActive(true);
        // The slot is stored after CheckIfCatAvailable runs. The delayed preview does not read it.
        m_CatIndex = evt.m_CatIndex;
        MusicPlayer.SFX_UIOpen();
    }

    IEnumerator DelayEnableCatModel() {
        yield return new WaitForSeconds(0.1f);
        m_CatPreview.SetActive(true);
    }

    void CPlayer_OnWaitForKeyboardInput(CEventPlayer_WaitForKeyboardInput evt) {
        // Empty input gets a default name, which depends on CGameManager.m_IsMobile.
        if (evt.m_Text == string.Empty) {
            if (CGameManager.m_IsMobile)
                SetNewCatData("Macho Cat");
            else
                SetNewCatData("PC Cat");
            CEventManager.RemoveListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);
        }
        else {
            SetNewCatData(evt.m_Text);
            CEventManager.RemoveListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);
        }
    }

    void CPlayer_OnRefreshCatAdopt(CEventPlayer_RefreshCatAdopt evt) {
        print("Refresh cat texture data");
        // Random.Range with int bounds excludes the upper bound, so both indices fall in 0 to
        // TextureList.Count − 1. The eye index is drawn from the same list count.
        CPlayerData.CatAdoptTextureIndex = Random.Range(0, CPlayerData.TextureList.Count);
        CPlayerData.CatAdoptEyeTextureIndex = Random.Range(0, CPlayerData.TextureList.Count);
        CloseScreen();
    }

}
