/*
 * Shows text pushed through CEventPlayer_UpdateText events on this object's Text. It accepts only
 * events whose m_TextType matches the inspector-set m_TextDataType, and starts at "0".
 */
using UnityEngine;
using UnityEngine.UI;

public class TextUpdate : MonoBehaviour {
    public ETextType m_TextDataType;

    private Text m_Text;

    // Use this for initialization
    void Start() {
        m_Text = GetComponent<Text>();
        m_Text.text = "0";
    }

    void OnEnable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.AddListener<CEventPlayer_UpdateText>(CPlayer_OnUpdateText);
        }
    }

    void OnDisable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.RemoveListener<CEventPlayer_UpdateText>(CPlayer_OnUpdateText);
        }
    }

    void CPlayer_OnUpdateText(CEventPlayer_UpdateText evt) {
        // Every instance receives every update, so this type filter keeps each label on its own
        // value.
        if (evt.m_TextType == m_TextDataType) {
            m_Text.text = evt.m_Text;
        }
    }
}
