using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries both the cat being replaced and the cat coming in, so listeners can act on both in one
/// event.
/// </summary>
public class CEventPlayer_ChangeCat : CEvent
{
    //  Event fires when the cat is changed.
    //  Holds the current cat object and the cat object entering.
    public CEventPlayer_ChangeCat(GameObject CatObject, GameObject CatObjectEnter)
    {
        m_CatObject = CatObject;
        m_CatObjectEnter = CatObjectEnter;
    }
    /// <summary>
    /// Setters are private, so every field of an event is fixed once it is built; this holds for
    /// all events here.
    /// </summary>
    public GameObject m_CatObject { get; private set; }
    public GameObject m_CatObjectEnter { get; private set; }
}


public class CEventPlayer_CatBrushed : CEvent
{
    //  The Event fires when cat is brushed
    public CEventPlayer_CatBrushed()
    { }
}

/// <summary>
/// Prop power is passed as given; the event sets no range on it.
/// </summary>
public class CEventPlayer_CatTouchedByItem : CEvent
{
    // Event fires when cat is touched by an item
    public CEventPlayer_CatTouchedByItem(float PropPower)
    {
        m_PropPower = PropPower;
    }
    public float m_PropPower { get; private set; }
}

public class CEventPlayer_ZoomCamera : CEvent
{
    // Event fires when to zoom
    public CEventPlayer_ZoomCamera(float ZoomAmount)
    {
        m_ZoomAmount = ZoomAmount;
    }
    public float m_ZoomAmount { get; private set; }
}

public class CEventPlayer_PlayerQuiting : CEvent
{
    // Event fires when players are trying to close app
    public CEventPlayer_PlayerQuiting()
    { }
}

/// <summary>
/// One event covers pausing and resuming; listeners must read m_IsPaused to tell them apart.
/// </summary>
public class CEventPlayer_SetGamePaused : CEvent
{
    // Event fires when game is paused or resumed
    public CEventPlayer_SetGamePaused(bool isPaused)
    {
        m_IsPaused = isPaused;
    }
    public bool m_IsPaused { get; private set; }
}

public class CEventPlayer_PressedMenuCascadeButton : CEvent
{
    // Event fires when players click the cascade button in game
    public CEventPlayer_PressedMenuCascadeButton(bool IsMenuOpen)
    {
        m_IsMenuOpen = IsMenuOpen;
    }
    public bool m_IsMenuOpen { get; private set; }
}

public class CEventPlayer_PlayerGameStarted : CEvent
{
    // Event when player enters Game State
    public CEventPlayer_PlayerGameStarted()
    { }
}

public class CEventPlayer_ChangeCatName : CEvent
{
    // Event fires when renaming cat
    public CEventPlayer_ChangeCatName(string CatName)
    {
        m_CatName = CatName;
    }
    public string m_CatName { get; private set; }
}

public class CEventPlayer_PlayerGameEnded : CEvent
{
    // Event when player game ends
    public CEventPlayer_PlayerGameEnded()
    { }
}

public class CEventPlayer_CrossPromotionLinkClick : CEvent
{
    // Event when player clicks cross promotion link
    public CEventPlayer_CrossPromotionLinkClick()
    { }
}

public class CEventPlayer_SwipedDown : CEvent
{
    // Event when player swipes down
    public CEventPlayer_SwipedDown()
    { }
}

/// <summary>
/// Holds the prop and its power together while it is held; CEventPlayer_ReleaseProp ends the hold
/// and carries no data.
/// </summary>
public class CEventPlayer_HoldingProp : CEvent
{
    // Event when player holding item
    public CEventPlayer_HoldingProp(CProp currentProp, float propPower)
    {
        m_CurrentProp = currentProp;
        m_PropPower = propPower;
    }
    public CProp m_CurrentProp { get; private set; }
    public float m_PropPower { get; private set; }
}

public class CEventPlayer_ReleaseProp : CEvent
{
    // Event when player releases item
    public CEventPlayer_ReleaseProp()
    { }
}

public class CEventPlayer_RestartGameScene : CEvent
{
    // Restart current scene
    public CEventPlayer_RestartGameScene()
    { }
}

