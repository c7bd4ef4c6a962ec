/*
 * Holds one cat's state as plain public fields, marked serializable so Unity's serializer can
 * write and read it. The fields cover whether the cat exists, its name, action points, experience
 * and levels, texture choices, cosmetic slot indices and part scales. Each setter only copies its
 * arguments into the matching fields, with no range checks or derived values, so callers must pass
 * valid values. The per-axis ear and eye scales start at 1, so a part whose axes were never set
 * keeps its normal size, while the single-value scales start at 0.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CatData
{
    public bool m_IsCatExists = false;

    public string m_Name;

    public float m_CurrentAP;
    public float m_TotalAP;

    public int m_Exp;

    public int m_Level;

    public int m_APLevel;

    public int m_TextureIndex;
    public int m_EyeTextureIndex;


    public int m_CurrentHeadCosmeticIndex;
    public int m_CurrentFaceCosmeticIndex;
    public int m_CurrentBodyCosmeticIndex;

    int m_CurrentHeadCosmesticIndex;
    int m_CurrentFaceCosmesticIndex;
    int m_CurrentBodyCosmesticIndex;


    public float m_EarScale;
    public float m_EyeScale;
    public float m_HeadScale;

    public float m_EarScaleX = 1;
    public float m_EarScaleY = 1;
    public float m_EarScaleZ = 1;


    public float m_EyeScaleX = 1;
    public float m_EyeScaleY = 1;
    public float m_EyeScaleZ = 1;

    public void SetName(string name)
    {
        m_Name = name;
    }

    public void SetCurrentAP(float currentAP)
    {
        m_CurrentAP = currentAP;
    }

    public void SetTotalAP(float totalAP)
    {
        m_TotalAP = totalAP;
    }

    public void SetTotalEXP(int totalEXP)
    {
        m_Exp = totalEXP;
    }

    public void SetLevel(int Level)
    {
        m_Level = Level;

    }

    public void SetAPLevel(int apLevel)
    {
        m_APLevel = apLevel;
    }

    /// <summary>
    /// Body and eye texture indices are always written together.
    /// </summary>
    public void SetTextureIndex(int textureIndex, int eyeTextureIndex)
    {
        m_TextureIndex = textureIndex;
        m_EyeTextureIndex = eyeTextureIndex;
    }

    /// <summary>
    /// These single-value scales are stored apart from the per-axis values written by SetEarScale
    /// and SetEyeScale, and neither setter updates the other.
    /// </summary>
    public void SetCatPartScale(float headScale, float eyeScale, float earScale)
    {
        m_HeadScale = headScale;
        m_EyeScale = eyeScale;
        m_EarScale = earScale;
    }

    public void SetHeadCosmeticIndex(int index)
    {
        m_CurrentHeadCosmeticIndex = index;
    }

    public void SetFaceCosmeticIndex(int index)
    {
        m_CurrentFaceCosmeticIndex = index;
    }

    public void SetBodyCosmeticIndex(int index)
    {
        m_CurrentBodyCosmeticIndex = index;
    }

    public void SetEarScale(float scaleX, float scaleY, float scaleZ)
    {
        m_EarScaleX = scaleX;
        m_EarScaleY = scaleY;
        m_EarScaleZ = scaleZ;
    }

    public void SetEyeScale(float scaleX, float scaleY, float scaleZ)
    {
        m_EyeScaleX = scaleX;
        m_EyeScaleY = scaleY;
        m_EyeScaleZ = scaleZ;
    }
}
