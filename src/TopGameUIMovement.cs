/*
 * Replays the object's Animation each time a CEventPlayer_ChangeCat event arrives, listening only
 * while enabled.
 */
using UnityEngine;

public class TopGameUIMovement : MonoBehaviour {
    private Animation m_Animation;

    // Use this for initialization
    void Start() {
        m_Animation = GetComponent<Animation>();
    }

    void OnEnable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.AddListener<CEventPlayer_ChangeCat>(CPlayer_OnChangeCat);
        }
    }

    void OnDisable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.RemoveListener<CEventPlayer_ChangeCat>(CPlayer_OnChangeCat);
        }
    }

    void CPlayer_OnChangeCat(CEventPlayer_ChangeCat evt) {
        // Play with no clip name plays the Animation component's default clip.
        m_Animation.Play();
    }
}
