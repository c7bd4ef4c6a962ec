/*
 * Gives a cat mesh its body or eye texture from CPlayerData.TextureList. For a normal cat, Start
 * applies the saved texture index for its slot, taking the slot from the cosmetic spawner when one
 * is set. A slot index of -1 marks a preview cat, which skips Start's texture and instead gets the
 * adopt-screen texture indices each time it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetCatTexture : MonoBehaviour
{
    private List<Texture2D>     m_TextureList;
    private Renderer            m_Renderer;
    public bool m_IsEyeMesh;
    public CatCosmeticSpawner m_CosmeticSpawner;
    public int                  m_CatIndex;

    // Use this for initialization
    void Awake()
    {
        // Cached in Awake so it is ready before OnEnable and Start use it; setting
        // material.mainTexture affects this renderer's own material instance.
        m_Renderer = GetComponent<Renderer>();   
    }

    void Start()
    {
        m_TextureList = CPlayerData.TextureList;

        // Preview cats return here; their texture comes from OnEnable.
        if (m_CatIndex == -1)
        {
            // Preview FIndCat
            return;
        }
        if(m_CosmeticSpawner)
        {
            // The spawner's slot takes priority over the value set in the Inspector.
            m_CatIndex = m_CosmeticSpawner.m_CatIndex;
        }

        SetTexture();
    }

    void OnEnable ()
    {
        // Runs on every enable, so a reused preview shows the current adopt choice.
        if (m_CatIndex == -1)
        {
            m_TextureList = CPlayerData.TextureList;
            SetPreviewCatTexture();
        }
    }

    void SetTexture()
    {
        if (m_IsEyeMesh)
        {
            m_Renderer.material.mainTexture = m_TextureList[CPlayerData.CatDataList[m_CatIndex].m_EyeTextureIndex];
        }
        else
        {
            m_Renderer.material.mainTexture = m_TextureList[CPlayerData.CatDataList[m_CatIndex].m_TextureIndex];
        }
    }

    void SetPreviewCatTexture()
    {
        if (m_IsEyeMesh)
        {
            m_Renderer.material.mainTexture = m_TextureList[CPlayerData.CatAdoptEyeTextureIndex];
        }
        else
        {
            m_Renderer.material.mainTexture = m_TextureList[CPlayerData.CatAdoptTextureIndex];
        }
    }


}
