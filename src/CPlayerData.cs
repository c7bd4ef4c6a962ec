/*
 * Holds the game's player state in static fields that any code can read through static properties,
 * while one scene instance does the setup and event handling. Awake copies the inspector-assigned
 * asset lists into their static counterparts and builds the inventory from the "gde_data" Game
 * Data Editor file. It then pads the cat, random-event and promo-code lists to fixed sizes. After
 * that, most changes arrive as CEventManager events whose handlers overwrite or merge the static
 * fields, and coin and gem changes queue a text-update event back out. Update clears the heart and
 * star sound counters once more than two seconds pass without a matching add.
 */
using System.Collections.Generic;
using UnityEngine;

public class CPlayerData : CSingleton<CPlayerData>
{

    //Game assets
    //-------------------------------------------------------------------
    static List<Texture2D> m_TextureList;
    /// <summary>
    /// The public instance lists are filled in the inspector and copied into the static lists in
    /// Awake; until then the static TextureList, CatFaceTextureList and CatEyeTextureList getters
    /// return null.
    /// </summary>
    public List<Texture2D> m_TextureListDisplay;
    public static List<Texture2D> TextureList
    {
        get { return m_TextureList; }
    }

    static List<Sprite> m_CatFaceTextureList;
    public List<Sprite> m_CatFaceTextureListDisplay;
    public static List<Sprite> CatFaceTextureList
    {
        get { return m_CatFaceTextureList; }
    }

    static List<Sprite> m_CatEyeTextureList;
    public List<Sprite> m_CatEyeTextureListDisplay;
    public static List<Sprite> CatEyeTextureList
    {
        get { return m_CatEyeTextureList; }
    }

    public static GameObject m_CurrentCatObject;
    //-------------------------------------------------------------------
    //Game assets

    //Player data struct
    //-------------------------------------------------------------------

    static List<CatData> m_CatDataList = new List<CatData>();
    /// <summary>
    /// Starts empty; CheckCatListAmountIsValid pads it to nine entries, and the load and set cat
    /// handlers can replace the whole list or single slots with data taken from events.
    /// </summary>
    public static List<CatData> CatDataList
    {
        get { return m_CatDataList; }
    }

    /// <summary>
    /// Padded to ten zero entries by CheckRandomEventDataIsValid when it holds fewer than ten.
    /// </summary>
    public static List<int> m_RandomEventChanceList = new List<int>();

    static int m_CurrentCatIndex = 0;
    public static int CurrentCatIndex
    {
        get { return m_CurrentCatIndex; }
    }

    static int m_BoxScaleLevel = 0;
    public static int BoxScaleLevel
    {
        get { return m_BoxScaleLevel; }
    }

    static int m_CoinAmount = 0;
    public static int CoinAmount
    {
        get { return m_CoinAmount; }
    }

    /// <summary>
    /// Nothing in this class increments these counters; Update clears the heart one after more than
    /// two seconds without a coin add, and the star one likewise for gem adds.
    /// </summary>
    public static int m_HeartSFXAmount = 0;
    public static int m_StarSFXAmount = 0;
    /// <summary>
    /// Seconds since the last clear or add; CPlayer_OnAddCoin and CPlayer_OnAddGem set these back
    /// to zero, so the counters are kept while adds keep arriving.
    /// </summary>
    float m_HeartSFXResetTimer;
    float m_StarSFXResetTimer;

    static double m_BonusChestTime = 0;
    public static double BonusChestTime
    {
        set { m_BonusChestTime = value; }
        get { return m_BonusChestTime; }
    }

    static double m_DailyRewardTime = 0;
    public static double DailyRewardTime
    {
        set { m_DailyRewardTime = value; }
        get { return m_DailyRewardTime; }
    }

    static bool m_HasClaimedBonusChest = false;
    public static bool HasClaimedBonusChest
    {
        get { return m_HasClaimedBonusChest; }
    }

    /// <summary>
    /// Starts true, unlike the bonus chest flag; SetHasClaimedDailyReward(false) also zeroes
    /// DailyRewardTime.
    /// </summary>
    static bool m_HasClaimedDailyReward = true;
    public static bool HasClaimedDailyReward
    {
        get { return m_HasClaimedDailyReward; }
    }

