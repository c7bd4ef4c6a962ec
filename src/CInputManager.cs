using UnityEngine;

/// <summary>
/// The finger's input for the scene's objects. On finger down it queues CEventPlayer_TouchScreen
/// and sends RaycastHit to the object under the finger; on finger up it queues
/// CEventPlayer_TouchReleased and sends TouchReleased, with the finger's last velocity in the
/// world, to the object it was holding.
/// </summary>
public class CInputManager : MonoBehaviour
{
    /// <summary>
    /// How far in front of the camera the finger's movement is measured, in world units.
    /// </summary>
    public float m_FingerDepth = 2f;

    private GameObject m_HeldObject;
    private Vector3 m_LastFingerPos;
    private Vector3 m_FingerVelocity;

    void Update()
    {
        Vector3 screenPos = Input.mousePosition;
        screenPos.z = m_FingerDepth;
        Vector3 fingerPos = Camera.main.ScreenToWorldPoint(screenPos);

        if (Input.GetMouseButtonDown(0))
        {
            m_FingerVelocity = Vector3.zero;
            CEventManager.QueueEvent(new CEventPlayer_TouchScreen());

            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                m_HeldObject = hit.collider.gameObject;
                m_HeldObject.SendMessage("RaycastHit", null, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (Input.GetMouseButton(0))
        {
            m_FingerVelocity = (fingerPos - m_LastFingerPos) / Time.deltaTime;
        }

        if (Input.GetMouseButtonUp(0))
        {
            CEventManager.QueueEvent(new CEventPlayer_TouchReleased());
            if (m_HeldObject != null)
            {
                m_HeldObject.SendMessage("TouchReleased", m_FingerVelocity, SendMessageOptions.DontRequireReceiver);
            }
            m_HeldObject = null;
        }
        m_LastFingerPos = fingerPos;
    }
}
