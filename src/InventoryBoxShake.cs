/*
 * Reacts to phone-shake events by playing this object's Animation and briefly turning global
 * gravity along the shake. During the shake it loosens the PuppetMaster pin weight, then raises it
 * again in steps. A new shake stops the running sequence and starts a fresh one, so the newest
 * shake wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.Dynamics;

public class InventoryBoxShake : MonoBehaviour
{
    public PuppetMaster m_PuppetMaster;

    public float m_Multiplier = 10f;

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_AcceleratorShakePhone>(CPlayer_OnAcceleratorShakePhone);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_AcceleratorShakePhone>(CPlayer_OnAcceleratorShakePhone);
        }
    }

    void CPlayer_OnAcceleratorShakePhone(CEventPlayer_AcceleratorShakePhone evt)
    {
        // Needs an Animation component on this object; it is looked up on every shake.
        Animation animation = GetComponent<Animation>();
        animation.Play();

        StopAllCoroutines();
        StartCoroutine(ChangeGravity(evt.m_DeltaAcceleration));
    }

    IEnumerator ChangeGravity(Vector3 direction)
    {
        // Physics.gravity is global, so this moves every rigidbody for 0.5 s. For example,
        // direction (1, 0, 1) with multiplier 10 gives (10, 0, -10).
        Physics.gravity = new Vector3(direction.x * m_Multiplier, direction.y * 9.8f, -direction.z * m_Multiplier);
        SetPuppetPinWeight(0.2f);

        yield return new WaitForSeconds(0.5f);

        // Gravity is back to the normal downward value before the pin weight climbs to 0.35 and
        // then to 0.75, 0.5 s apart.
        Physics.gravity = new Vector3(0, -9.8f, 0);

        yield return new WaitForSeconds(0.5f);

        SetPuppetPinWeight(0.35f);

        yield return new WaitForSeconds(0.5f);

        SetPuppetPinWeight(0.75f);
    }

    void SetPuppetPinWeight(float weight)
    {
        // The null check lets the shake run with no PuppetMaster assigned.
        if (m_PuppetMaster != null)
            m_PuppetMaster.pinWeight = weight;
    }
}
