/*
 * Each time the object is enabled, it waits m_Timer seconds and then deactivates itself rather
 * than destroying itself, so the object can be enabled again and reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    public float m_Timer = 1f;



    void OnEnable()
    {
        StartCoroutine(DestroyDelay());
    }

    IEnumerator DestroyDelay()
    {
        yield return new WaitForSeconds(m_Timer);
        gameObject.SetActive(false);
    }
}
