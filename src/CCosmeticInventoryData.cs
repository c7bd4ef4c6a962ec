/*
 * Builds the in-memory catalogue of head, face and body cosmetics from game data, then lays saved
 * ownership over it. Awake runs three loaders. Each one clears a static list, inserts a blank
 * entry at index 0 and appends one entry per game data record, so record i lands at index i + 1.
 * The lists are static and so shared by every instance, and each display field refers to the same
 * list object. When a load event arrives, the handler copies only the owned and equipped flags by
 * index, so saved lists must follow the same order.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CCosmeticInventoryData : CSingleton<CCosmeticInventoryData>
{
	/// <summary>
	/// Static, so every instance and any caller of CCosmeticInventoryData.m_CosmeticHeadList sees
	/// one list; each Awake clears and refills it.
	/// </summary>
	public static List<CCosmeticHead> m_CosmeticHeadList = new List<CCosmeticHead>();
	/// <summary>
	/// Refers to the static list itself rather than a copy, so edits made through it change the
	/// same entries.
	/// </summary>
	public List<CCosmeticHead> m_CosmeticHeadListDisplay;

    public static List<CCosmeticFace> m_CosmeticFaceList = new List<CCosmeticFace>();
    public List<CCosmeticFace> m_CosmeticFaceListDisplay;

    public static List<CCosmeticBody> m_CosmeticBodyList = new List<CCosmeticBody>();
    public List<CCosmeticBody> m_CosmeticBodyListDisplay;

    void Awake()
    {
        // The three loaders do not depend on one another; each rebuilds only its own list.
        PopulateCosmeticHeadDataFromGDE();
        PopulateCosmeticFaceDataFromGDE();
        PopulateCosmeticBodyDataFromGDE();
    }

    void PopulateCosmeticHeadDataFromGDE()
    {
        // Clearing first keeps a second Awake from appending duplicates after the previous
        // entries.
        m_CosmeticHeadList.Clear();

        // Each of the three loaders calls Init with the same arguments before reading its own list
        // key.
        GameDataEditor.GDEDataManager.Init("gde_data", false);
        GameDataEditor.GDECosmeticHeadInventoryData cosmeticHeadInventoryData =
            new GameDataEditor.GDECosmeticHeadInventoryData(GameDataEditor.GDEItemKeys.CosmeticHeadInventory_CosmeticHeadList);

        // A blank entry with default values fills index 0 and shifts every record by one. With
        // three records in game data, the list holds four entries at indices 0 to 3.
        CCosmeticHead headDefault = new CCosmeticHead();
        m_CosmeticHeadList.Add(headDefault);

        for (int i = 0; i < cosmeticHeadInventoryData.CosmeticHeadList.Count; i++)
        {
            CCosmeticHead head = new CCosmeticHead();
            head.m_Name = cosmeticHeadInventoryData.CosmeticHeadList[i].Name;
            head.m_ItemIndex = cosmeticHeadInventoryData.CosmeticHeadList[i].ItemIndex;
            head.m_PriceHeart = cosmeticHeadInventoryData.CosmeticHeadList[i].PriceHeart;
            head.m_PriceStar = cosmeticHeadInventoryData.CosmeticHeadList[i].PriceStar;
            head.m_UnlockRequirement = cosmeticHeadInventoryData.CosmeticHeadList[i].UnlockRequirement;
            head.m_IsHideEar = cosmeticHeadInventoryData.CosmeticHeadList[i].IsHideEar;
            head.m_IsDailyBonus = cosmeticHeadInventoryData.CosmeticHeadList[i].IsDailyBonus;
            head.m_IsLevelUnlocked = cosmeticHeadInventoryData.CosmeticHeadList[i].IsLevelUnlocked;
            // The cast truncates toward zero, so an UnlockData of (2.9, -1.5, 0, 7) stores 2, -1,
            // 0 and 7.
            head.m_UnlockDataX = (int)cosmeticHeadInventoryData.CosmeticHeadList[i].UnlockData.x;
            head.m_UnlockDataY = (int)cosmeticHeadInventoryData.CosmeticHeadList[i].UnlockData.y;
            head.m_UnlockDataZ = (int)cosmeticHeadInventoryData.CosmeticHeadList[i].UnlockData.z;
            head.m_UnlockDataW = (int)cosmeticHeadInventoryData.CosmeticHeadList[i].UnlockData.w;
            head.m_IsCodeUnlocked = cosmeticHeadInventoryData.CosmeticHeadList[i].IsCodeUnlocked;
            head.m_CodeUnlockIndex = cosmeticHeadInventoryData.CosmeticHeadList[i].CodeUnlockIndex;
            m_CosmeticHeadList.Add(head);
        }

        m_CosmeticHeadListDisplay = m_CosmeticHeadList;
    }

    void PopulateCosmeticFaceDataFromGDE()
    {
        m_CosmeticFaceList.Clear();

        GameDataEditor.GDEDataManager.Init("gde_data", false);
        GameDataEditor.GDECosmeticFaceInventoryData cosmeticFaceInventoryData =
            new GameDataEditor.GDECosmeticFaceInventoryData(GameDataEditor.GDEItemKeys.CosmeticFaceInventory_CosmeticFaceList);

        CCosmeticFace faceDefault = new CCosmeticFace();
        m_CosmeticFaceList.Add(faceDefault);

        for (int i = 0; i < cosmeticFaceInventoryData.CosmeticFaceList.Count; i++)
        {
            CCosmeticFace face = new CCosmeticFace();
            face.m_Name = cosmeticFaceInventoryData.CosmeticFaceList[i].Name;
            face.m_ItemIndex = cosmeticFaceInventoryData.CosmeticFaceList[i].ItemIndex;
            face.m_PriceHeart = cosmeticFaceInventoryData.CosmeticFaceList[i].PriceHeart;
            face.m_PriceStar = cosmeticFaceInventoryData.CosmeticFaceList[i].PriceStar;
            face.m_IsDailyBonus = cosmeticFaceInventoryData.CosmeticFaceList[i].IsDailyBonus;
            face.m_UnlockRequirement = cosmeticFaceInventoryData.CosmeticFaceList[i].UnlockRequirement;
            face.m_IsLevelUnlocked = cosmeticFaceInventoryData.CosmeticFaceList[i].IsLevelUnlocked;
            face.m_UnlockDataX = (int)cosmeticFaceInventoryData.CosmeticFaceList[i].UnlockData.x;
            face.m_UnlockDataY = (int)cosmeticFaceInventoryData.CosmeticFaceList[i].UnlockData.y;
            face.m_UnlockDataZ = (int)cosmeticFaceInventoryData.CosmeticFaceList[i].UnlockData.z;
            face.m_UnlockDataW = (int)cosmeticFaceInventoryData.CosmeticFaceList[i].UnlockData.w;
            face.m_IsCodeUnlocked = cosmeticFaceInventoryData.CosmeticFaceList[i].IsCodeUnlocked;
            face.m_CodeUnlockIndex = cosmeticFaceInventoryData.CosmeticFaceList[i].CodeUnlockIndex;
            m_CosmeticFaceList.Add(face);
        }

        m_CosmeticFaceListDisplay = m_CosmeticFaceList;
    }

    void PopulateCosmeticBodyDataFromGDE()
    {
        m_CosmeticBodyList.Clear();

        GameDataEditor.GDEDataManager.Init("gde_data", false);
        GameDataEditor.GDECosmeticBodyInventoryData cosmeticBodyInventoryData =
            new GameDataEditor.GDECosmeticBodyInventoryData(GameDataEditor.GDEItemKeys.CosmeticBodyInventory_CosmeticBodyList);

        // Index 0 of the body list is likewise a blank entry, so saved body index 0 maps onto it.
        CCosmeticBody bodyDefault = new CCosmeticBody();
        m_CosmeticBodyList.Add(bodyDefault);

        for (int i = 0; i < cosmeticBodyInventoryData.CosmeticBodyList.Count; i++)
        {
            CCosmeticBody body = new CCosmeticBody();
            body.m_Name = cosmeticBodyInventoryData.CosmeticBodyList[i].Name;
            body.m_ItemIndex = cosmeticBodyInventoryData.CosmeticBodyList[i].ItemIndex;
            body.m_PriceHeart = cosmeticBodyInventoryData.CosmeticBodyList[i].PriceHeart;
            body.m_PriceStar = cosmeticBodyInventoryData.CosmeticBodyList[i].PriceStar;
            body.m_IsDailyBonus = cosmeticBodyInventoryData.CosmeticBodyList[i].IsDailyBonus;
            body.m_IsLevelUnlocked = cosmeticBodyInventoryData.CosmeticBodyList[i].IsLevelUnlocked;
            body.m_UnlockRequirement = cosmeticBodyInventoryData.CosmeticBodyList[i].UnlockRequirement;
            body.m_UnlockDataX = (int)cosmeticBodyInventoryData.CosmeticBodyList[i].UnlockData.x;
            body.m_UnlockDataY = (int)cosmeticBodyInventoryData.CosmeticBodyList[i].UnlockData.y;
            body.m_UnlockDataZ = (int)cosmeticBodyInventoryData.CosmeticBodyList[i].UnlockData.z;
            body.m_UnlockDataW = (int)cosmeticBodyInventoryData.CosmeticBodyList[i].UnlockData.w;
            body.m_IsCodeUnlocked = cosmeticBodyInventoryData.CosmeticBodyList[i].IsCodeUnlocked;
            body.m_CodeUnlockIndex = cosmeticBodyInventoryData.CosmeticBodyList[i].CodeUnlockIndex;
            m_CosmeticBodyList.Add(body);
        }

        m_CosmeticBodyListDisplay = m_CosmeticBodyList;
    }

    void OnEnable()
    {
        // Subscribes only while playing or on a mobile platform; OnDisable uses the same test, so
        // each add is matched by a remove.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_LoadCosmeticItemListData>(CPlayer_OnLoadCosmeticInventory);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_LoadCosmeticItemListData>(CPlayer_OnLoadCosmeticInventory);
        }
    }

    /// <summary>
    /// Copies the owned and equipped flags from the saved lists into the current lists; names,
    /// prices and unlock data stay as loaded from game data.
    /// </summary>
    void CPlayer_OnLoadCosmeticInventory(CEventPlayer_LoadCosmeticItemListData evt)
    {
        // Saved entry i overwrites current entry i. A shorter saved list leaves later entries at
        // false. A saved list must not be longer, since indexing past the end of a List throws
        // ArgumentOutOfRangeException.
        for(int i = 0; i < evt.m_CosmeticHeadList.Count; i++)
        {
            // retrieve saved data
            CCosmeticHead loadedCosmeticHead = evt.m_CosmeticHeadList[i];
            // load into current data
            m_CosmeticHeadList[i].m_HasItem = loadedCosmeticHead.m_HasItem;
            // Only these two fields are taken from the saved entry; the saved object itself is not
            // stored in the list.
            m_CosmeticHeadList[i].m_IsEquipped = loadedCosmeticHead.m_IsEquipped;
        }

        // The face and body loops follow the same index rule as the head loop.
        for (int i = 0; i < evt.m_CosmeticFaceList.Count; i++)
        {
            CCosmeticFace loadedCosmeticFace = evt.m_CosmeticFaceList[i];
            m_CosmeticFaceList[i].m_HasItem = loadedCosmeticFace.m_HasItem;
            m_CosmeticFaceList[i].m_IsEquipped = loadedCosmeticFace.m_IsEquipped;
        }

        for (int i = 0; i < evt.m_CosmeticBodyList.Count; i++)
        {
            CCosmeticBody loadedCosmeticBody = evt.m_CosmeticBodyList[i];
            m_CosmeticBodyList[i].m_HasItem = loadedCosmeticBody.m_HasItem;
            m_CosmeticBodyList[i].m_IsEquipped = loadedCosmeticBody.m_IsEquipped;
        }
    }
}
