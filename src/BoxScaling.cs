/*
 * Sizes a box from the saved box scale level shortly after start, either by scaling this transform
 * or, for an inventory box, by showing only the matching object in m_BoxList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxScaling : MonoBehaviour
{
    private float m_InitScale = 0.5f;

    private int m_BoxScaleLevel;

    public List<GameObject> m_BoxList;

    public bool m_IsInventory;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(DelayLoad());
    }

    IEnumerator DelayLoad()
    {
        //Wait for data to load
        yield return new WaitForSeconds(0.1f);

        m_BoxScaleLevel = CPlayerData.BoxScaleLevel;

        if (m_IsInventory == false)
        {
            // Scaling of cat and cat frame
            float scaleModifier = m_InitScale + m_BoxScaleLevel * 0.1f;
            // Level 0 gives 0.5 and level 3 gives 0.5 + 0.3 = 0.8, applied equally on all three
            // axes.
            transform.localScale = new Vector3(scaleModifier, scaleModifier, scaleModifier);
        }
        else
        {
            //For inventory box
            for (int i = 0; i < m_BoxList.Count; i++)
            {
                // A level at or beyond the list's Count leaves every entry hidden.
                if (i == m_BoxScaleLevel)
                    m_BoxList[i].SetActive(true);
                else
                    m_BoxList[i].SetActive(false);
            }
        }
    }
}
