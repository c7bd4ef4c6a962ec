/*
 * Holds one body cosmetic. Its catalogue data is filled from game data by CCosmeticInventoryData.
 * Its owned and equipped flags are overwritten by the two setters and by the saved-inventory
 * handler.
 */
using UnityEngine;

[System.Serializable]
public class CCosmeticBody
{
    public bool m_HasItem = false;
    public bool m_IsEquipped = false;
    public int m_ItemIndex = 0;
    public int m_PriceHeart = 1000;
    public int m_PriceStar = 50;
    public bool m_IsDailyBonus = false;
    public string m_Name = string.Empty;
    public bool m_IsLevelUnlocked = false;
    public string m_UnlockRequirement = string.Empty;
    /// <summary>
    /// Each holds one component of a game data vector cast to int, so 2.9 becomes 2.
    /// </summary>
    public int m_UnlockDataX = 0;
    public int m_UnlockDataY = 0;
    public int m_UnlockDataZ = 0;
    public int m_UnlockDataW = 0;
    public bool m_IsCodeUnlocked = false;
    public int m_CodeUnlockIndex = 0;

    void Awake()
    {
    }

    void Start()
    {
        Init();
    }

    void Init()
    {

    }

    public void SetEquipItem(bool equip)
    {
        m_IsEquipped = equip;
    }

    public void SetHasItem(bool hasItem)
    {
        m_HasItem = hasItem;
    }
}
