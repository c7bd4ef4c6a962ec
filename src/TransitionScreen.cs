/*
 * Scales a transition cover between full size and zero from Update. At scene start it waits 0.7
 * seconds, then shrinks the cover to zero and hides the cover and the full-screen blocker. A
 * CEventPlayer_ChangeScene event shows both again and grows the cover back to 1, after which the
 * mini game object and its TransitionMiniGame component are enabled. m_HasFinishTransition ends
 * each phase, and m_IsChangingScene chooses which phase runs.
 */
using UnityEngine;

public class TransitionScreen : MonoBehaviour {
    public GameObject m_ScreenGrp;
    public GameObject m_TransitionScreen;
    public GameObject m_MiniGame;
    public GameObject m_FullScreenBlocker;

    private TransitionMiniGame m_MiniGameComponent;
    /// <summary>
    /// Scale units per second, so a full shrink or grow between 0 and 1 takes 0.4 seconds.
    /// </summary>
    private float m_ScaleSpeed = 2.5f;

    /// <summary>
    /// Starts at 1, the full cover that the opening shrink begins from.
    /// </summary>
    private float m_TransitionScale = 1f;
    private float m_StartWaitTime = 0.7f;
    private float m_StartTimer;

    private bool m_CanStartTransition;
    private bool m_HasFinishTransition;
    private bool m_IsChangingScene;

    // Use this for initialization
    void Start() {
        m_MiniGameComponent = GetComponent<TransitionMiniGame>();
        // The mini game stays disabled until a grow phase completes.
        m_MiniGameComponent.enabled = false;

        m_ScreenGrp.SetActive(true);
        m_HasFinishTransition = false;
        m_MiniGame.SetActive(false);
        m_TransitionScreen.SetActive(true);

        m_CanStartTransition = false;
        m_StartTimer = 0f;
    }

    // Update is called once per frame
    void Update() {
        // Grow phase. It continues from wherever the scale stopped, which is 0 after a finished
        // opening shrink.
        if (!m_HasFinishTransition && m_IsChangingScene) {
            m_TransitionScale += Time.deltaTime * m_ScaleSpeed;
            // Clamping before the >= test makes the phase end exactly at scale 1.
            if (m_TransitionScale > 1f) {
                m_TransitionScale = 1f;
            }

            m_TransitionScreen.transform.localScale = new Vector3(m_TransitionScale, m_TransitionScale);

            if (m_TransitionScale >= 1f) {
                m_HasFinishTransition = true;
                m_MiniGame.SetActive(true);
                m_MiniGameComponent.enabled = true;
            }
        }

        // Opening phase. Nothing in this class clears m_IsChangingScene, so once a scene change is
        // requested the shrink never runs again.
        if (!m_HasFinishTransition && !m_IsChangingScene) {
            if (!m_CanStartTransition) {
                m_StartTimer += Time.deltaTime;
                if (m_StartTimer > m_StartWaitTime) {
                    m_CanStartTransition = true;
                    m_StartTimer = 0f;
                }
            }
            else if (m_CanStartTransition) {
                m_TransitionScale -= Time.deltaTime * m_ScaleSpeed;
                if (m_TransitionScale < 0f) {
                    m_TransitionScale = 0f;
                }

                m_TransitionScreen.transform.localScale = new Vector3(m_TransitionScale, m_TransitionScale);

                if (m_TransitionScale <= 0f) {
                    m_HasFinishTransition = true;

                    m_FullScreenBlocker.SetActive(false);
                    m_TransitionScreen.SetActive(false);
                }
            }
        }
    }

    void OnEnable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.AddListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
        }
    }

    void OnDisable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.RemoveListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
        }
    }

    /// <summary>
    /// Clearing m_HasFinishTransition lets Update run the grow phase. The blocker and cover are
    /// shown again because the opening phase hid them.
    /// </summary>
    void CPlayer_OnChangeScene(CEventPlayer_ChangeScene evt) {
        m_HasFinishTransition = false;
        m_IsChangingScene = true;
        m_FullScreenBlocker.SetActive(true);
        m_TransitionScreen.SetActive(true);
    }
}