    static double m_CatAdoptTime = 0;
    public static double CatAdoptTime
    {
        set { m_CatAdoptTime = value; }
        get { return m_CatAdoptTime; }
    }

    static bool m_HasAdoptedCat = false;
    public static bool HasAdoptedCat
    {
        set { m_HasAdoptedCat = value; }
        get { return m_HasAdoptedCat; }
    }

    static int m_CatAdoptTextureIndex = 0;
    public static int CatAdoptTextureIndex
    {
        set { m_CatAdoptTextureIndex = value; }
        get { return m_CatAdoptTextureIndex; }
    }

    static int m_CatAdoptEyeTextureIndex = 0;
    public static int CatAdoptEyeTextureIndex
    {
        set { m_CatAdoptEyeTextureIndex = value; }
        get { return m_CatAdoptEyeTextureIndex; }
    }

    static int m_GemAmount = 0;
    public static int GemAmount
    {
        get { return m_GemAmount; }
    }

    static int m_ShopLevel = 0;
    public static int ShopLevel
    {
        get { return m_ShopLevel; }
    }

    public static int m_ShopRollAmount = 0;

    static bool m_HasUnlockedRoom2 = false;
    public static bool HasUnlockedRoom2
    {
        get { return m_HasUnlockedRoom2; }
    }

    static bool m_HasUnlockedRoom3 = false;
    public static bool HasUnlockedRoom3
    {
        get { return m_HasUnlockedRoom3; }
    }

    /// <summary>
    /// Rebuilt from game data by PopulateDataFromGDE; CPlayer_OnLoadInventory later copies saved
    /// amounts into it by position, so its order is the one the game data file defines.
    /// </summary>
    static List<CInventory> m_InventoryList = new List<CInventory>();
    public static List<CInventory> InventoryList
    {
        get { return m_InventoryList; }
    }

    static List<CItem> m_ShopItemList = new List<CItem>();
    public static List<CItem> ShopItemList
    {
        get { return m_ShopItemList; }
    }

    static List<CItem> m_BoxItemList = new List<CItem>();
    public static List<CItem> BoxItemList
    {
        get { return m_BoxItemList; }
    }

    static List<S_ItemBoxData> m_BoxItemPhysicsGameObjectList = new List<S_ItemBoxData>();
    public static List<S_ItemBoxData> BoxItemPhysicsGameObjectList
    {
        get { return m_BoxItemPhysicsGameObjectList; }
    }

    static int m_CurrentRoomIndex = 0;
    public static int CurrentRoomIndex
    {
        get { return m_CurrentRoomIndex; }
    }

    public static int m_TutorialIndex = 0;
    public static bool m_HasFinishedTutorial = false;
    public static bool m_HasVoted = false;

    public static int m_TutorialItemGetIndex = 0;
    public static int m_TutorialItemSetGetIndex = 0;

    public static int m_RoomUnlockedAmount = 0;
    public static List<int> m_ItemCompletedAmountList = new List<int>();

    public static int m_SwapCatStoredIndex = 0;
    public static int m_AbandonCatStoredIndex = 0;

    /// <summary>
    /// Padded with false to 100 entries at startup, but SetPromoCodeUsed may replace it with a list
    /// of any length.
    /// </summary>
    public static List<bool> m_PromoCodeUsedList = new List<bool>();
    static string m_UnlockAllCosmetic = null;
    public static string UnlockAllCosmetic { get { return m_UnlockAllCosmetic; } }

    static string m_UnlockAllItem = null;
    public static string UnlockAllItem { get { return m_UnlockAllItem; } }

    static string m_UnlockAllCosmeticItem = null;
    public static string UnlockAllCosmeticItem { get { return m_UnlockAllCosmeticItem; } }