public class CEventPlayer_GoCatScene : CEvent
{
    // Event when change to cat scene
    public CEventPlayer_GoCatScene()
    { }
}

public class CEventPlayer_StartEndSpawnCoin : CEvent
{
    public CEventPlayer_StartEndSpawnCoin(int coinValue)
    {
        m_CoinValue = coinValue;
    }

    public int m_CoinValue { get; private set; }
}

public class CEventPlayer_OpenButtonScreen : CEvent
{
    public CEventPlayer_OpenButtonScreen()
    {

    }
}

public class CEventPlayer_UpdateUIItemStatus : CEvent
{
    // Event when UI item status change
    public CEventPlayer_UpdateUIItemStatus(GameObject item)
    {
        m_Item = item;
    }
    public GameObject m_Item { get; private set; }
}

public class CEventPlayer_UpdateUIItemVisibility : CEvent
{
    // Event when UI item visibility change
    public CEventPlayer_UpdateUIItemVisibility(GameObject item, bool isVisible)
    {
        m_Item = item;
        m_IsVisible = isVisible;
    }
    public GameObject m_Item { get; private set; }
    public bool m_IsVisible { get; private set; }
}

/// <summary>
/// AddCoin carries an amount to add, while SetCoin carries the full new total; sending one in place
/// of the other changes the balance in a different way.
/// </summary>
public class CEventPlayer_AddCoin : CEvent
{
    // Event when coins are added
    public CEventPlayer_AddCoin(int coinValue)
    {
        m_CoinValue = coinValue;
    }
    public int m_CoinValue { get; private set; }
}

public class CEventPlayer_SetCoin : CEvent
{
    // Event when coin amount is set
    public CEventPlayer_SetCoin(int coinValue)
    {
        m_CoinValue = coinValue;
    }
    public int m_CoinValue { get; private set; }
}

/// <summary>
/// SetGem carries the full gem total and AddGem the amount to add, the same split as the coin
/// events.
/// </summary>
public class CEventPlayer_SetGem : CEvent
{
    // Event when gem amount is set
    public CEventPlayer_SetGem(int GemValue)
    {
        m_GemValue = GemValue;
    }
    public int m_GemValue { get; private set; }
}

public class CEventPlayer_AddGem : CEvent
{
    // Event when gems are added
    public CEventPlayer_AddGem(int GemAdd)
    {
        m_GemAdd = GemAdd;
    }
    public int m_GemAdd { get; private set; }
}

public class CEventPlayer_SetShopLevel : CEvent
{
    // Event when shop level changes
    public CEventPlayer_SetShopLevel(int shopLevel)
    {
        m_ShopLevel = shopLevel;
    }
    public int m_ShopLevel { get; private set; }
}

public class CEventPlayer_SetCurrentRoomIndex : CEvent
{
    // Event when current room index changes
    public CEventPlayer_SetCurrentRoomIndex(int CurrentRoomIndex)
    {
        m_CurrentRoomIndex = CurrentRoomIndex;
    }
    public int m_CurrentRoomIndex { get; private set; }
}

public class CEventPlayer_SetRoomUnlockedAmount : CEvent
{
    // Event when Room Unlocked Amount Changes
    public CEventPlayer_SetRoomUnlockedAmount(int RoomUnlockedAmount)
    {
        m_RoomUnlockedAmount = RoomUnlockedAmount;
    }
    public int m_RoomUnlockedAmount { get; private set; }
}

/// <summary>
/// The list is passed by reference, so changes a listener makes to it are seen by the sender and by
/// other listeners.
/// </summary>
public class CEventPlayer_SetInventoryData : CEvent
{
    // Event when inventory data changes
    // changes include adding and removing items. 
    // items might also share same IDs with multiple items
    public List<CInventory> m_InventoryList { get; private set; }
    /// <summary>
    /// The same ID may appear in more than one entry, so listeners cannot treat the list as keyed
    /// by ID.
    /// </summary>
    public CEventPlayer_SetInventoryData(List<CInventory> inventoryList)
    {
        m_InventoryList = inventoryList;
    }
}

