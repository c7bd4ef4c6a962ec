/*
 * Turns physical contact on the active cat into gameplay events. While the cat touches a layer-14
 * object and moves faster than 0.5, it queues CEventPlayer_CatBrushed each frame. A touch from a
 * layer-16 object with a CProp queues CEventPlayer_CatTouchedByItem with the prop's power.
 * CEventPlayer_ChangeCat events switch which cat's Update does the per-frame checks.
 */
using UnityEngine;

public class CatPuppetCollisionLogic : MonoBehaviour {

    private Rigidbody m_RigidBody;
    private bool m_IsColliding;

    private float m_CollisionExitTimer;
    private bool m_IsStoppingParticle;

    /// <summary>
    /// Starts false. It becomes true only when a ChangeCat event names this object's root as the
    /// cat entering.
    /// </summary>
    private bool m_IsCurrentCat;

    // Use this for initialization
    void Start() {
        m_RigidBody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update() {
        // Only the per-frame checks are gated here. The collision callbacks below still run for
        // every cat.
        if (m_IsCurrentCat == false)
            return;

        if (m_IsColliding)
            CheckTouchImpulse();
        if (m_IsStoppingParticle) {
            // Counts time since the layer-14 contact ended. OnCollisionEnter sets it back to zero
            // on the next contact.
            m_CollisionExitTimer += Time.deltaTime;
        }
    }

    void OnCollisionEnter(Collision col) {
        if (col.gameObject.layer == 14) {
            CheckTouchImpulse();
            m_IsColliding = true;
            m_CollisionExitTimer = 0;
            m_IsStoppingParticle = false;
        }
        else if (col.gameObject.layer == 16) {
            // A layer-16 hit clears the stopping flag but leaves the exit timer at its current
            // value.
            m_IsStoppingParticle = false;
            CProp prop = col.gameObject.GetComponent<CProp>();
            if(prop) {
                float force = prop.m_PropPower;
                CEventManager.QueueEvent(new CEventPlayer_CatTouchedByItem(force));
            }
        }
    }

    void OnCollisionExit(Collision col) {
        // Only a layer-14 exit ends the brushing state. Leaving a prop changes nothing.
        if (m_IsColliding && col.gameObject.layer == 14) {
            m_IsColliding = false;
            m_IsStoppingParticle = true;
        }
    }

    void CheckTouchImpulse() {
        // Speed above 0.5 counts as a brush. Slower contact produces no event.
        if (m_RigidBody.velocity.magnitude > 0.5f) {
            CEventManager.QueueEvent(new CEventPlayer_CatBrushed());
        }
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
        // Cleared for every cat on any switch, so brushing doesn't continue across a switch.
        m_IsColliding = false;
        // The cat being left is checked first. If the same root were both leaving and entering, it
        // would end up inactive.
        if(evt.m_CatObject == transform.root.gameObject) {
            m_IsCurrentCat = false;
        }
        else if(evt.m_CatObjectEnter == transform.root.gameObject) {
            m_IsCurrentCat = true;
        }
    }

}