    /// <summary>
    /// Kept at 1 or more by SetCurrentRewardMonth, which also resets it to 1 when the passed month
    /// differs from m_BuildRewardMonth.
    /// </summary>
    public static int m_CurrentRewardDay = 1;
    static int m_CurrentRewardMonth = 1;
    /// <summary>
    /// The only month SetCurrentRewardMonth ever stores; any other month passed in is replaced by
    /// this value.
    /// </summary>
    static int m_BuildRewardMonth = 2;
    public static int CurrentRewardMonth
    {
        set { m_CurrentRewardMonth = value; }
        get { return m_CurrentRewardMonth; }
    }


    //-------------------------------------------------------------------
    //Player data struct

    //Game wide properties
    //-------------------------------------------------------------------
    public static bool m_IsUnlockingCosmetic = false;

    public static float m_MusicVolumeDecrease = 0.0f;

    public static float m_SoundVolumeDecrease = 0.0f;

    public static bool m_IsCursorOff = false;

    public static bool m_IsPhotoOn = false;
    public static bool m_HasShownCrossPromo = false;

    public static double m_KarateBestTime = 0.00d;
    //-------------------------------------------------------------------
    //Game wide properties



    protected CPlayerData()
    {

    }

    void Awake()
    {
        // Assigning a List shares the object rather than copying it, so edits made through the
        // static getters change the same lists the inspector fields hold.
        m_TextureList = m_TextureListDisplay;
        m_CatFaceTextureList = m_CatFaceTextureListDisplay;
        m_CatEyeTextureList = m_CatEyeTextureListDisplay;

        // These three are registered here rather than in OnEnable; OnDisable removes them together
        // with the others.
        CEventManager.AddListener<CEventPlayer_SetCoin>(CPlayer_OnSetCoin);
        CEventManager.AddListener<CEventPlayer_SetGem>(CPlayer_OnSetGem);
        CEventManager.AddListener<CEventPlayer_LoadCatData>(CPlayer_OnLoadCatData);
        // The inventory is built before the size checks; the cat and promo checks only top up
        // lists shorter than their fixed size, while the random-event check refills a short list
        // from scratch.
        this.PopulateDataFromGDE();
        this.CheckCatListAmountIsValid();
        this.CheckRandomEventDataIsValid();
        this.CheckPromoCodeUsedAmountIsValid();
    }

    void Update()
    {
        // Example: a coin add zeroes the heart timer; with no further adds, the first frame where
        // more than 2.0 seconds have accumulated clears m_HeartSFXAmount and restarts the timer.
        m_HeartSFXResetTimer += Time.deltaTime;
        if (m_HeartSFXResetTimer > 2.0f)
        {
            m_HeartSFXAmount = 0;
            m_HeartSFXResetTimer = 0;
        }

        m_StarSFXResetTimer += Time.deltaTime;
        if (m_StarSFXResetTimer > 2.0f)
        {
            m_StarSFXAmount = 0;
            m_StarSFXResetTimer = 0;
        }
    }

    /// <summary>
    /// A list shorter than ten is cleared before refilling, so partial data is discarded: seven
    /// stored chances become ten zeros. A list of ten or more is left as it is.
    /// </summary>
    void CheckRandomEventDataIsValid()
    {
        if (m_RandomEventChanceList.Count < 10)
        {
            m_RandomEventChanceList.Clear();
            for (int i = 0; i < 10; i++)
            {
                m_RandomEventChanceList.Add(0);
            }
        }
    }