public class CEventPlayer_LoadInventoryData : CEvent
{
    // Event when loading inventory data
    public CEventPlayer_LoadInventoryData(List<CInventory> inventoryList)
    {
        m_InventoryList = inventoryList;
    }
    public List<CInventory> m_InventoryList { get; private set; }
}

public class CEventPlayer_SetBoxItemData : CEvent
{
    // Event when box item data changes
    // changes include adding and removing items. 
    // items might also share same IDs with multiple items
    public CEventPlayer_SetBoxItemData(List<CItem> BoxItemList)
    {
        m_BoxItemList = BoxItemList;
    }
    public List<CItem> m_BoxItemList { get; private set; }
}

public class CEventPlayer_SetBoxItemPhysicsData : CEvent
{
    // Event when box item physics data changes
    // changes include adding and removing items. 
    // items might also share same IDs with multiple items
    public CEventPlayer_SetBoxItemPhysicsData(List<S_ItemBoxData> BoxItemPhysicsGameObjectList)
    {
        m_BoxItemPhysicsGameObjectList = BoxItemPhysicsGameObjectList;
    }
    public List<S_ItemBoxData> m_BoxItemPhysicsGameObjectList { get; private set; }
}

public class CEventPlayer_LoadBoxItemListData : CEvent
{
    // Event when loading box item list data
    public CEventPlayer_LoadBoxItemListData(List<CItem> boxItemList)
    {
        m_BoxItemList = boxItemList;
    }
    public List<CItem> m_BoxItemList { get; private set; }
}

public class CEventPlayer_LoadShopItemListData : CEvent
{
    // Event when loading shop item list data
    public CEventPlayer_LoadShopItemListData(List<CItem> ShopItemList)
    {
        m_ShopItemList = ShopItemList;
    }
    public List<CItem> m_ShopItemList { get; private set; }
}

/// <summary>
/// The three cosmetic lists arrive together in one event, so a listener gets head, face and body
/// data at the same time.
/// </summary>
public class CEventPlayer_LoadCosmeticItemListData : CEvent
{
    // Event when loading cosmetic item list data
    public CEventPlayer_LoadCosmeticItemListData(List<CCosmeticHead> CosmeticHeadList,
                                                 List<CCosmeticFace> CosmeticFaceList,
                                                 List<CCosmeticBody> CosmeticBodyList)
    {
        m_CosmeticHeadList = CosmeticHeadList;
        m_CosmeticFaceList = CosmeticFaceList;
        m_CosmeticBodyList = CosmeticBodyList;
    }
    public List<CCosmeticHead> m_CosmeticHeadList { get; private set; }
    public List<CCosmeticFace> m_CosmeticFaceList { get; private set; }
    public List<CCosmeticBody> m_CosmeticBodyList { get; private set; }
}

public class CEventPlayer_RollSlotMachine : CEvent
{
    public CEventPlayer_RollSlotMachine()
    { }
}

public class CEventPlayer_SlowDownSlotMachine : CEvent
{
    public CEventPlayer_SlowDownSlotMachine()
    { }
}

public class CEventPlayer_DroppedItem : CEvent
{
    public CEventPlayer_DroppedItem()
    { }
}

public class CEventPlayer_BuyItemWithGem : CEvent
{
    // Event when buy item with gem
    public CEventPlayer_BuyItemWithGem()
    { }
}

/// <summary>
/// Holds two indices: m_ItemIndex is the one the caller chose and m_RealItemIndex is kept apart
/// from it, so a listener can tell which one it reads.
/// </summary>
public class CEventPlayer_StopSlotMachine : CEvent
{
    // Event when stop slot machine
    // using item index because we want to design scenario
    public CEventPlayer_StopSlotMachine(int itemIndex, int realItemIndex)
    {
        m_ItemIndex = itemIndex;
        m_RealItemIndex = realItemIndex;
    }
    public int m_ItemIndex { get; private set; }
    public int m_RealItemIndex { get; private set; }
}

public class CEventPlayer_SlotGetItem : CEvent
{
    // Event when get item after stopping slot machine
    public CEventPlayer_SlotGetItem(int itemCount)
    {
        m_ItemCount = itemCount;
    }
    public int m_ItemCount { get; private set; }
}

