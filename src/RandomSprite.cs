/*
 * Each time the object is enabled, its Image shows a random sprite from m_SpriteList. The integer
 * Random.Range excludes its upper bound, so the index stays inside the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RandomSprite : MonoBehaviour {

    Image m_Image;

    public List<Sprite> m_SpriteList;

    void Awake()
    {
        m_Image = GetComponent<Image>();
    }

    void OnEnable()
    {
        int rand = Random.Range(0, m_SpriteList.Count);
        m_Image.sprite = m_SpriteList[rand];
    }
}