    /// <summary>
    /// Rebuilds m_InventoryList from scratch: one CInventory per game data inventory entry, each
    /// holding new CItem objects with rarity, indices, affection and lasting points, name and
    /// price. Saved amounts are not set here; CPlayer_OnLoadInventory applies them afterwards by
    /// matching positions.
    /// </summary>
    void PopulateDataFromGDE()
    {
        m_InventoryList.Clear();

        // Init runs on every rebuild, including the one triggered through ResetData, not only from
        // Awake.
        GameDataEditor.GDEDataManager.Init("gde_data", false);
        GameDataEditor.GDEInventoryListData inventoryListData = new GameDataEditor.GDEInventoryListData(GameDataEditor.GDEItemKeys.InventoryList_InventoryList);

        for (int i = 0; i < inventoryListData.InventoryList.Count; i++)
        {
            CInventory newInventory = new CInventory();
            m_InventoryList.Add(newInventory);
            newInventory.m_Name = inventoryListData.InventoryList[i].Name;

            List<GameDataEditor.GDEItemData> ItemDataList = inventoryListData.InventoryList[i].ItemList;

            for (int j = 0; j < ItemDataList.Count; j++)
            {
                CItem newItem = new CItem();
                newItem.m_Rarity = ItemDataList[j].Rarity;
                newItem.m_InventoryIndex = ItemDataList[j].InventoryIndex;
                newItem.m_ItemIndex = ItemDataList[j].ItemIndex;
                newItem.m_AffectionPoint = ItemDataList[j].AffectionPoint;
                newItem.m_LastingPoint = ItemDataList[j].LastingPoint;
                newItem.m_Name = ItemDataList[j].Name;
                newItem.m_Price = ItemDataList[j].Price;
                newInventory.AddItem(newItem);
            }
        }
    }

    /// <summary>
    /// Sets the box scale level.
    /// </summary>
    public static void SetBoxScaleLevel(int BoxScaleLevel)
    {
        // Clamps to the range 0 to 5: a request of 7 stores 5 and a request of -2 stores 0.
        m_BoxScaleLevel = BoxScaleLevel;

        if (m_BoxScaleLevel > 5)
            m_BoxScaleLevel = 5;

        if (m_BoxScaleLevel < 0)
            m_BoxScaleLevel = 0;
    }

    public static void SetCurrentRoomIndex(int currentRoomIndex)
    {
        m_CurrentRoomIndex = currentRoomIndex;
    }

    public static void SetRoomUnlockedAmount(int roomUnlockAmount)
    {
        m_RoomUnlockedAmount = roomUnlockAmount;
    }

    public static void SetHasClaimedBonusChest(bool claimedBonusChest)
    {
        m_HasClaimedBonusChest = claimedBonusChest;

        // Unclaiming also zeroes the chest timer; claiming leaves BonusChestTime untouched.
        if (!claimedBonusChest)
            m_BonusChestTime = 0;
    }

    /// <summary>
    /// Only indices 1 and 2 map to rooms, setting the second and third room flags; any other index
    /// is ignored, and m_RoomUnlockedAmount is not changed here.
    /// </summary>
    public static void SetUnlockRoom(int roomIndex)
    {
        if (roomIndex == 1)
            m_HasUnlockedRoom2 = true;
        else if (roomIndex == 2)
            m_HasUnlockedRoom3 = true;
    }

    public static void SetHasClaimedDailyReward(bool claimedDailyReward)
    {
        m_HasClaimedDailyReward = claimedDailyReward;

        if (!claimedDailyReward)
            m_DailyRewardTime = 0;
    }

    /// <summary>
    /// Resets the data.
    /// </summary>
    public static void ResetData()
    {
        // Resets only coins to 300, shop level, the shop and box lists and the inventory; gems,
        // cats, rooms, reward timers and tutorial state keep their values.
        m_CoinAmount = 300;
        m_ShopLevel = 0;

        m_ShopItemList.Clear();
        m_BoxItemList.Clear();
        m_BoxItemPhysicsGameObjectList.Clear();

        // Needs the singleton instance to exist, since the rebuild is an instance method. The
        // Clear calls above empty whatever list objects these fields currently point to, including
        // lists received by reference from events.
        CSingleton<CPlayerData>.Instance.PopulateDataFromGDE();
    
    }