public class CEventPlayer_LoadBoxItemPhysicsGameObjectList : CEvent
{
    // Event when loading box item physics game object list
    public CEventPlayer_LoadBoxItemPhysicsGameObjectList(List<S_ItemBoxData> boxItemPhysicsGameObjectList)
    {
        m_BoxItemPhysicsGameObjectList = boxItemPhysicsGameObjectList;
    }
    public List<S_ItemBoxData> m_BoxItemPhysicsGameObjectList { get; private set; }
}

public class ChangeInvtSetButtonClicked : CEvent
{
    // Event when invt set changes
    public ChangeInvtSetButtonClicked(int setButtonIndex)
    {
        m_SetButtonIndex = setButtonIndex;
    }
    public int m_SetButtonIndex { get; private set; }
}

public class CEventPlayer_ChangeScene : CEvent
{
    // Event when changing scene
    public CEventPlayer_ChangeScene()
    { }
}

public class CEventPlayer_ClearItemBox : CEvent
{
    // Event when clears item box
    public CEventPlayer_ClearItemBox()
    { }
}

public class CEventPlayer_SaveItemBoxPosition : CEvent
{
    // Event when saving item box position
    public CEventPlayer_SaveItemBoxPosition()
    { }
}

public class CEventPlayer_AcceleratorShakePhone : CEvent
{
    // Event when phone shakes
    public CEventPlayer_AcceleratorShakePhone(Vector3 deltaAcceleration)
    {
        m_DeltaAcceleration = deltaAcceleration;
    }
    public Vector3 m_DeltaAcceleration { get; private set; }
}

/// <summary>
/// Built with index -1 for a newly cleared objective and with the slot 0 to 2 for a status refresh;
/// see ObjectiveManager.
/// </summary>
public class CEventPlayer_ObjectiveUnlocked : CEvent
{
    // Event when objective unlocks
    public CEventPlayer_ObjectiveUnlocked(string objectiveText,
                                          string percentageText,
                                          bool isCleared,
                                          int objectiveTextIndex,
                                          int level,
                                          string value)
    {
        m_ObjectiveText = objectiveText;
        m_PercentageText = percentageText;
        m_IsCleared = isCleared;
        m_ObjectiveTextIndex = objectiveTextIndex;
        m_Level = level;
        // The value is passed through as text, not as a number.
        m_Value = value;
    }
    public string m_ObjectiveText { get; private set; }
    public string m_PercentageText { get; private set; }
    public bool m_IsCleared { get; private set; }
    public int m_ObjectiveTextIndex { get; private set; }
    public int m_Level { get; private set; }

    public string m_Value { get; private set; }
}

/// <summary>
/// The text type tells a listener which text to replace with m_Text.
/// </summary>
public class CEventPlayer_UpdateText : CEvent
{
    // Event when text of a type is updated
    public CEventPlayer_UpdateText(ETextType textType,
                                  string text)
    {
        m_TextType = textType;
        m_Text = text;
    }

    public ETextType m_TextType { get; private set; }
    public string m_Text { get; private set; }
}

/// <summary>
/// Scale and cat index travel together so only the joint of that cat is rescaled.
/// </summary>
public class CEventPlayer_SetCatJointScale : CEvent
{
    public CEventPlayer_SetCatJointScale(ECatJointType CatJointType,
                                          Vector3 Scale,
                                          int CatIndex)
    {
        m_CatJointType = CatJointType;
        m_Scale = Scale;
        m_CatIndex = CatIndex;
    }

    public ECatJointType m_CatJointType { get; private set; }
    public Vector3 m_Scale { get; private set; }
    public int m_CatIndex { get; private set; }
}

public class CEventPlayer_SetCatEarScale : CEvent
{
    public CEventPlayer_SetCatEarScale(Vector3 Scale,
                                          int CatIndex)
    {
        m_Scale = Scale;
        m_CatIndex = CatIndex;
    }

    public Vector3 m_Scale { get; private set; }
    public int m_CatIndex { get; private set; }
}

