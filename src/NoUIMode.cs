/*
 * Shows or hides the Image, Text and Button on its own object. They are hidden while
 * CPlayerData.m_IsPhotoOn is set and shown otherwise. The flag is checked on enable, again 0.2
 * seconds later, and on each CEventPlayer_EvaluateNoUIMode event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NoUIMode : MonoBehaviour {
    private Image m_Image;
    private Text m_Text;
    private Button m_Btn;

    void Init() {
        m_Image = GetComponent<Image>();
        m_Text = GetComponent<Text>();
        m_Btn = GetComponent<Button>();
        EvaluateVisibility();

        // The second check uses the flag's value at that later moment, even when no event arrives.
        StartCoroutine(DelayEvaluate());
    }

    IEnumerator DelayEvaluate() {
        yield return new WaitForSeconds(0.2f);
        EvaluateVisibility();
    }

    void EvaluateVisibility() {
        if (CPlayerData.m_IsPhotoOn) {
            SetVis(false);
        }
        else {
            SetVis(true);
        }
    }

    void SetVis(bool vis) {
        // Any of the three components may be absent, and only those found are toggled.
        if (m_Image != null) {
            m_Image.enabled = vis;
        }

        if (m_Text != null) {
            m_Text.enabled = vis;
        }

        if (m_Btn != null) {
            m_Btn.enabled = vis;
        }
    }

    void OnEnable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.AddListener<CEventPlayer_EvaluateNoUIMode>(CPlayer_OnEvaluateNoUIMode);
        }

        Init();
    }

    void OnDisable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.RemoveListener<CEventPlayer_EvaluateNoUIMode>(CPlayer_OnEvaluateNoUIMode);
        }
    }

    void CPlayer_OnEvaluateNoUIMode(CEventPlayer_EvaluateNoUIMode evt) {
        EvaluateVisibility();
    }
}