    /// <summary>
    /// Overwrites the slot at catIndex, which must already exist in m_CatDataList, with a
    /// level-zero cat with all AP, experience and cosmetic indices at zero, then picks random ear
    /// and eye sizes applied equally on all three axes.
    /// </summary>
    public static void SetNewCatData(int catIndex, string name, int catTextureIndex, int catEyeTextureIndex)
    {
        m_CatDataList[catIndex].m_Name = name;
        m_CatDataList[catIndex].m_TextureIndex = 0;
        m_CatDataList[catIndex].m_IsCatExists = true;
        m_CatDataList[catIndex].m_APLevel = 0;
        m_CatDataList[catIndex].m_CurrentAP = 0;
        m_CatDataList[catIndex].m_TotalAP = 0;
        m_CatDataList[catIndex].m_Exp = 0;
        m_CatDataList[catIndex].m_Level = 0;
        m_CatDataList[catIndex].m_CurrentBodyCosmeticIndex = 0;
        m_CatDataList[catIndex].m_CurrentFaceCosmeticIndex = 0;
        m_CatDataList[catIndex].m_CurrentHeadCosmeticIndex = 0;

        // m_TextureIndex was zeroed above; this call then receives the requested body and eye
        // texture indices.
        m_CatDataList[catIndex].SetTextureIndex(catTextureIndex, catEyeTextureIndex);

        // Float Random.Range includes both ends, so ears fall within 0.6 to 1.2 and eyes within
        // 0.75 to 1.1.
        float earScale = Random.Range(0.6f, 1.2f);
        float eyeScale = Random.Range(0.75f, 1.1f);

        // Integer Random.Range excludes its maximum, giving 0 to 999; values 0 to 4 pass, a 5 in
        // 1000 chance of eyes shrunk to between 0.05 and 0.1.
        int tinyEye = Random.Range(0, 1000);
        if (tinyEye < 5)
        {
            eyeScale = Random.Range(0.05f, 0.1f);
        }

        // A cat named exactly "Macho Cat" always gets unit ear and eye scale, overriding even the
        // tiny-eye roll.
        if (name == "Macho Cat")
        {
            earScale = 1;
            eyeScale = 1;
        }
        m_CatDataList[catIndex].SetEarScale(earScale, earScale, earScale);
        m_CatDataList[catIndex].SetEyeScale(eyeScale, eyeScale, eyeScale);
    }

    /// <summary>
    /// The stored month always ends up as m_BuildRewardMonth. Example: passing 5 stores 2 and
    /// restarts the reward day at 1; passing 2 stores 2 and keeps the current day, raised to 1 only
    /// if it had fallen below.
    /// </summary>
    public static void SetCurrentRewardMonth(int monthIndex)
    {
        if (monthIndex != m_BuildRewardMonth)
        {
            m_CurrentRewardMonth = m_BuildRewardMonth;
            CurrentRewardMonth = m_BuildRewardMonth;
            m_CurrentRewardDay = 1;
        }
        else
        {
            m_CurrentRewardMonth = monthIndex;
        }

        if (m_CurrentRewardDay < 1)
            m_CurrentRewardDay = 1;
    }

    /// <summary>
    /// Acts only when fewer than nine cats exist. Example: with four loaded cats it appends five
    /// new CatData entries, then resets slot 0 to "Macho Cat" with textures 0 and 0, overwriting
    /// whatever cat was there. A list of nine or more is not touched.
    /// </summary>
    void CheckCatListAmountIsValid()
    {
        if (m_CatDataList.Count < 9)
        {

            int amountToAdd = 9 - m_CatDataList.Count;

            for (int i = 0; i < amountToAdd; i++)
            {
                CatData newCat = new CatData();
                m_CatDataList.Add(newCat);
            }

            SetNewCatData(0, "Macho Cat", 0, 0);
        }
    }

    void CheckPromoCodeUsedAmountIsValid()
    {
        // Unlike the random-event check, existing entries are kept: 60 stored flags gain 40 false
        // entries to make 100.
        if (m_PromoCodeUsedList.Count < 100)
        {
            int amountToAdd = 100 - m_PromoCodeUsedList.Count;

            for (int i = 0; i < amountToAdd; i++)
            {
                m_PromoCodeUsedList.Add(false);
            }
        }
    }

    /// <summary>
    /// A null list is ignored; otherwise the given list replaces the stored one by reference,
    /// without padding it to 100.
    /// </summary>
    public static void SetPromoCodeUsed(List<bool> promoCodeUsedList)
    {
        if (promoCodeUsedList != null)
        {
            m_PromoCodeUsedList = promoCodeUsedList;
        }
    }