public class CEventPlayer_SpawnCat : CEvent
{
    //  Spawn Cat
    public CEventPlayer_SpawnCat(int CatIndex)

    {
        m_CatIndex = CatIndex;
    }
    public int m_CatIndex { get; private set; }
}

public class CEventPlayer_RaycastHitCatFollowCollider : CEvent
{
    //  Raycast results when hit or not
    public CEventPlayer_RaycastHitCatFollowCollider(GameObject gameObject, bool IsHit)
    {
        m_Object = gameObject;
        m_IsHit = IsHit;
    }
    public GameObject m_Object { get; private set; }
    public bool m_IsHit { get; private set; }
}

/// <summary>
/// Holds whether the raycast hit together with the cat index, so the lie-on-ground state is begun
/// for that cat only.
/// </summary>
public class CEventPlayer_StartEnableLieOnGround : CEvent
{
    //  Start activating Lie on Ground state in FSM
    public CEventPlayer_StartEnableLieOnGround(bool IsHit, int CatIndex)
    {
        m_IsHit = IsHit;
        m_CatIndex = CatIndex;
    }
    public bool m_IsHit { get; private set; }
    public int m_CatIndex { get; private set; }
}

public class CEventPlayer_StopCatFollowCollider : CEvent
{
    //  Stop cat from following mouse position
    public CEventPlayer_StopCatFollowCollider()
    { }
}

/// <summary>
/// Load and Set cat data carry the same fields; only the event type tells listeners whether data is
/// being loaded or set.
/// </summary>
public class CEventPlayer_LoadCatData : CEvent
{
    //  Load Cat Data
    public CEventPlayer_LoadCatData(List<CatData> CatDataList, int CatIndex)
    {
        m_CatDataList = CatDataList;
        m_CatIndex = CatIndex;
    }
    public List<CatData> m_CatDataList { get; private set; }
    public int m_CatIndex { get; private set; }
}


public class CEventPlayer_SetCatData : CEvent
{
    // Set cat data
    public CEventPlayer_SetCatData(List<CatData> CatDataList, int CatIndex)
    {
        m_CatDataList = CatDataList;
        m_CatIndex = CatIndex;
    }
    public List<CatData> m_CatDataList { get; private set; }
    public int m_CatIndex { get; private set; }
}

public class CEventPlayer_ReachedCoin : CEvent
{
    // Event when coin enters collider
    public CEventPlayer_ReachedCoin()
    { }
}

/// <summary>
/// Coins from an in-app purchase use their own event, kept apart from CEventPlayer_AddCoin.
/// </summary>
public class CEventPlayer_IAPAddCoin : CEvent
{
    public CEventPlayer_IAPAddCoin(int coinValue)
    {
        m_CoinValue = coinValue;
    }

    public int m_CoinValue { get; private set; }
}

public class CEventPlayer_TouchScreen : CEvent
{
    // Touch screen
    public CEventPlayer_TouchScreen()
    { }
}

public class CEventPlayer_TouchReleased : CEvent
{
    // Touch released
    public CEventPlayer_TouchReleased()
    { }
}

public class CEventPlayer_BuyDiscountIAP : CEvent
{
    public CEventPlayer_BuyDiscountIAP()
    { }
}

public class CEventPlayer_VolumeChanged : CEvent
{
    public CEventPlayer_VolumeChanged()
    { }
}

public class CEventPlayer_EvaluateNoUIMode : CEvent
{
    // Evaluate no UI mode
    public CEventPlayer_EvaluateNoUIMode()
    { }
}
public class CEventPlayer_SignedInGameCenter : CEvent
{
    // Toggles UI state of Game Center login screens and objects
    public CEventPlayer_SignedInGameCenter(string playerName)
    {
        m_PlayerName = playerName;
    }
    public string m_PlayerName { get; private set; }
}

public class CEventPlayer_SignedOutGameCenter : CEvent
{
    // Event when sign out of game center.
    public CEventPlayer_SignedOutGameCenter()
    { }
}

