/*
 * Each frame, moves this object to the world point under the first touch on mobile, or under the
 * mouse otherwise, and then adds m_PosOffset. Half a second after start, the offset is cleared
 * when CGameManager does not report mobile, so whatever offset the object began with only lasts on
 * mobile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowMouse : MonoBehaviour
{
    public float m_OffsetZ = 0;
    private float m_TouchPressure = 1f;
    bool m_ReverseAdd;
    public Vector3 m_PosOffset;

    void Start()
    {
        StartCoroutine(DelayUpdateOffset());
    }

    IEnumerator DelayUpdateOffset()
    {
        yield return new WaitForSeconds(0.5f);
        if (!CGameManager.m_IsMobile)
        {
            m_PosOffset = new Vector3(0, 0, 0);
        }
    }

    void Update()
    {
        Vector3 mousePosition;
        // GetTouch(0) throws when there is no touch, so a frame with no finger down takes the
        // pointer's last position.
        if (CGameManager.m_IsMobile && Input.touchCount > 0)
        {
            mousePosition = Input.GetTouch(0).position;
        }
        else
        {
            mousePosition = Input.mousePosition;
        }
        // ScreenToWorldPoint reads z as the distance in front of the camera, so m_OffsetZ sets how
        // far away the object follows.
        mousePosition.z = m_OffsetZ;
        transform.position = Camera.main.ScreenToWorldPoint(mousePosition) + m_PosOffset;
    }

    void DetectTouchPressure()
    {
        if(Input.touchPressureSupported && Input.touchCount > 0)
        {
            m_TouchPressure = Input.GetTouch(0).pressure;
        }
    }
}