    /// <summary>
    /// Only the tutorial index and finished flag are cleared before the restart event is queued;
    /// m_TutorialItemGetIndex and m_TutorialItemSetGetIndex keep their values.
    /// </summary>
    public static void ResetTutorial()
    {
        m_TutorialIndex = 0;
        m_HasFinishedTutorial = false;
        CEventManager.QueueEvent(new CEventPlayer_RestartGameScene());
    }

    /// <summary>
    /// Indices 1, 2 and 3 store the code into UnlockAllCosmetic, UnlockAllItem and
    /// UnlockAllCosmeticItem respectively; any other index is ignored.
    /// </summary>
    public static void SetIAPCode(int index, string code)
    {
        if (index == 1)
        {
            m_UnlockAllCosmetic = code;
        }
        else if (index == 2)
        {
            m_UnlockAllItem = code;
        }
        else if (index == 3)
        {
            m_UnlockAllCosmeticItem = code;
        }
    }

    #region Event Listener

    void OnEnable()
    {
        // Listeners are added only while playing or on a mobile platform, so enabling the
        // component in the editor outside play mode registers nothing.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_AddCoin>(CPlayer_OnAddCoin);
            CEventManager.AddListener<CEventPlayer_AddGem>(CPlayer_OnAddGem);
            CEventManager.AddListener<CEventPlayer_SetShopLevel>(CPlayer_OnSetShopLevel);
            CEventManager.AddListener<CEventPlayer_SetInventoryData>(CPlayer_OnSetInventoryData);
            CEventManager.AddListener<CEventPlayer_LoadInventoryData>(CPlayer_OnLoadInventory);
            CEventManager.AddListener<CEventPlayer_SetBoxItemData>(CPlayer_OnSetBoxItemData);
            CEventManager.AddListener<CEventPlayer_SetBoxItemPhysicsData>(CPlayer_OnSetBoxItemPhysicsData);
            CEventManager.AddListener<CEventPlayer_LoadBoxItemListData>(CPlayer_OnLoadBoxItemListData);
            CEventManager.AddListener<CEventPlayer_LoadBoxItemPhysicsGameObjectList>(CPlayer_OnLoadBoxItemPhysicsGameObjectList);
            CEventManager.AddListener<CEventPlayer_SetCatData>(CPlayer_OnSetCatData);
            CEventManager.AddListener<CEventPlayer_LoadShopItemListData>(CPlayer_OnLoadShopItemListData);
            CEventManager.AddListener<CEventPlayer_SetCurrentRoomIndex>(CPlayer_OnSetCurrentRoomIndex);
            CEventManager.AddListener<CEventPlayer_SetRoomUnlockedAmount>(CPlayer_OnSetRoomUnlockedAmount);
            CEventManager.AddListener<CEventPlayer_SetCatJointScale>(CPlayer_OnSetCatJointScale);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_LoadCatData>(CPlayer_OnLoadCatData);
            CEventManager.RemoveListener<CEventPlayer_SetCoin>(CPlayer_OnSetCoin);
            CEventManager.RemoveListener<CEventPlayer_SetGem>(CPlayer_OnSetGem);
            CEventManager.RemoveListener<CEventPlayer_AddCoin>(CPlayer_OnAddCoin);
            CEventManager.RemoveListener<CEventPlayer_AddGem>(CPlayer_OnAddGem);
            CEventManager.RemoveListener<CEventPlayer_SetShopLevel>(CPlayer_OnSetShopLevel);
            CEventManager.RemoveListener<CEventPlayer_SetInventoryData>(CPlayer_OnSetInventoryData);
            CEventManager.RemoveListener<CEventPlayer_LoadInventoryData>(CPlayer_OnLoadInventory);
            CEventManager.RemoveListener<CEventPlayer_SetBoxItemData>(CPlayer_OnSetBoxItemData);
            CEventManager.RemoveListener<CEventPlayer_SetBoxItemPhysicsData>(CPlayer_OnSetBoxItemPhysicsData);
            CEventManager.RemoveListener<CEventPlayer_LoadBoxItemListData>(CPlayer_OnLoadBoxItemListData);
            CEventManager.RemoveListener<CEventPlayer_LoadBoxItemPhysicsGameObjectList>(CPlayer_OnLoadBoxItemPhysicsGameObjectList);
            CEventManager.RemoveListener<CEventPlayer_SetCatData>(CPlayer_OnSetCatData);
            CEventManager.RemoveListener<CEventPlayer_LoadShopItemListData>(CPlayer_OnLoadShopItemListData);
            CEventManager.RemoveListener<CEventPlayer_SetCurrentRoomIndex>(CPlayer_OnSetCurrentRoomIndex);
            CEventManager.RemoveListener<CEventPlayer_SetRoomUnlockedAmount>(CPlayer_OnSetRoomUnlockedAmount);

            CEventManager.RemoveListener<CEventPlayer_SetCatJointScale>(CPlayer_OnSetCatJointScale);
        }
    }

    /// <summary>
    /// Stores the index without a range check, the same as SetCurrentRoomIndex does for direct
    /// callers.
    /// </summary>
    void CPlayer_OnSetCurrentRoomIndex(CEventPlayer_SetCurrentRoomIndex evt)
    {
        m_CurrentRoomIndex = evt.m_CurrentRoomIndex;
    }

    void CPlayer_OnSetRoomUnlockedAmount(CEventPlayer_SetRoomUnlockedAmount evt)
    {
        m_RoomUnlockedAmount = evt.m_RoomUnlockedAmount;
    }

    /// <summary>
    /// Replaces the whole cat list with the event's list object and takes its current index as
    /// given, without checking the index against the list or the list against the nine-entry size.
    /// </summary>
    void CPlayer_OnLoadCatData(CEventPlayer_LoadCatData evt)
    {
        m_CatDataList = evt.m_CatDataList;
        m_CurrentCatIndex = evt.m_CatIndex;
    }

    /// <summary>
    /// Caps at 99999 with no lower bound, then queues a Coin text update with the stored value, so
    /// the display shows the capped number.
    /// </summary>
    void CPlayer_OnSetCoin(CEventPlayer_SetCoin evt)
    {
        m_CoinAmount = evt.m_CoinValue;

        if (m_CoinAmount > 99999)
            m_CoinAmount = 99999;

        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Coin, m_CoinAmount.ToString()));

    }

    /// <summary>
    /// Example: 99990 coins plus an add of 50 stores 99999, and a negative add lowers the balance.
    /// Zeroing the heart timer keeps m_HeartSFXAmount from being cleared for the next two seconds.
    /// </summary>
    void CPlayer_OnAddCoin(CEventPlayer_AddCoin evt)
    {
        m_CoinAmount += evt.m_CoinValue;

        if (m_CoinAmount > 99999)
            m_CoinAmount = 99999;

        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Coin, m_CoinAmount.ToString()));
        m_HeartSFXResetTimer = 0f;

    }

    /// <summary>
    /// Same cap and text update as the coin setter, using the Gem text type.
    /// </summary>
    void CPlayer_OnSetGem(CEventPlayer_SetGem evt)
    {
        m_GemAmount = evt.m_GemValue;

        if (m_GemAmount > 99999)
            m_GemAmount = 99999;

        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Gem, m_GemAmount.ToString()));
    }

    /// <summary>
    /// Adds m_GemAdd, caps at 99999, and zeroes the star timer so m_StarSFXAmount is kept for
    /// another two seconds.
    /// </summary>
    void CPlayer_OnAddGem(CEventPlayer_AddGem evt)
    {
        m_GemAmount += evt.m_GemAdd;

        if (m_GemAmount > 99999)
            m_GemAmount = 99999;

        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.Gem, m_GemAmount.ToString()));
        m_StarSFXResetTimer = 0;
    }

    void CPlayer_OnSetShopLevel(CEventPlayer_SetShopLevel evt)
    {
        m_ShopLevel = evt.m_ShopLevel;
    }

    /// <summary>
    /// Replaces the inventory list object itself, unlike CPlayer_OnLoadInventory, which keeps the
    /// built list and merges saved values into it.
    /// </summary>
    void CPlayer_OnSetInventoryData(CEventPlayer_SetInventoryData evt)
    {
        m_InventoryList = evt.m_InventoryList;
    }

    /// <summary>
    /// Matches saved entries to built ones by inventory and item position, so the event's list must
    /// be no longer in either dimension than the one from PopulateDataFromGDE. Only amount, current
    /// amount and used flag are copied; names, prices and points stay as the game data set them.
    /// </summary>
    void CPlayer_OnLoadInventory(CEventPlayer_LoadInventoryData evt)
    {
        for (int i = 0; i < evt.m_InventoryList.Count; i++)
        {
            for (int j = 0; j < evt.m_InventoryList[i].m_ItemList.Count; j++)
            {
                CItem loadItem = evt.m_InventoryList[i].m_ItemList[j];
                m_InventoryList[i].m_ItemList[j].m_Amount = loadItem.m_Amount;

                // The current amount is capped by the saved total: a saved 7 with an amount of 5
                // is stored as 5.
                int currentAmount = loadItem.m_CurrentAmount;
                if (currentAmount > loadItem.m_Amount)
                    currentAmount = loadItem.m_Amount;

                m_InventoryList[i].m_ItemList[j].m_CurrentAmount = currentAmount;
                m_InventoryList[i].m_ItemList[j].m_HasUsedItem = loadItem.m_HasUsedItem;
            }
        }
    }

    /// <summary>
    /// The set and load handlers for box items both replace the field with the event's list object
    /// rather than copying its contents.
    /// </summary>
    void CPlayer_OnSetBoxItemData(CEventPlayer_SetBoxItemData evt)
    {
        m_BoxItemList = evt.m_BoxItemList;
    }

    void CPlayer_OnSetBoxItemPhysicsData(CEventPlayer_SetBoxItemPhysicsData evt)
    {
        m_BoxItemPhysicsGameObjectList = evt.m_BoxItemPhysicsGameObjectList;
    }

    void CPlayer_OnLoadBoxItemListData(CEventPlayer_LoadBoxItemListData evt)
    {
        m_BoxItemList = evt.m_BoxItemList;
    }

    void CPlayer_OnLoadBoxItemPhysicsGameObjectList(CEventPlayer_LoadBoxItemPhysicsGameObjectList evt)
    {
        m_BoxItemPhysicsGameObjectList = evt.m_BoxItemPhysicsGameObjectList;
    }

    /// <summary>
    /// The event carries a whole list but only its entry at m_CatIndex is used. An index inside the
    /// current list replaces that slot; otherwise the entry is appended at the end, which lands at
    /// that index only when it equals the current count.
    /// </summary>
    void CPlayer_OnSetCatData(CEventPlayer_SetCatData evt)
    {
        m_CurrentCatIndex = evt.m_CatIndex;

        if (m_CatDataList.Count > m_CurrentCatIndex)
        {
            m_CatDataList[m_CurrentCatIndex] = evt.m_CatDataList[m_CurrentCatIndex];
        }
        else
        {
            m_CatDataList.Add(evt.m_CatDataList[m_CurrentCatIndex]);
        }
    }

    /// <summary>
    /// A null shop list is ignored and the previous list kept.
    /// </summary>
    void CPlayer_OnLoadShopItemListData(CEventPlayer_LoadShopItemListData evt)
    {
        if (evt.m_ShopItemList != null)
        {
            m_ShopItemList = evt.m_ShopItemList;
        }
    }

    /// <summary>
    /// Unlike SetNewCatData, the three axes may differ here; joint types other than Ear and Eye are
    /// ignored, and the cat index is not range-checked.
    /// </summary>
    void CPlayer_OnSetCatJointScale(CEventPlayer_SetCatJointScale evt)
    {
        if (evt.m_CatJointType == ECatJointType.Ear)
        {
            m_CatDataList[evt.m_CatIndex].SetEarScale(evt.m_Scale.x, evt.m_Scale.y, evt.m_Scale.z);
        }
        else if (evt.m_CatJointType == ECatJointType.Eye)
        {
            m_CatDataList[evt.m_CatIndex].SetEyeScale(evt.m_Scale.x, evt.m_Scale.y, evt.m_Scale.z);
        }
    }

    #endregion
}