public class CEventPlayer_PurchasedIAP : CEvent
{
    // Event when player purchased IAP
    public CEventPlayer_PurchasedIAP(int IAPIndex)
    {
        m_IAPIndex = IAPIndex;
    }
    public int m_IAPIndex { get; private set; }
}

/// <summary>
/// The channel index picks which kind of purchase the screen opens for.
/// </summary>
public class CEventPlayer_OpenIAPScreen : CEvent
{
    // Event when player clicks open IAP screen
    // Require to know which type of IAP enables access
    public CEventPlayer_OpenIAPScreen(int IAPChannelIndex)
    {
        m_IAPChannelIndex = IAPChannelIndex;
    }
    public int m_IAPChannelIndex { get; private set; }
}

public class CEventPlayer_OpenCatManagerScreen : CEvent
{
    // Event Opening Cat Manager Screen. 
    // Cat Manager Screen is for renaming cat.
    public CEventPlayer_OpenCatManagerScreen()
    { }
}

public class CEventPlayer_ScrollToUnlockRoom : CEvent
{
    // Event Scrolling to a unlock room.
    public CEventPlayer_ScrollToUnlockRoom(int RoomIndex)
    {
        m_RoomIndex = RoomIndex;
    }
    public int m_RoomIndex { get; private set; }
}

public class CEventPlayer_CatMeowSFXPlayed : CEvent
{
    // Event when cat meow sound is played
    public CEventPlayer_CatMeowSFXPlayed()
    { }
}

public class CEventPlayer_ActivateSwapCatButton : CEvent
{
    // Event activate Swap Cat Button
    public CEventPlayer_ActivateSwapCatButton(int CatIndex)
    {
        m_CatIndex = CatIndex;
    }
    public int m_CatIndex { get; private set; }
}

public class CEventPlayer_CancelSwapCatButton : CEvent
{
    // Event cancel Swap Cat Button
    public CEventPlayer_CancelSwapCatButton()
    { }
}

public class CEventPlayer_ActivatePlaceCatButton : CEvent
{
    // Event activate Place Cat Button
    public CEventPlayer_ActivatePlaceCatButton(int CatIndex)
    {
        m_CatIndex = CatIndex;
    }
    public int m_CatIndex { get; private set; }
}

public class CEventPlayer_ActivateAbandonCatButton : CEvent
{
    // Event activate Abandon Cat Button
    public CEventPlayer_ActivateAbandonCatButton(int CatIndex)
    {
        m_CatIndex = CatIndex;
    }
    public int m_CatIndex { get; private set; }
}

public class CEventPlayer_ActivateAdoptCatButton : CEvent
{
    // Event activate Adopt Cat Button
    public CEventPlayer_ActivateAdoptCatButton(int CatIndex)
    {
        m_CatIndex = CatIndex;
    }
    public int m_CatIndex { get; private set; }
}

public class CEventPlayer_ActivateWatchAdScreen : CEvent
{
    // Event activate Watch Ad Screen
    public CEventPlayer_ActivateWatchAdScreen(int AdIndex)
    {
        m_AdIndex = AdIndex;
    }
    public int m_AdIndex { get; private set; }
}

public class CEventPlayer_ActivateChangeRoomBar : CEvent
{
    // Event activate Change Room Bar
    public CEventPlayer_ActivateChangeRoomBar()
    { }
}

public class CEventPlayer_ActivateScreenshotDisplayScreen : CEvent
{
    // Event activate Screenshot Display Screen
    public CEventPlayer_ActivateScreenshotDisplayScreen(string ImagePath)
    {
        m_ImagePath = ImagePath;
    }
    public string m_ImagePath { get; private set; }
}

public class CEventPlayer_CloseRandomEventScreen : CEvent
{
    // Event close Random Event Screen
    public CEventPlayer_CloseRandomEventScreen()
    { }
}

public class CEventPlayer_WaitForKeyboardInput : CEvent
{
    // Event wait for keyboard input
    public CEventPlayer_WaitForKeyboardInput(string Text)
    {
        m_Text = Text;
    }
    public string m_Text { get; private set; }
}

public class CEventPlayer_ActivateDailyReward : CEvent
{
    // Event activate daily reward
    public CEventPlayer_ActivateDailyReward()
    { }
}

