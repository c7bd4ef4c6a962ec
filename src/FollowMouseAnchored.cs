/*
 * Drags this transform toward the pointer while its paired collider is held. The pointer comes
 * from touch 0 on mobile or the mouse otherwise. The pointer is projected into the world at a
 * depth that includes the camera zoom, and the result is kept within m_BreakMagnitude of the
 * anchor, or following stops when m_AutoBreak is set. CatFollowCollider's hit events start and
 * stop the drag. Stopping restores the local position and broadcasts
 * CEventPlayer_StopCatFollowCollider. For the current cat with m_CanLieOnGround, it also queues
 * the lie-on-ground event that PuppetMasterListener acts on.
 */
using UnityEngine;


public class FollowMouseAnchored : MonoBehaviour {

    public GameObject m_AnchoredObject;
    public GameObject m_FollowingObject;

    /// <summary>
    /// Depth in front of the camera where the pointer is projected.
    /// </summary>
    public float m_OffsetZ = 2f;
    public float m_BreakMagnitude = 0.4f;
    public bool m_AutoBreak;
    public bool m_CanLieOnGround;

    private bool m_IsFollowing;
    private float m_DeltaDistanceMagnitude;
    private Vector3 m_DeltaPos;
    private Vector3 m_TargetPos;

    private Vector3 m_DefaultPos;
    private float m_TouchPressure = 1f;

    CatCosmeticSpawner m_CatCosmeticSpawner;
    /// <summary>
    /// Stays 0 when the root has no CatCosmeticSpawner.
    /// </summary>
    int m_CatIndex;


    // Use this for initialization
    void Start () {
        m_DefaultPos = transform.localPosition;
        m_CatCosmeticSpawner = transform.root.gameObject.GetComponent<CatCosmeticSpawner>();
        if(m_CatCosmeticSpawner) {
            m_CatIndex = m_CatCosmeticSpawner.m_CatIndex;
        }
    }

    Vector3 m_CameraPosOffset;

    void Update() {
        if (m_IsFollowing) {
            Vector3 posToCamera;
            if (CGameManager.m_IsMobile) {
                posToCamera = Input.GetTouch(0).position;
            }
            else {
                posToCamera = Input.mousePosition;
            }
            // The zoom handler stores −zoomAmount. With a zoom of 1 and m_OffsetZ of 2, the
            // pointer is projected at depth 1.
            posToCamera.z = m_OffsetZ + m_CameraPosOffset.z;
            m_TargetPos = Camera.main.ScreenToWorldPoint(posToCamera);

            m_DeltaPos = m_AnchoredObject.transform.position - m_TargetPos;
            // Within the radius, the object follows the pointer exactly.
            if (m_DeltaPos.magnitude < m_BreakMagnitude) {
                transform.position = m_TargetPos;
            }
            else if(m_AutoBreak) {
                StopFollow();
            }
            else {
                // Outside it, the object is clamped to the sphere around the anchor. For an anchor
                // at the origin, a target of (1,0,0) and a radius of 0.4, the delta is (−1,0,0)
                // and the position becomes (0.4,0,0).
                transform.position = m_AnchoredObject.transform.position - (m_DeltaPos.normalized * m_BreakMagnitude);
            }
        }
    }

    private void DetectTouchPressure() {
        if (Input.touchPressureSupported) {
            // Reads only the first touch. When pressure isn't supported, the value stays at 1.
            m_TouchPressure = Input.GetTouch(0).pressure;
        }
    }

    void OnEnable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.AddListener<CEventPlayer_RaycastHitCatFollowCollider>(CPlayer_OnRaycastHitCatFollowCollider);
            CEventManager.AddListener<CEventPlayer_ZoomCamera>(CPlayer_OnZoomCamera);
        }
    }
    void OnDisable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.RemoveListener<CEventPlayer_RaycastHitCatFollowCollider>(CPlayer_OnRaycastHitCatFollowCollider);
            CEventManager.RemoveListener<CEventPlayer_ZoomCamera>(CPlayer_OnZoomCamera);
        }
    }

    void CPlayer_OnRaycastHitCatFollowCollider(CEventPlayer_RaycastHitCatFollowCollider evt) {
        // Every instance gets every hit event. Only the one whose m_FollowingObject matches
        // reacts.
        if (m_FollowingObject != evt.m_Object)
            return;
        if (evt.m_IsHit) {
            if (m_IsFollowing == false) {
                m_IsFollowing = true;
                m_DefaultPos = transform.localPosition;
                
                // A grab starts lying on the ground only for the current cat. A release always
                // queues the stop event, with this instance's index.
                if(m_CanLieOnGround && m_CatIndex == CPlayerData.CurrentCatIndex) {
                    CEventManager.QueueEvent(new CEventPlayer_StartEnableLieOnGround(true, m_CatIndex));
                }
            }
        }
        else {
            StopFollow();
            CEventManager.QueueEvent(new CEventPlayer_StartEnableLieOnGround(false, m_CatIndex));
        }
    }

    private void StopFollow() {
        m_IsFollowing = false;
        transform.localPosition = m_DefaultPos;
        // CatFollowCollider listens for this and detaches its joint. This closes the loop for both
        // a release and an auto-break.
        CEventManager.QueueEvent(new CEventPlayer_StopCatFollowCollider());
    }

    void CPlayer_OnZoomCamera(CEventPlayer_ZoomCamera evt) {
        m_CameraPosOffset = new Vector3(0f, 0f, -evt.m_ZoomAmount);
    }
}
