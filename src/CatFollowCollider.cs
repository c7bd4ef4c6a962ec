/*
 * Lets one collider on a cat be dragged. Start stores the CharacterJoint's connected body and
 * detaches it. RaycastHit reattaches it, makes the rigidbody dynamic and announces the hit with
 * CEventPlayer_RaycastHitCatFollowCollider. StopFollow detaches the joint and snaps the collider
 * back to its saved local pose as a kinematic body. StopFollow runs on touch release or on any
 * CEventPlayer_StopCatFollowCollider, and that event carries no target.
 */
using UnityEngine;
public class CatFollowCollider : MonoBehaviour {

    private bool m_IsFollowing;
    private Rigidbody m_Rigidbody;
    private Vector3 m_DefaultPos;
    private CharacterJoint m_CharacterJoint;
    /// <summary>
    /// The joint target, kept here so it can be reconnected each time following starts.
    /// </summary>
    private Rigidbody m_ConnectedJoint;

    // Use this for initialization
    void Start () {
	    m_Rigidbody = GetComponent<Rigidbody>();
        m_DefaultPos = transform.localPosition;
        m_CharacterJoint = GetComponent<CharacterJoint>();
        m_ConnectedJoint = m_CharacterJoint.connectedBody;
        // Detached at start, so the collider stays loose until it is hit.
        m_CharacterJoint.connectedBody = null;
    }

    private void RaycastHit() {
        // Runs only on the first hit, so repeated hits while dragging don't reset the saved
        // position or queue more events.
        if(m_IsFollowing == false) {
            m_IsFollowing = true;
            m_Rigidbody.isKinematic = false;
            // The current local position becomes the point StopFollow snaps back to.
            m_DefaultPos = transform.localPosition;
			m_CharacterJoint.connectedBody = m_ConnectedJoint;
            CEventManager.QueueEvent(new CEventPlayer_RaycastHitCatFollowCollider(gameObject, true));
        }
    }

    private void TouchReleased() {
        // Only a collider that is following announces a release.
        if(m_IsFollowing) {
            StopFollow();
            CEventManager.QueueEvent(new CEventPlayer_RaycastHitCatFollowCollider(gameObject, false));
        }
    }

    private void StopFollow() {
        // Disconnect first so that the snap back to m_DefaultPos and identity rotation does not
        // pull on the connected body.
        m_CharacterJoint.connectedBody = null;
        transform.localPosition = m_DefaultPos;
        transform.localRotation = Quaternion.identity;
        m_Rigidbody.isKinematic = true;
        m_IsFollowing = false;
    }

    void OnEnable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.AddListener<CEventPlayer_StopCatFollowCollider>(CPlayer_OnStopCatFollowCollider);
        }
    }
    void OnDisable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.RemoveListener<CEventPlayer_StopCatFollowCollider>(CPlayer_OnStopCatFollowCollider);
        }
    }

    void CPlayer_OnStopCatFollowCollider(CEventPlayer_StopCatFollowCollider evt) {
        // Every instance listening handles this event, not just the one being dragged.
        StopFollow();
    }
}
