/*
 * Runs the cat cosmetic screen. It spawns the current cat and lets the player cycle head, face and
 * body cosmetics on it. It also buys cosmetics with hearts or stars, equips owned ones and grants
 * unlocks that depend on a condition. Start launches a delayed coroutine that loads the three
 * cosmetic lists, spawns the first existing cat and then evaluates unlocks; that evaluation fills
 * the per-cosmetic progress lists that UpdatePriceText reads later. m_CustomizeModeIndex (1 head,
 * 2 face, 3 body) picks which list, current index and button component each shop method works on.
 * Ownership is the m_HasItem flag on each cosmetic, while the equipped choice is written to the
 * cat's entry in CPlayerData.CatDataList.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using I2.Loc;

[System.Serializable]
public class CCosmeticInventoryManager : CSingleton<CCosmeticInventoryManager>
{
    #region Variables

    [Header("Buttons")]
    public GameObject m_CloseBtn;
    /// <summary>
    /// Each category group carries a CosmeticButton component that Start caches; only the group
    /// matching m_CustomizeModeIndex is shown while customizing.
    /// </summary>
    public GameObject m_HeadBtnGrp;
    public GameObject m_FaceBtnGrp;
    public GameObject m_BodyBtnGrp;
    public GameObject m_CosmeticBtnGrp;
    public GameObject m_CatSwapBtnGrp;

    [Header("UI")]
    public GameObject m_BGLayerBottom;
    public GameObject m_CosmeticUnlockedTextGroup;
    public Text m_CosmeticUnlockedConditionText;
    /// <summary>
    /// Shows the cat's name outside customize mode; UpdatePriceText overwrites it with the selected
    /// cosmetic's name while customizing.
    /// </summary>
    public Text m_CatName;
    public Text m_UnlockConditionText;

    [Header("Particles")]
    public ParticleSystem m_ItemObtainedFX;

    private List<CatData> m_CatDataList = new List<CatData>();
    
    /// <summary>
    /// Unlock progress per head cosmetic, one entry per cosmetic in list order, so entry i belongs
    /// to head cosmetic i; the Current list is the completed count of inventory entry m_UnlockDataZ
    /// and the Max list is m_UnlockDataW.
    /// </summary>
    private List<int> m_HeadUnlockRequiredCurrentList = new List<int>();
    private List<int> m_HeadUnlockRequiredMaxList = new List<int>();

    private List<int> m_FaceUnlockRequiredCurrentList = new List<int>();
    private List<int> m_FaceUnlockRequiredMaxList = new List<int>();

    private List<int> m_BodyUnlockRequiredCurrentList = new List<int>();
    private List<int> m_BodyUnlockRequiredMaxList = new List<int>();

    /// <summary>
    /// Cached from the category button groups in Start; used to enable or disable equip and buy
    /// buttons for the active category.
    /// </summary>
    private CosmeticButton m_HeadBtnComponent;
    private CosmeticButton m_FaceBtnComponent;
    private CosmeticButton m_BodyBtnComponent;

    private GameObject m_CurrentCatObj;

    /// <summary>
    /// 0 until a category is chosen, then 1 head, 2 face or 3 body; with 0 the per-category
    /// branches in the shop methods do nothing.
    /// </summary>
    private int m_CustomizeModeIndex;
    public int m_CurrentCatIndex;

    /// <summary>
    /// Set true on exit and on every cycle, set false after a successful equip, so pressing equip
    /// again on the same selection does nothing.
    /// </summary>
    private bool m_CanEquip;

    public List<CCosmeticHead>  m_CosmeticHeadList;
    public List<CCosmeticFace>  m_CosmeticFaceList;
    public List<CCosmeticBody>  m_CosmeticBodyList;

    /// <summary>
    /// Index into the matching cosmetic list; index 0 is the default empty slot, which
    /// UpdatePriceText and EquipCosmetic treat as always equippable.
    /// </summary>
    public int m_CurrentHeadCosmeticIndex;
    public int m_CurrentFaceCosmeticIndex;
    public int m_CurrentBodyCosmeticIndex;
    #endregion;

    #region Initialization Functions
    /// <summary>
    /// Order matters: the coroutine is started first but runs after a delay, so the
    /// ExitCusomizeMode call below sees an empty m_CatDataList and its SpawnCat returns without
    /// spawning anything.
    /// </summary>
    private void Start()
    {
        StartCoroutine(DelayPropagateCosmeticObject());

        ExitCusomizeMode();

        m_HeadBtnComponent = m_HeadBtnGrp.GetComponent<CosmeticButton>();
        m_FaceBtnComponent = m_FaceBtnGrp.GetComponent<CosmeticButton>();
        m_BodyBtnComponent = m_BodyBtnGrp.GetComponent<CosmeticButton>();

        m_CosmeticUnlockedTextGroup.SetActive(false);
    }

    /// <summary>
    /// Staged startup over about 0.9 s: load cosmetic lists, then take the cat list, spawn the
    /// first cat whose m_IsCatExists is set, and only then evaluate unlocks, which needs the
    /// spawned cat for its preview.
    /// </summary>
    IEnumerator DelayPropagateCosmeticObject()
    {
        yield return new WaitForSeconds(0.1f);
        LoadCosmeticInventory();
        yield return new WaitForSeconds(0.1f);
        // Replaces the empty initial list so SpawnCat's bounds check can pass from here on.
        m_CatDataList = CPlayerData.CatDataList;

        for (int i = 0; i < m_CatDataList.Count; i++)
        {
            if (m_CatDataList[i].m_IsCatExists)
            {
                SpawnCat(i);
                // Stops at the first existing cat; if none exists no cat is spawned here.
                break;
            }
        }

        yield return new WaitForSeconds(0.7f);
        EvaluateCosmeticUnlocked();
    }

    // Stuff unlock
    private bool UnlockCosmetic(int cosmeticTypeIndex, int cosmeticIndex)
    {
        if (cosmeticTypeIndex == 1) // Head
        {
            // Already owned, so nothing is shown or equipped.
            if (m_CosmeticHeadList[cosmeticIndex].m_HasItem)
            {
                return false;
            }

            m_CosmeticHeadList[cosmeticIndex].m_HasItem = true;
            print("Unlock " + m_CosmeticHeadList[cosmeticIndex].m_Name);
            // The index is set before CustomizeHeadMode so the UpdatePriceText it triggers
            // describes the newly unlocked item.
            m_CurrentHeadCosmeticIndex = cosmeticIndex;
            CustomizeHeadMode();
            CPlayerData.m_CurrentCatObject.GetComponent<CatCosmeticSpawner>().SpawnHeadCosmetic(m_CurrentHeadCosmeticIndex);
            UpdatePriceText();
            // Runs after m_HasItem is set, so EquipCosmetic's ownership check passes.
            EquipCosmetic();
            m_CosmeticUnlockedTextGroup.SetActive(true);
            m_CosmeticUnlockedConditionText.text = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_UnlockRequirement;
            SoundManager.PlayAudio("SFX_PresentOpen");
            return true;
        }
        else if (cosmeticTypeIndex == 2) // Face
        {
            if (m_CosmeticFaceList[cosmeticIndex].m_HasItem)
            {
                return false;
            }

            m_CosmeticFaceList[cosmeticIndex].m_HasItem = true;
            print("Unlock " + m_CosmeticFaceList[cosmeticIndex].m_Name);
            m_CurrentFaceCosmeticIndex = cosmeticIndex;
            CustomizeFaceMode();
            CPlayerData.m_CurrentCatObject.GetComponent<CatCosmeticSpawner>().SpawnFaceCosmetic(m_CurrentFaceCosmeticIndex);
            UpdatePriceText();
            EquipCosmetic();
            m_CosmeticUnlockedTextGroup.SetActive(true);
            m_CosmeticUnlockedConditionText.text = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_UnlockRequirement;
            SoundManager.PlayAudio("SFX_PresentOpen");
            return true;
        }
        else if (cosmeticTypeIndex == 3) // Body
        {
            m_CosmeticBodyList[cosmeticIndex].m_HasItem = true;
            print("Unlock " + m_CosmeticBodyList[cosmeticIndex].m_Name);
            m_CurrentBodyCosmeticIndex = cosmeticIndex;
            CustomizeBodyMode();
            CPlayerData.m_CurrentCatObject.GetComponent<CatCosmeticSpawner>().SpawnBodyCosmetic(m_CurrentBodyCosmeticIndex);
            UpdatePriceText();
            EquipCosmetic();
            m_CosmeticUnlockedTextGroup.SetActive(true);
            m_CosmeticUnlockedConditionText.text = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_UnlockRequirement;
            SoundManager.PlayAudio("SFX_PresentOpen");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Rebuilds CPlayerData.m_ItemCompletedAmountList with one count per inventory entry, in
    /// InventoryList order: the number of items in that entry with an amount above zero. For
    /// amounts [0, 3, 1] the entry's count is 2.
    /// </summary>
    private void CalculateAllItemObtained()
    {
        int itemObtained = 0;

        if (CPlayerData.m_ItemCompletedAmountList == null)
        {
            CPlayerData.m_ItemCompletedAmountList = new List<int>();
        }

        // Cleared before refilling so the list index stays aligned with InventoryList.
        CPlayerData.m_ItemCompletedAmountList.Clear();

        // Count the obtained items of each inventory entry
        for (int u = 0; u < CPlayerData.InventoryList.Count; u++)
        {
            itemObtained = 0;

            for (int i = 0; i < CPlayerData.InventoryList[u].m_ItemList.Count; i++)
            {
                if (CPlayerData.InventoryList[u].m_ItemList[i].m_Amount > 0)
                {
                    itemObtained++;
                }
            }

            CPlayerData.m_ItemCompletedAmountList.Add(itemObtained);
        }
    }

    /// <summary>
    /// Appends one progress pair per cosmetic in each category, taken from the completed counts
    /// built by CalculateAllItemObtained; it has to run after that method, and UpdatePriceText
    /// relies on its output.
    /// </summary>
    private void PropagateUnlockRequiredList()
    {
        for (int i = 0; i < m_CosmeticHeadList.Count; i++)
        {
            // m_UnlockDataZ picks the inventory entry and m_UnlockDataW is the count required;
            // both must be valid for the lists they are used with.
            int indexZ = m_CosmeticHeadList[i].m_UnlockDataZ;
            int indexW = m_CosmeticHeadList[i].m_UnlockDataW;

            m_HeadUnlockRequiredCurrentList.Add(CPlayerData.m_ItemCompletedAmountList[indexZ]);
            m_HeadUnlockRequiredMaxList.Add(indexW);
        }

        for (int i = 0; i < m_CosmeticFaceList.Count; i++)
        {
            int indexZ = m_CosmeticFaceList[i].m_UnlockDataZ;
            int indexW = m_CosmeticFaceList[i].m_UnlockDataW;

            m_FaceUnlockRequiredCurrentList.Add(CPlayerData.m_ItemCompletedAmountList[indexZ]);
            m_FaceUnlockRequiredMaxList.Add(indexW);
        }

        for (int i = 0; i < m_CosmeticBodyList.Count; i++)
        {
            int indexZ = m_CosmeticBodyList[i].m_UnlockDataZ;
            int indexW = m_CosmeticBodyList[i].m_UnlockDataW;

            m_BodyUnlockRequiredCurrentList.Add(CPlayerData.m_ItemCompletedAmountList[indexZ]);
            m_BodyUnlockRequiredMaxList.Add(indexW);
        }
    }

    /// <summary>
    /// Grants at most one unlock per call: it checks heads, then faces, then bodies, and returns
    /// after the first cosmetic whose condition is met, setting CPlayerData.m_IsUnlockingCosmetic.
    /// </summary>
    private void EvaluateCosmeticUnlocked()
    {
        CalculateAllItemObtained();
        PropagateUnlockRequiredList();

        // When either stored unlock value equals this fixed code, every cosmetic in all three
        // lists is marked owned without showing any unlock banner.
        if (CPlayerData.UnlockAllCosmetic == "91M208CH30Oc10AT61G231M3" || 
            CPlayerData.UnlockAllCosmeticItem == "91M208CH30Oc10AT61G231M3")
        {
            for (int i = 0; i < m_CosmeticHeadList.Count; ++i)
                m_CosmeticHeadList[i].m_HasItem = true;

            for (int i = 0; i < m_CosmeticFaceList.Count; ++i)
                m_CosmeticFaceList[i].m_HasItem = true;

            for (int i = 0; i < m_CosmeticBodyList.Count; ++i)
                m_CosmeticBodyList[i].m_HasItem = true;
        }
        else
        {
            for (int i = 0; i < m_CosmeticHeadList.Count; i++)
            {
                int catIndexX = m_CosmeticHeadList[i].m_UnlockDataX;
                int itemIndexY = m_CosmeticHeadList[i].m_UnlockDataY;
                int indexZ = m_CosmeticHeadList[i].m_UnlockDataZ;
                int indexW = m_CosmeticHeadList[i].m_UnlockDataW;
                int heartCost = m_CosmeticHeadList[i].m_PriceHeart;
                int starCost = m_CosmeticHeadList[i].m_PriceStar;
                bool isDailyBonus = m_CosmeticHeadList[i].m_IsDailyBonus;
                bool unlockUsingLevel = m_CosmeticHeadList[i].m_IsLevelUnlocked;
                bool unlockUsingPromoCode = m_CosmeticHeadList[i].m_IsCodeUnlocked;
                int unlockUsingPromoCodeIndex = m_CosmeticHeadList[i].m_CodeUnlockIndex;

                // Owned cosmetics are skipped before any condition is checked.
                if (m_CosmeticHeadList[i].m_HasItem == true)
                    continue;

                // Only free, non-daily cosmetics are unlocked here; anything with a heart or star
                // price is left to BuyItem.
                if (heartCost == 0 && starCost == 0 && isDailyBonus == false)
                {
                    // Level-unlocked cosmetics are only logged here; this method never grants
                    // them.
                    if (unlockUsingLevel)
                    {
                        print("unlock using level");
                    }
                    else if (unlockUsingPromoCode)
                    {
                        // Promo-code cosmetics unlock once the flag at their m_CodeUnlockIndex in
                        // m_PromoCodeUsedList is true.
                        if (CPlayerData.m_PromoCodeUsedList[unlockUsingPromoCodeIndex] == true)
                        {
                            print(CPlayerData.m_PromoCodeUsedList[unlockUsingPromoCodeIndex]);

                            UnlockCosmetic(1, i);
                            CPlayerData.m_IsUnlockingCosmetic = true;
                            return;
                        }
                    }
                    else
                    {
                        // Collection condition: with m_UnlockDataZ 2 and m_UnlockDataW 5, a
                        // completed count of 6 for entry 2 unlocks the cosmetic and a count of 4
                        // does not.
                        if (CPlayerData.m_ItemCompletedAmountList[indexZ] >= indexW)
                        {
                            UnlockCosmetic(1, i);
                            CPlayerData.m_IsUnlockingCosmetic = true;
                            return;
                        }
                    }
                }
            }

            // Face pass, reached only if no head was unlocked above; same rules as the head pass.
            for (int i = 0; i < m_CosmeticFaceList.Count; i++)
            {
                int catIndexX = m_CosmeticFaceList[i].m_UnlockDataX;
                int itemIndexY = m_CosmeticFaceList[i].m_UnlockDataY;
                int indexZ = m_CosmeticFaceList[i].m_UnlockDataZ;
                int indexW = m_CosmeticFaceList[i].m_UnlockDataW;
                int heartCost = m_CosmeticFaceList[i].m_PriceHeart;
                int starCost = m_CosmeticFaceList[i].m_PriceStar;
                bool isDailyBonus = m_CosmeticFaceList[i].m_IsDailyBonus;
                bool unlockUsingLevel = m_CosmeticFaceList[i].m_IsLevelUnlocked;
                bool unlockUsingPromoCode = m_CosmeticFaceList[i].m_IsCodeUnlocked;
                int unlockUsingPromoCodeIndex = m_CosmeticFaceList[i].m_CodeUnlockIndex;

                if (m_CosmeticFaceList[i].m_HasItem == true)
                    continue;

                if (heartCost == 0 && starCost == 0 && isDailyBonus == false)
                {
                    if (unlockUsingLevel)
                    {
                        print("unlock using level");
                    }
                    else if (unlockUsingPromoCode)
                    {
                        if (CPlayerData.m_PromoCodeUsedList[unlockUsingPromoCodeIndex] == true)
                        {
                            UnlockCosmetic(2, i);
                            CPlayerData.m_IsUnlockingCosmetic = true;
                            return;
                        }
                    }
                    else
                    {
                        if (CPlayerData.m_ItemCompletedAmountList[indexZ] >= indexW)
                        {
                            print("Unlock");
                            UnlockCosmetic(2, i);
                            CPlayerData.m_IsUnlockingCosmetic = true;
                            return;
                        }
                    }
                }
            }

            // Body pass, reached only if no head or face was unlocked.
            for (int i = 0; i < m_CosmeticBodyList.Count; i++)
            {
                int catIndexX = m_CosmeticBodyList[i].m_UnlockDataX;
                int itemIndexY = m_CosmeticBodyList[i].m_UnlockDataY;
                int indexZ = m_CosmeticBodyList[i].m_UnlockDataZ;
                int indexW = m_CosmeticBodyList[i].m_UnlockDataW;
                int heartCost = m_CosmeticBodyList[i].m_PriceHeart;
                int starCost = m_CosmeticBodyList[i].m_PriceStar;
                bool isDailyBonus = m_CosmeticBodyList[i].m_IsDailyBonus;
                bool unlockUsingLevel = m_CosmeticBodyList[i].m_IsLevelUnlocked;
                bool unlockUsingPromoCode = m_CosmeticBodyList[i].m_IsCodeUnlocked;
                int unlockUsingPromoCodeIndex = m_CosmeticBodyList[i].m_CodeUnlockIndex;

                if (m_CosmeticBodyList[i].m_HasItem == true)
                    continue;

                if (heartCost == 0 && starCost == 0 && isDailyBonus == false)
                {
                    if (unlockUsingLevel)
                    {
                        print("unlock using level");
                    }
                    else if (unlockUsingPromoCode)
                    {
                        if (CPlayerData.m_PromoCodeUsedList[unlockUsingPromoCodeIndex] == true)
                        {
                            UnlockCosmetic(3, i);
                            CPlayerData.m_IsUnlockingCosmetic = true;
                            return;
                        }
                    }
                    else
                    {
                        if (CPlayerData.m_ItemCompletedAmountList[indexZ] >= indexW)
                        {
                            print("Unlock");
                            UnlockCosmetic(3, i);
                            CPlayerData.m_IsUnlockingCosmetic = true;
                            return;
                        }
                    }
                }
            }
        }
    }
    #endregion;

    #region Change Mode Functions
    /// <summary>
    /// Zooms the camera to 0.5, swaps the cat-selection UI for the close button and the chosen
    /// category's buttons, then refreshes name, price and unlock text for the current selection;
    /// needs m_CustomizeModeIndex set first.
    /// </summary>
    private void GoIntoCusomizeMode()
    {
        MusicPlayer.SFX_UIOpen();
        CEventManager.QueueEvent(new CEventPlayer_ZoomCamera(0.5f));
        m_CatSwapBtnGrp.SetActive(false);
        m_CosmeticBtnGrp.SetActive(false);
        m_CloseBtn.SetActive(true);
        m_BGLayerBottom.SetActive(true);

        if (m_CustomizeModeIndex == 1) // head
        {
            m_HeadBtnGrp.SetActive(true);
        }
        else if (m_CustomizeModeIndex == 2) // face
        {
            m_FaceBtnGrp.SetActive(true);
        }
        else if (m_CustomizeModeIndex == 3) // body
        {
            m_BodyBtnGrp.SetActive(true);
        }

        // Reads the progress lists, which stay empty until EvaluateCosmeticUnlocked has run.
        UpdatePriceText();
    }

    /// <summary>
    /// Restores the cat-selection UI and zooms the camera back to 0. Respawning the cat destroys
    /// the old object with its previewed cosmetics, and the selection indices are reloaded from the
    /// cat's saved data.
    /// </summary>
    public void ExitCusomizeMode()
    {
        MusicPlayer.SFX_UIClose();
        CEventManager.QueueEvent(new CEventPlayer_ZoomCamera(0));
        m_CatSwapBtnGrp.SetActive(true);
        m_CosmeticBtnGrp.SetActive(true);
        m_HeadBtnGrp.SetActive(false);
        m_FaceBtnGrp.SetActive(false);
        m_BodyBtnGrp.SetActive(false);
        m_CloseBtn.SetActive(false);
        // Lets the next selection be equipped after returning to customize mode.
        m_CanEquip = true;
        m_UnlockConditionText.gameObject.SetActive(false);
        m_BGLayerBottom.SetActive(false);
        SpawnCat(m_CurrentCatIndex);
        // Reads the saved cosmetic indices again 0.1 s later, after SpawnCat has already read them
        // once.
        StartCoroutine(DelaySetCurrentCatCosmeticIndex());
    }

    /// <summary>
    /// Entry point for the head button group; the face and body variants below differ only in the
    /// mode index.
    /// </summary>
    public void CustomizeHeadMode()
    {
        m_CustomizeModeIndex = 1;
        GoIntoCusomizeMode();
    }

    public void CustomizeFaceMode()
    {
        m_CustomizeModeIndex = 2;
        GoIntoCusomizeMode();
    }

    public void CustomizeBodyMode()
    {
        m_CustomizeModeIndex = 3;
        GoIntoCusomizeMode();
    }

    /// <summary>
    /// Replaces the displayed cat with a fresh copy of the Cat_PuppetMaster resource for the given
    /// index and publishes it as CPlayerData.m_CurrentCatObject, which UnlockCosmetic and
    /// CycleCosmetic use for previews.
    /// </summary>
    public void SpawnCat(int catIndex)
    {
        // Out-of-range indices are ignored, which includes every index while m_CatDataList is
        // still empty.
        if (catIndex >= m_CatDataList.Count)
        {
            return;
        }

        if (m_CurrentCatObj)
        {
            // The old cat's cosmetics are destroyed through its spawner before the cat object
            // itself is destroyed.
            m_CurrentCatObj.GetComponent<CatCosmeticSpawner>().DestroyAllCosmetic();
        }

        Destroy(m_CurrentCatObj); // Destroy current cat

        GameObject tempCatPlayer = Instantiate(Resources.Load("Cat_PuppetMaster")) as GameObject;
        // Fixed stage position, turned 180 degrees about Y.
        tempCatPlayer.transform.position = new Vector3(0f, 0.1f, 0.303f);
        tempCatPlayer.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
        tempCatPlayer.GetComponent<CatEnterExitMovement>().m_IsCurrentCat = true;
        tempCatPlayer.GetComponent<CatCosmeticSpawner>().m_CatIndex = catIndex;

        CPlayerData.m_CurrentCatObject = tempCatPlayer;

        m_CurrentCatObj = tempCatPlayer;
        m_CurrentCatIndex = catIndex;
        m_CatName.text = CPlayerData.CatDataList[catIndex].m_Name;
        // Loads the new cat's equipped head, face and body indices as the starting selection.
        SetCurrentCatCosmeticIndex();
    }
    #endregion;

    #region Shop Functions
    /// <summary>
    /// Refreshes the screen for the selected cosmetic of the active category: its name, equip and
    /// buy button state, and either the heart and star prices or the unlock requirement. The 100000
    /// defaults only remain when no category is active.
    /// </summary>
    private void UpdatePriceText()
    {
        int heartCost   = 100000;
        int starCost    = 100000;
        int index       = 0;

        bool isEquipped                     = false;
        bool hasItem                        = false;
        bool cosmeticDailyBonus             = false;
        bool cosmeticUnlockUsingPromoCode   = false;

        string cosmeticName                 = string.Empty;
        string cosmeticUnlockRequirement    = string.Empty;
        
        int currentItemAmountObtained = 0; 
        int maxItemAmount = 0;

        if (m_CustomizeModeIndex == 1)
        {
            heartCost       = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_PriceHeart;
            starCost        = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_PriceStar;
            isEquipped      = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_IsEquipped;
            index           = m_CurrentHeadCosmeticIndex;
            hasItem         = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_HasItem;
            cosmeticName    = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_Name;

            cosmeticUnlockRequirement           = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_UnlockRequirement;
            cosmeticDailyBonus                  = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_IsDailyBonus;
            cosmeticUnlockUsingPromoCode        = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_IsCodeUnlocked;
            // Index i of the progress lists matches cosmetic i because PropagateUnlockRequiredList
            // appends them in list order.
            currentItemAmountObtained           = m_HeadUnlockRequiredCurrentList[m_CurrentHeadCosmeticIndex];
            maxItemAmount                       = m_HeadUnlockRequiredMaxList[m_CurrentHeadCosmeticIndex];
        }
        else if (m_CustomizeModeIndex == 2)
        {
            heartCost       = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_PriceHeart;
            starCost        = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_PriceStar;
            isEquipped      = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_IsEquipped;
            index           = m_CurrentFaceCosmeticIndex;
            hasItem         = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_HasItem;
            cosmeticName    = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_Name;

            cosmeticUnlockRequirement           = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_UnlockRequirement;
            cosmeticDailyBonus                  = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_IsDailyBonus;
            cosmeticUnlockUsingPromoCode        = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_IsCodeUnlocked;
            currentItemAmountObtained           = m_FaceUnlockRequiredCurrentList[m_CurrentFaceCosmeticIndex];
            maxItemAmount                       = m_FaceUnlockRequiredMaxList[m_CurrentFaceCosmeticIndex];
        }
        else if (m_CustomizeModeIndex == 3)
        {
            heartCost       = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_PriceHeart;
            starCost        = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_PriceStar;
            isEquipped      = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_IsEquipped;
            index           = m_CurrentBodyCosmeticIndex;
            hasItem         = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_HasItem;
            cosmeticName    = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_Name;

            cosmeticUnlockRequirement           = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_UnlockRequirement;
            cosmeticDailyBonus                  = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_IsDailyBonus;
            cosmeticUnlockUsingPromoCode        = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_IsCodeUnlocked;
            currentItemAmountObtained           = m_BodyUnlockRequiredCurrentList[m_CurrentBodyCosmeticIndex];
            maxItemAmount                       = m_BodyUnlockRequiredMaxList[m_CurrentBodyCosmeticIndex];
        }

        if (cosmeticName == string.Empty || cosmeticName == string.Empty || cosmeticName == null)
            cosmeticName = "None";

        // While customizing, the cat name text shows the cosmetic name, with "None" when the name
        // is empty.
        m_CatName.text = cosmeticName;

        // Hidden by default and shown again only in the condition-unlock branch below.
        m_UnlockConditionText.gameObject.SetActive(false);

        // Index 0 is the empty default slot; it can always be equipped and has no price or
        // requirement.
        if (index == 0) // Default
        {
            print("Default Empyty");
            EnableEquipButton();
            return;
        }
        
        // Owned items can be equipped; isEquipped only logs here and does not change the buttons.
        if (hasItem)
        {
            EnableEquipButton();

            if (isEquipped)
            {
                print("Is Equipped");
            }
        }
        else
        {
            DisableEquipButton();

            // Both prices at zero means the item cannot be bought, only unlocked by a condition,
            // so the requirement is shown and all buttons are disabled.
            if (heartCost == 0 && starCost == 0)
            {
                print("Not available for purchase");

                m_UnlockConditionText.gameObject.SetActive(true);
                
                if (cosmeticDailyBonus || cosmeticUnlockUsingPromoCode)
                {
                    // The requirement string is passed through I2's LocalizedString, and the text
                    // shown is the result of its string conversion.
                    LocalizedString localizedRequirement = cosmeticUnlockRequirement;
                    m_UnlockConditionText.text = (string)localizedRequirement;
                }
                else
                {
                    LocalizedString localizedRequirement = cosmeticUnlockRequirement;
                    // Collection unlocks add progress: a requirement with current 3 and max 10 is
                    // followed by " (3/10)".
                    m_UnlockConditionText.text = (string)localizedRequirement + " (" + currentItemAmountObtained + "/" + maxItemAmount + ")";
                }
                     
                DisableAllButton();
            }
            else
            {
                // Prices are sent as queued text-update events rather than written to a UI field
                // here.
                CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.HeartCost, heartCost.ToString()));
                CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.StarCost, starCost.ToString()));
            }
        }
    }

    /// <summary>
    /// Forwards to the button component of the active category; with no category active it does
    /// nothing, and the two methods below work the same way.
    /// </summary>
    private void EnableEquipButton()
    {
        if (m_CustomizeModeIndex == 1)
        {
            m_HeadBtnComponent.EnableEquipButton();
        }
        else if (m_CustomizeModeIndex == 2)
        {
            m_FaceBtnComponent.EnableEquipButton();
        }
        else if (m_CustomizeModeIndex == 3)
        {
            m_BodyBtnComponent.EnableEquipButton();
        }
    }

    private void DisableEquipButton()
    {
        if (m_CustomizeModeIndex == 1)
        {
            m_HeadBtnComponent.DisableEquipButton();
        }
        else if (m_CustomizeModeIndex == 2)
        {
            m_FaceBtnComponent.DisableEquipButton();
        }
        else if (m_CustomizeModeIndex == 3)
        {
            m_BodyBtnComponent.DisableEquipButton();
        }
    }

    private void DisableAllButton()
    {
        if (m_CustomizeModeIndex == 1)
        {
            m_HeadBtnComponent.DisableAllButton();
        }
        else if (m_CustomizeModeIndex == 2)
        {
            m_FaceBtnComponent.DisableAllButton();
        }
        else if (m_CustomizeModeIndex == 3)
        {
            m_BodyBtnComponent.DisableAllButton();
        }
    }

    /// <summary>
    /// Moves the active category's selection by cycleValue with wrap-around, previews it on the
    /// current cat, and refreshes the UI.
    /// </summary>
    public void CycleCosmetic(int cycleValue)
    {
        m_CanEquip = true;
        SoundManager.PlayAudio("SFX_Scroll");

        if (m_CustomizeModeIndex == 1) // Head
        {
            m_CurrentHeadCosmeticIndex += cycleValue;
            // C# remainder keeps the sign: with 5 heads, 4 + 1 gives 5 % 5 = 0, while 0 - 1 gives
            // -1 % 5 = -1, which the check below turns into 4.
            m_CurrentHeadCosmeticIndex = m_CurrentHeadCosmeticIndex % m_CosmeticHeadList.Count;
            if (m_CurrentHeadCosmeticIndex < 0)
            {
                m_CurrentHeadCosmeticIndex = m_CosmeticHeadList.Count - 1;
            }
            CPlayerData.m_CurrentCatObject.GetComponent<CatCosmeticSpawner>().SpawnHeadCosmetic(m_CurrentHeadCosmeticIndex);

        }
        else if (m_CustomizeModeIndex == 2) // Face
        {
            m_CurrentFaceCosmeticIndex += cycleValue;
            m_CurrentFaceCosmeticIndex = m_CurrentFaceCosmeticIndex % m_CosmeticFaceList.Count;
            if (m_CurrentFaceCosmeticIndex < 0)
            {
                m_CurrentFaceCosmeticIndex = m_CosmeticFaceList.Count - 1;
            }
            CPlayerData.m_CurrentCatObject.GetComponent<CatCosmeticSpawner>().SpawnFaceCosmetic(m_CurrentFaceCosmeticIndex);
        }
        else if (m_CustomizeModeIndex == 3) // Body
        {
            m_CurrentBodyCosmeticIndex += cycleValue;
            m_CurrentBodyCosmeticIndex = m_CurrentBodyCosmeticIndex % m_CosmeticBodyList.Count;
            if (m_CurrentBodyCosmeticIndex < 0)
            {
                m_CurrentBodyCosmeticIndex = m_CosmeticBodyList.Count - 1;
            }
            CPlayerData.m_CurrentCatObject.GetComponent<CatCosmeticSpawner>().SpawnBodyCosmetic(m_CurrentBodyCosmeticIndex);
        }

        UpdatePriceText();
    }

    // For Button Only
    public void BuyItem(bool IsUsingStar)
    {
        int heartCost = 100000;
        int starCost = 10000;
        bool isEquipped = false;
        bool hasItem = false;

        if (m_CustomizeModeIndex == 1)
        {
            heartCost = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_PriceHeart;
            starCost = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_PriceStar;
            isEquipped = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_IsEquipped;
            hasItem = m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_HasItem;
        }
        else if (m_CustomizeModeIndex == 2)
        {
            heartCost = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_PriceHeart;
            starCost = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_PriceStar;
            isEquipped = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_IsEquipped;
            hasItem = m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_HasItem;
        }
        else if (m_CustomizeModeIndex == 3)
        {
            heartCost = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_PriceHeart;
            starCost = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_PriceStar;
            isEquipped = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_IsEquipped;
            hasItem = m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_HasItem;
        }

        // The condition-only items filtered here have both prices at zero.
        if (hasItem || isEquipped || (heartCost == 0 && starCost == 0))
        {
            return;
        }

        if (m_CustomizeModeIndex == 1) // Head
        {
            if (IsUsingStar) // Buy Using Star
            {
                print("Buy using star");

                // The balance is checked against the current CPlayerData value; the deduction
                // itself is queued as an event with a negative amount.
                if (CPlayerData.GemAmount >= starCost)
                {
                    CEventManager.QueueEvent(new CEventPlayer_AddGem(-starCost));
                    // Ownership is written through CCosmeticInventoryData's list, the same source
                    // that LoadCosmeticInventory assigns to m_CosmeticHeadList.
                    CCosmeticInventoryData.m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_HasItem = true;
                    m_HeadBtnComponent.EnableEquipButton();
                    OnBuyCosmeticItem();
                }
                else
                {
                    CEventManager.QueueEvent(new CEventPlayer_OpenIAPScreen(3));
                }
            }
            else // Buy Using Heart
            {
                print("Buy using heart");

                if (CPlayerData.CoinAmount >= heartCost)
                {
                    CEventManager.QueueEvent(new CEventPlayer_AddCoin(-heartCost));
                    CCosmeticInventoryData.m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_HasItem = true;
                    m_HeadBtnComponent.EnableEquipButton();
                    OnBuyCosmeticItem();
                }
                else
                {
                    CEventManager.QueueEvent(new CEventPlayer_ActivateWatchAdScreen(1));
                }
            }
        }
        else if (m_CustomizeModeIndex == 2) // Face
        {
            if (IsUsingStar) // Buy Using Star
            {
                print("Buy using star");

                if (CPlayerData.GemAmount >= starCost)
                {
                    CEventManager.QueueEvent(new CEventPlayer_AddGem(-starCost));
                    CCosmeticInventoryData.m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_HasItem = true;
                    m_FaceBtnComponent.EnableEquipButton();
                    OnBuyCosmeticItem();
                }
                else
                {
                    CEventManager.QueueEvent(new CEventPlayer_OpenIAPScreen(4));
                }
            }
            else // Buy Using Heart
            {
                print("Buy using heart");

                if (CPlayerData.CoinAmount >= heartCost)
                {
                    CEventManager.QueueEvent(new CEventPlayer_AddCoin(-heartCost));
                    CCosmeticInventoryData.m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_HasItem = true;
                    m_FaceBtnComponent.EnableEquipButton();
                    OnBuyCosmeticItem();
                }
                else
                {
                    CEventManager.QueueEvent(new CEventPlayer_ActivateWatchAdScreen(2));
                }
            }
        }
        else if (m_CustomizeModeIndex == 3) // Body
        {
            if (IsUsingStar) // Buy Using Star
            {
                print("Buy using star");

                if (CPlayerData.GemAmount >= starCost)
                {
                    CEventManager.QueueEvent(new CEventPlayer_AddGem(-starCost));
                    CCosmeticInventoryData.m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_HasItem = true;
                    m_BodyBtnComponent.EnableEquipButton();
                    OnBuyCosmeticItem();
                }
                else
                {
                    CEventManager.QueueEvent(new CEventPlayer_OpenIAPScreen(5));
                }
            }
            else // Buy Using Heart
            {
                print("Buy using heart");

                if (CPlayerData.CoinAmount >= heartCost)
                {
                    CEventManager.QueueEvent(new CEventPlayer_AddCoin(-heartCost));
                    CCosmeticInventoryData.m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_HasItem = true;
                    m_BodyBtnComponent.EnableEquipButton();
                    OnBuyCosmeticItem();
                }
                else
                {
                    CEventManager.QueueEvent(new CEventPlayer_ActivateWatchAdScreen(3));
                }
            }
        }
    }

    /// <summary>
    /// Shared follow-up to a successful purchase: plays the obtain sound and effect, then tries to
    /// equip the new item.
    /// </summary>
    private void OnBuyCosmeticItem()
    {
        SoundManager.PlayAudio("SFX_GetItem");
        m_ItemObtainedFX.Play();
        EquipCosmetic();
    }

    /// <summary>
    /// Equips the selected cosmetic of the active category on the current cat if it is owned or is
    /// the default slot 0, storing the index in the cat's CatDataList entry. The equip sound plays
    /// whenever m_CanEquip is true, even if the item is not equipped.
    /// </summary>
    public void EquipCosmetic()
    {
        if (m_CanEquip)
        {
            SoundManager.PlayAudio("SFX_Equip");

            if (m_CustomizeModeIndex == 1)
            {
                if (m_CosmeticHeadList[m_CurrentHeadCosmeticIndex].m_HasItem || m_CurrentHeadCosmeticIndex == 0) //if has item or default empty
                {
                    // Cleared so repeated presses do not re-equip until CycleCosmetic or
                    // ExitCusomizeMode set it again.
                    m_CanEquip = false;
                    CPlayerData.CatDataList[m_CurrentCatIndex].SetHeadCosmeticIndex(m_CurrentHeadCosmeticIndex);
                    m_ItemObtainedFX.Play();
                    print("Equip head");

                }
            }
            else if (m_CustomizeModeIndex == 2)
            {
                if (m_CosmeticFaceList[m_CurrentFaceCosmeticIndex].m_HasItem || m_CurrentFaceCosmeticIndex == 0) //if has item or default empty
                {
                    m_CanEquip = false;
                    CPlayerData.CatDataList[m_CurrentCatIndex].SetFaceCosmeticIndex(m_CurrentFaceCosmeticIndex);
                    m_ItemObtainedFX.Play();
                    print("Equip face");
                }
            }
            else if (m_CustomizeModeIndex == 3)
            {
                if (m_CosmeticBodyList[m_CurrentBodyCosmeticIndex].m_HasItem || m_CurrentBodyCosmeticIndex == 0) //if has item or default empty
                {
                    m_CanEquip = false;
                    CPlayerData.CatDataList[m_CurrentCatIndex].SetBodyCosmeticIndex(m_CurrentBodyCosmeticIndex);
                    m_ItemObtainedFX.Play();
                    print("Equip body");
                }
            }
        }
    }
    #endregion

    #region Misc Functions
    /// <summary>
    /// Takes the three cosmetic lists from CCosmeticInventoryData and starts the selection at the
    /// equipped indices of the cat at m_CurrentCatIndex; it needs CPlayerData.CatDataList to
    /// already contain that index.
    /// </summary>
    private void LoadCosmeticInventory()
    {
        m_CosmeticHeadList = CCosmeticInventoryData.m_CosmeticHeadList;
        m_CosmeticFaceList = CCosmeticInventoryData.m_CosmeticFaceList;
        m_CosmeticBodyList = CCosmeticInventoryData.m_CosmeticBodyList;

        m_CurrentHeadCosmeticIndex  = CPlayerData.CatDataList[m_CurrentCatIndex].m_CurrentHeadCosmeticIndex;
        m_CurrentFaceCosmeticIndex  = CPlayerData.CatDataList[m_CurrentCatIndex].m_CurrentFaceCosmeticIndex;
        m_CurrentBodyCosmeticIndex  = CPlayerData.CatDataList[m_CurrentCatIndex].m_CurrentBodyCosmeticIndex;
    }
    #endregion

    #region Event Listeners and Handlers
    /// <summary>
    /// Registers for cat change and spawn events; OnDisable removes the same two listeners under
    /// the same condition so registrations stay paired.
    /// </summary>
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_ChangeCat>(CPlayer_OnChangeCat);
            CEventManager.AddListener<CEventPlayer_SpawnCat>(CPlayer_OnSpawnCat);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_ChangeCat>(CPlayer_OnChangeCat);
            CEventManager.RemoveListener<CEventPlayer_SpawnCat>(CPlayer_OnSpawnCat);
        }
    }

    /// <summary>
    /// A cat change reloads the selection indices after a 0.1 s delay instead of respawning the
    /// cat.
    /// </summary>
    private void CPlayer_OnChangeCat(CEventPlayer_ChangeCat evt)
    {
        StartCoroutine(DelaySetCurrentCatCosmeticIndex());
    }
    /// <summary>
    /// Spawn requests go through SpawnCat, so its bounds check applies to evt.m_CatIndex.
    /// </summary>
    private void CPlayer_OnSpawnCat(CEventPlayer_SpawnCat evt)
    {
        SpawnCat(evt.m_CatIndex);
    }

    IEnumerator DelaySetCurrentCatCosmeticIndex()
    {
        yield return new WaitForSeconds(0.1f);
        SetCurrentCatCosmeticIndex();
    }

    /// <summary>
    /// Copies the current cat's saved head, face and body indices into the selection fields,
    /// discarding any unequipped previews.
    /// </summary>
    private void SetCurrentCatCosmeticIndex()
    {
        m_CurrentHeadCosmeticIndex  = CPlayerData.CatDataList[m_CurrentCatIndex].m_CurrentHeadCosmeticIndex;
        m_CurrentFaceCosmeticIndex  = CPlayerData.CatDataList[m_CurrentCatIndex].m_CurrentFaceCosmeticIndex;
        m_CurrentBodyCosmeticIndex  = CPlayerData.CatDataList[m_CurrentCatIndex].m_CurrentBodyCosmeticIndex;
    }
    #endregion
}
