using UnityEngine;

/// <summary>
/// Eases its object's local x position toward the last target set, keeping y and z, so a slider
/// settles on the nearest item or set after a drag.
/// </summary>
public class LerpSlider : MonoBehaviour
{
    public float m_LerpSpeed = 10f;

    private float m_TargetPosX;
    private bool m_IsLerping;

    public void SetLerpPos(float posX)
    {
        m_TargetPosX = posX;
        m_IsLerping = true;
    }

    void Update()
    {
        if (!m_IsLerping)
            return;
        Vector3 pos = transform.localPosition;
        pos.x = Mathf.Lerp(pos.x, m_TargetPosX, Time.deltaTime * m_LerpSpeed);
        if (Mathf.Abs(pos.x - m_TargetPosX) < 0.5f)
        {
            pos.x = m_TargetPosX;
            m_IsLerping = false;
        }
        transform.localPosition = pos;
    }
}
