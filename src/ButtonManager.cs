/*
 * Handles scene navigation and screen buttons. Each GoTo method skips a request for the scene that
 * is already active, then passes it to GoToSceneName. That method sets a guard flag, stops music
 * and starts a coroutine that queues a change-scene event, waits 0.7 s and loads the scene
 * asynchronously. The screen buttons only queue events for other listeners. While enabled, the
 * component also routes restart and go-to-cat events through the same guarded path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System.Collections;

public class ButtonManager : MonoBehaviour
{
    public GameObject m_ProxyTutorialScreen;

    /// <summary>
    /// Only Start sets this false, so once a transition begins this instance refuses every later
    /// scene request.
    /// </summary>
    bool m_IsChangingScene;

    void Start()
    {
        m_IsChangingScene = false;
    }

    /// <summary>
    /// Returns false and does nothing while a transition is already running, or while
    /// CGameManager.CanChangeScene() refuses (the scene's first second).
    /// </summary>
    bool GoToSceneName(string sceneName)
    {
        //In transition ===> Cannot start another one
        if (m_IsChangingScene || !CGameManager.CanChangeScene())
        {
            return false;
        }

        // Set before the coroutine starts so that a second click in the same frame is turned away.
        m_IsChangingScene = true;

        SoundManager.StopMusic();
        StartCoroutine(RestartSceneDelay(sceneName));

        return true;
    }

    public void GoToInventoryScene()
    {
        string sceneName = "inventoryTest";

        if (SceneManager.GetActiveScene().name == sceneName)
            return;

        GoToSceneName(sceneName);
    }

    public void GoToShopScene()
    {
        string sceneName = ("cat_slot");

        if (SceneManager.GetActiveScene().name == sceneName)
            return;

        GoToSceneName(sceneName);
    }

    public void GoToCosmeticScene()
    {
        string sceneName = "cosmetic";

        if (SceneManager.GetActiveScene().name == sceneName)
            return;

        GoToSceneName(sceneName);
    }

    public void RestartGame()
    {
        string sceneName = "cat";

        if (SceneManager.GetActiveScene().name == sceneName)
            return;

        GoToSceneName(sceneName);
    }

    /// <summary>
    /// Has no active-scene check, so calling it from the minigame scene reloads that scene.
    /// </summary>
    public void GoMiniGameScene()
    {
        GoToSceneName("MiniGame_Balancing");
    }

    public void OpenCatManagerScreen()
    {
        CEventManager.QueueEvent(new CEventPlayer_OpenCatManagerScreen());

        // The scroll event is queued 0.1 s after the open event rather than together with it.
        StartCoroutine(DelayOpenScrollUnlockRoom(CPlayerData.CurrentRoomIndex));
    }

    IEnumerator DelayOpenScrollUnlockRoom(int index)
    {
        yield return new WaitForSeconds(0.1f);

        CEventManager.QueueEvent(new CEventPlayer_ScrollToUnlockRoom(index));
    }

    public void OpenWatchAdScreen()
    {
        CEventManager.QueueEvent(new CEventPlayer_ActivateWatchAdScreen((int)E_RewardedAdLocation.SHOP));
    }

    public void OpenIAPScreen()
    {
        CEventManager.QueueEvent(new CEventPlayer_OpenIAPScreen((int)E_IAPLocation.Shop));
    }

    public void OpenChangeRoomBar()
    {
        MusicPlayer.SFX_UIOpen();

        CEventManager.QueueEvent(new CEventPlayer_ActivateChangeRoomBar());
    }

    public void OpenSettingScreen()
    {
        CEventManager.QueueEvent(new CEventPlayer_ActivateSettingScreen());
    }

    public void ClaimDailyReward()
    {
        // Only sets the claimed flag, and only the first time; no reward is handed out here.
        if (CPlayerData.HasClaimedDailyReward == false)
        {
            print("Claim daily reward");
            CPlayerData.SetHasClaimedDailyReward(true);
        }
    }

    /// <summary>
    /// CanChangeScene is checked again. The change-scene event is queued before the 0.7 s wait, so
    /// listeners such as UnityAnalytic report before the load begins.
    /// </summary>
    IEnumerator RestartSceneDelay(string sceneName)
    {
        if (CGameManager.CanChangeScene())
        {
            CEventManager.QueueEvent(new CEventPlayer_ChangeScene());

            yield return new WaitForSeconds(0.7f);

            AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
            while (!async.isDone)
            {
                yield return null;
            }
        }
    }

    public void DeleteSaveFile()
    {
        //Delete local memory
        CPlayerData.ResetData();

        //Delete save file
        CSaveLoad.Delete();
    }

    void OnEnable()
    {
        // Registers only when playing or on a mobile platform. OnDisable uses the same test, so
        // each add is paired with a remove.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_RestartGameScene>(CPlayer_OnRestartGameScene);
            CEventManager.AddListener<CEventPlayer_GoCatScene>(CPlayer_OnGoCatScene);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_RestartGameScene>(CPlayer_OnRestartGameScene);
            CEventManager.RemoveListener<CEventPlayer_GoCatScene>(CPlayer_OnGoCatScene);
        }
    }

    void CPlayer_OnRestartGameScene(CEventPlayer_RestartGameScene evt)
    {
        // Reloads the current scene by its name, still subject to the transition guard.
        string sceneName = SceneManager.GetActiveScene().name;
        GoToSceneName(sceneName);
    }
    void CPlayer_OnGoCatScene(CEventPlayer_GoCatScene evt)
    {
        GoToSceneName("cat");
    }
}
