/*
 * Hides its first child on Awake and shows it again when a CEventPlayer_OpenButtonScreen event
 * arrives, listening only while enabled.
 */
using UnityEngine;

public class ButtonScreen : MonoBehaviour
{
    GameObject m_ChildGrp;

    void Awake()
    {
        // GetChild(0) needs at least one child under this transform.
        m_ChildGrp = transform.GetChild(0).gameObject;
        m_ChildGrp.SetActive(false);
    }

    void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            // Events.
            CEventManager.AddListener<CEventPlayer_OpenButtonScreen>(CPlayer_OnOpenButtonScreen);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            // Events.
            CEventManager.RemoveListener<CEventPlayer_OpenButtonScreen >(CPlayer_OnOpenButtonScreen);
        }
    }

    void CPlayer_OnOpenButtonScreen(CEventPlayer_OpenButtonScreen evt)
    {
        m_ChildGrp.SetActive(true);
    }
}
