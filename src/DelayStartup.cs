/*
 * Keeps the listed objects inactive for m_DelayTime seconds after Start, then activates every one
 * of them from a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DelayStartup : MonoBehaviour
{
    public List<GameObject> m_ObjectList;

    public float m_DelayTime = 1f;

    void Start()
    {
        StartCoroutine(DelayStartupFunction());
    }

    IEnumerator DelayStartupFunction()
    {
        SetObjectActive(false);

        // WaitForSeconds counts scaled time, so a time scale of zero holds the objects inactive.
        yield return new WaitForSeconds(m_DelayTime);

        SetObjectActive(true);
    }

    void SetObjectActive(bool active)
    {
        for (int i = 0; i < m_ObjectList.Count; i++)
        {
            m_ObjectList[i].SetActive(active);
        }
    }
}
