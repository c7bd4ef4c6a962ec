/*
 * Fades an image in over half a second each time it is enabled, first snapping its alpha to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadingControl : MonoBehaviour {
    public Image m_Image;

    void OnEnable() {
        m_Image.CrossFadeAlpha(0, 0f, true);
        FadeIn(0.5f);
    }

    public void FadeIn(float duration) {
        m_Image.CrossFadeAlpha(1, duration, true);
    }

    public void FadeOut(float duration) {
        m_Image.CrossFadeAlpha(0, duration, true);
        print(0);
    }
}