public class CEventPlayer_RefreshCatAdopt : CEvent
{
    // Event refresh cat adopt
    public CEventPlayer_RefreshCatAdopt()
    { }
}


public class CEventPlayer_ActivateSettingScreen : CEvent
{
    // Event Activate Setting Screen
    public CEventPlayer_ActivateSettingScreen()
    { }
}

public class CEventPlayer_ClaimBonusChest : CEvent
{
    // Event Claim Bonus Chest
    public CEventPlayer_ClaimBonusChest()
    { }
}

public class CEventPlayer_LevelUp : CEvent
{
    // Event player level up
    public CEventPlayer_LevelUp()
    { }
}

public class CEventPlayer_UpdateCursorVisibility : CEvent
{
    // Event update cursor visibility
    public CEventPlayer_UpdateCursorVisibility()
    { }
}

public class CEventPlayer_InventoryScrollAtItem : CEvent
{
    // Event inventory scroll at item
    public CEventPlayer_InventoryScrollAtItem(int Index)
    {
        m_Index = Index;
    }
    public int m_Index { get; private set; }
}
public class CEventPlayer_OnAddItem : CEvent
{
    // Event when item is added
    public CEventPlayer_OnAddItem(int Index)
    {
        m_Index = Index;
    }
    public int m_Index { get; private set; }
}

public class CEventPlayer_ClickedInventoryTopButton : CEvent
{
    // When inventory top button is clicked
    public CEventPlayer_ClickedInventoryTopButton(int Index)
    {
        m_Index = Index;
    }
    public int m_Index { get; private set; }
}

/// <summary>
/// Holds a prize index and two further indices that the screen uses; their meaning is not set here.
/// </summary>
public class CEventPlayer_ActivateCollectedDailyRewardScreen : CEvent
{
    // Activate screen calling CollectedDailyRewardScreen
    public CEventPlayer_ActivateCollectedDailyRewardScreen(int PrizeIndex, int Index01, int Index02)
    {
        m_PrizeIndex = PrizeIndex;
        m_Index01 = Index01;
        m_Index02 = Index02;
    }
    public int m_PrizeIndex { get; private set; }
    public int m_Index01 { get; private set; }
    public int m_Index02 { get; private set; }
}

public class CEventPlayer_WatchAds : CEvent
{
    public CEventPlayer_WatchAds(int AdsIndex)
    {
        m_AdsIndex = AdsIndex;
    }
    public int m_AdsIndex { get; private set; }
}

public class CEventPlayer_WatchAdsAppodeal : CEvent
{
    public CEventPlayer_WatchAdsAppodeal()
    { }
}

public class CEventPlayer_WatchAdsAppodealFinished : CEvent
{
    public CEventPlayer_WatchAdsAppodealFinished()
    { }
}

public class CEventPlayer_BuyDiscountedItem : CEvent
{
    public CEventPlayer_BuyDiscountedItem(int InventoryIndex, int ItemIndex)
    {
        m_InventoryIndex = InventoryIndex;
        m_ItemIndex = ItemIndex;
    }
    public int m_InventoryIndex { get; private set; }
    public int m_ItemIndex { get; private set; }
}

public class CEventPlayer_ActivateCreditScreen : CEvent
{
    // Event Activate Credit Screen
    public CEventPlayer_ActivateCreditScreen()
    { }
}

public class CEventPlayer_ActivateResetScreen : CEvent
{
    // Event Activate Reset Screen
    public CEventPlayer_ActivateResetScreen()
    { }
}

public class CEventPlayer_ActivateLanguageScreen : CEvent
{
    // Event Activate Language Screen
    public CEventPlayer_ActivateLanguageScreen()
    { }
}

public class CEventPlayer_MiniGameBalancingTouchSushi : CEvent
{
    // Event balancing mini game touches sushi
    public CEventPlayer_MiniGameBalancingTouchSushi()
    { }
}

public class CEventPlayer_MiniGameKarateBreakBoard : CEvent
{
    // Event karate mini game breaks board
    public CEventPlayer_MiniGameKarateBreakBoard()
    { }
}
