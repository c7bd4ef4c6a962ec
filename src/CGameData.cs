/*
 * Holds a serializable snapshot of the player's progress and moves it in two directions.
 * PropagateLoadData reads the loaded CSaveLoad.m_SavedGame and mirrors its fields into this
 * object. It then hands the values on to the running game, partly as CEventManager events and
 * partly by writing CPlayerData directly. SaveGameData goes the other way: it copies the live
 * values from CPlayerData and CCosmeticInventoryData into the same fields and then calls
 * CSaveLoad.Save. Both paths copy into the fields through SetLoadData, so a null reference source
 * never replaces a field that already holds a value.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CGameData {
	/// <summary>
	/// Set by the first constructor call only; later instances leave it pointing at the first
	/// object.
	/// </summary>
	public static CGameData instance;
	public CGameData(){
		if (instance == null) {
			instance = this;
		}
	}


	/// <summary>
	/// Field names match those on CSaveLoad.m_SavedGame and on CPlayerData. A new saved value needs
	/// a field here, a line in both copy methods, and a matching member on the saved game.
	/// </summary>
	private List<CatData> m_CatDataList;
	private int m_CurrentCatIndex;
	private int m_Coin;
	private int m_Gem;

	/// <summary>
	/// Loaded and saved as a whole list, with no per-item checks here.
	/// </summary>
	private List<int> m_RandomEventChanceList;


	private int m_CurrentRoomIndex;
	/// <summary>
	/// Kept alongside m_RoomUnlockedAmount; on load, each true flag triggers
	/// CPlayerData.SetUnlockRoom with index 1 or 2.
	/// </summary>
	private bool m_HasUnlockedRoom2, m_HasUnlockedRoom3;
	private int m_RoomUnlockedAmount;
	private int m_ShopRollAmount;

	private int m_BoxScaleLevel;
	public int ShopLevel{
		get{
			return m_ShopLevel;
		}
	}
	private List<int> m_ItemCompletedAmountList;
	private int m_AbandonCatStoredIndex;
	private int m_CatAdoptTextureIndex, m_CatAdoptEyeTextureIndex;

	private int m_TutorialIndex;
	private int m_TutorialItemGetIndex, m_TutorialItemSetGetIndex;

	/// <summary>
	/// Stored as strings and handed to CPlayerData.SetIAPCode under codes 1, 2 and 3, in this
	/// order.
	/// </summary>
	private string m_UnlockAllCosmetic, m_UnlockAllItem, m_UnlockAllCosmeticItem;

	private float m_MusicVolumeDecrease, m_SoundVolumeDecrease;
	private bool m_IsCursorOff, m_IsPhotoOn;

	private bool m_HasVoted;

	/// <summary>
	/// Held as double and passed through unchanged in both directions, with no conversion here.
	/// </summary>
	private double m_BonusChestTime, m_DailyRewardTime;
	private bool m_HasClaimedBonusChest, m_HasClaimedDailyReward;
	private double m_CatAdoptTime;
	private bool m_HasAdoptedCat;
	private int m_CurrentRewardDay, m_CurrentRewardMonth;

	private double m_KarateBestTime;

	private bool m_HasShownCrossPromo;

	private List<CInventory> m_InventoryList;

	private List<CItem> m_BoxItemList;
	/// <summary>
	/// Saved next to m_BoxItemList and loaded through its own event.
	/// </summary>
	private List<S_ItemBoxData> m_BoxItemPhysicsGameObjectList;

	private List<CItem> m_ShopItemList;

	private List<CCosmeticHead> m_CosmeticHeadList;
	private List<CCosmeticFace> m_CosmeticFaceList;
	private List<CCosmeticBody> m_CosmeticBodyList;

	/// <summary>
	/// On load it is passed whole to CPlayerData.SetPromoCodeUsed; on save it is read back from
	/// CPlayerData.m_PromoCodeUsedList.
	/// </summary>
	private List<bool> m_PromoCodeUsedList;

	private void Awake(){
		System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
	}

	private int m_ShopLevel;
	private float m_LoadTimer;
	private bool m_GameLoaded;

	/// <summary>
	/// Needs CSaveLoad.m_SavedGame to be loaded first, since every line dereferences it.
	/// </summary>
	public void PropagateLoadData(){
		// This first block only refreshes this object's fields, so a later SaveGameData starts
		// from the loaded state.
		SetLoadData<List<CatData>> (ref m_CatDataList, CSaveLoad.m_SavedGame.m_CatDataList);
		SetLoadData<int> (ref m_CurrentCatIndex, CSaveLoad.m_SavedGame.m_CurrentCatIndex);

		SetLoadData<List<CInventory>> (ref m_InventoryList, CSaveLoad.m_SavedGame.m_InventoryList);

		SetLoadData<List<CItem>> (ref m_BoxItemList, CSaveLoad.m_SavedGame.m_BoxItemList);
		SetLoadData<List<S_ItemBoxData>> (ref m_BoxItemPhysicsGameObjectList, CSaveLoad.m_SavedGame.m_BoxItemPhysicsGameObjectList);

		SetLoadData<List<CItem>> (ref m_ShopItemList, CSaveLoad.m_SavedGame.m_ShopItemList);


		SetLoadData<List<CCosmeticHead>> (ref m_CosmeticHeadList, CSaveLoad.m_SavedGame.m_CosmeticHeadList);
		SetLoadData<List<CCosmeticFace>> (ref m_CosmeticFaceList, CSaveLoad.m_SavedGame.m_CosmeticFaceList);
		SetLoadData<List<CCosmeticBody>> (ref m_CosmeticBodyList, CSaveLoad.m_SavedGame.m_CosmeticBodyList);


		SetLoadData<int> (ref m_CurrentRoomIndex, CSaveLoad.m_SavedGame.m_CurrentRoomIndex);
		SetLoadData<int> (ref m_RoomUnlockedAmount, CSaveLoad.m_SavedGame.m_RoomUnlockedAmount);
		SetLoadData<int> (ref m_ShopRollAmount, CSaveLoad.m_SavedGame.m_ShopRollAmount);
		SetLoadData<double> (ref m_BonusChestTime, CSaveLoad.m_SavedGame.m_BonusChestTime);
		SetLoadData<double> (ref m_DailyRewardTime, CSaveLoad.m_SavedGame.m_DailyRewardTime);
		SetLoadData<bool> (ref m_HasClaimedBonusChest, CSaveLoad.m_SavedGame.m_HasClaimedBonusChest);
		SetLoadData<bool> (ref m_HasClaimedDailyReward, CSaveLoad.m_SavedGame.m_HasClaimedDailyReward);
		SetLoadData<int> (ref m_BoxScaleLevel, CSaveLoad.m_SavedGame.m_BoxScaleLevel);
		SetLoadData<List<int>> (ref m_ItemCompletedAmountList, CSaveLoad.m_SavedGame.m_ItemCompletedAmountList);
		SetLoadData<int> (ref m_AbandonCatStoredIndex, CSaveLoad.m_SavedGame.m_AbandonCatStoredIndex);
		SetLoadData<int> (ref m_CurrentRewardDay, CSaveLoad.m_SavedGame.m_CurrentRewardDay);
		SetLoadData<int> (ref m_CurrentRewardMonth, CSaveLoad.m_SavedGame.m_CurrentRewardMonth);
		SetLoadData<double> (ref m_CatAdoptTime, CSaveLoad.m_SavedGame.m_CatAdoptTime);
		SetLoadData<bool> (ref m_HasAdoptedCat, CSaveLoad.m_SavedGame.m_HasAdoptedCat);
		SetLoadData<int> (ref m_CatAdoptTextureIndex, CSaveLoad.m_SavedGame.m_CatAdoptTextureIndex);
		SetLoadData<int> (ref m_CatAdoptEyeTextureIndex, CSaveLoad.m_SavedGame.m_CatAdoptEyeTextureIndex);
		SetLoadData<bool> (ref m_HasUnlockedRoom2, CSaveLoad.m_SavedGame.m_HasUnlockedRoom2);
		SetLoadData<bool> (ref m_HasUnlockedRoom3, CSaveLoad.m_SavedGame.m_HasUnlockedRoom3);

		SetLoadData<List<int>> (ref m_RandomEventChanceList, CSaveLoad.m_SavedGame.m_RandomEventChanceList);
		SetLoadData<int> (ref m_TutorialIndex, CSaveLoad.m_SavedGame.m_TutorialIndex);
		SetLoadData<int> (ref m_TutorialItemGetIndex, CSaveLoad.m_SavedGame.m_TutorialItemGetIndex);
		SetLoadData<int> (ref m_TutorialItemSetGetIndex, CSaveLoad.m_SavedGame.m_TutorialItemSetGetIndex);
		SetLoadData<float> (ref m_MusicVolumeDecrease, CSaveLoad.m_SavedGame.m_MusicVolumeDecrease);
		SetLoadData<float> (ref m_SoundVolumeDecrease, CSaveLoad.m_SavedGame.m_SoundVolumeDecrease);
		SetLoadData<bool> (ref m_IsCursorOff, CSaveLoad.m_SavedGame.m_IsCursorOff);
		SetLoadData<bool> (ref m_IsPhotoOn, CSaveLoad.m_SavedGame.m_IsPhotoOn);

		SetLoadData<List<bool>>(ref m_PromoCodeUsedList, CSaveLoad.m_SavedGame.m_PromoCodeUsedList);

		SetLoadData<string>(ref m_UnlockAllCosmetic, CSaveLoad.m_SavedGame.m_UnlockAllCosmetic);
		SetLoadData<string>(ref m_UnlockAllItem, CSaveLoad.m_SavedGame.m_UnlockAllItem);
		SetLoadData<string>(ref m_UnlockAllCosmeticItem, CSaveLoad.m_SavedGame.m_UnlockAllCosmeticItem);


		SetLoadData<double>(ref m_KarateBestTime, CSaveLoad.m_SavedGame.m_KarateBestTime);

		SetLoadData<bool> (ref m_HasVoted, CSaveLoad.m_SavedGame.m_HasVoted);

		SetLoadData<bool>(ref m_HasShownCrossPromo, CSaveLoad.m_SavedGame.m_HasShownCrossPromo);


		// Cat data, coin, gem, inventory, box items, shop items and cosmetics reach the game only
		// as events. Unlike the other values, m_Coin and m_Gem are not copied into this object
		// here.
		CEventManager.QueueEvent( new CEventPlayer_LoadCatData( CSaveLoad.m_SavedGame.m_CatDataList, CSaveLoad.m_SavedGame.m_CurrentCatIndex ) );
		CEventManager.QueueEvent( new CEventPlayer_SetCoin( CSaveLoad.m_SavedGame.m_Coin ) );
		CEventManager.QueueEvent( new CEventPlayer_SetGem( CSaveLoad.m_SavedGame.m_Gem ) );
		CEventManager.QueueEvent( new CEventPlayer_LoadInventoryData( CSaveLoad.m_SavedGame.m_InventoryList ) );

		CEventManager.QueueEvent( new CEventPlayer_LoadBoxItemListData( CSaveLoad.m_SavedGame.m_BoxItemList ) );
		CEventManager.QueueEvent( new CEventPlayer_LoadBoxItemPhysicsGameObjectList( CSaveLoad.m_SavedGame.m_BoxItemPhysicsGameObjectList ) );

		CEventManager.QueueEvent( new CEventPlayer_LoadShopItemListData( CSaveLoad.m_SavedGame.m_ShopItemList ) );

		// The three cosmetic lists travel together in one event, in head, face, body order.
		CEventManager.QueueEvent (new CEventPlayer_LoadCosmeticItemListData(CSaveLoad.m_SavedGame.m_CosmeticHeadList, 
			CSaveLoad.m_SavedGame.m_CosmeticFaceList, 
			CSaveLoad.m_SavedGame.m_CosmeticBodyList));


		// From here on, values are written straight into CPlayerData through its setters or public
		// members. These lines read the saved game again rather than the fields set above. So a
		// null list in the save reaches CPlayerData as null, even where SetLoadData kept an older
		// field value.
		CPlayerData.SetCurrentRoomIndex (CSaveLoad.m_SavedGame.m_CurrentRoomIndex);
		CPlayerData.SetRoomUnlockedAmount (CSaveLoad.m_SavedGame.m_RoomUnlockedAmount);
		CPlayerData.m_ShopRollAmount = CSaveLoad.m_SavedGame.m_ShopRollAmount;

		CPlayerData.BonusChestTime = CSaveLoad.m_SavedGame.m_BonusChestTime;
		CPlayerData.DailyRewardTime = CSaveLoad.m_SavedGame.m_DailyRewardTime;

		CPlayerData.SetHasClaimedBonusChest (CSaveLoad.m_SavedGame.m_HasClaimedBonusChest);
		CPlayerData.SetHasClaimedDailyReward (CSaveLoad.m_SavedGame.m_HasClaimedDailyReward);

		CPlayerData.SetBoxScaleLevel (CSaveLoad.m_SavedGame.m_BoxScaleLevel);
		CPlayerData.m_ItemCompletedAmountList = CSaveLoad.m_SavedGame.m_ItemCompletedAmountList;
		CPlayerData.m_AbandonCatStoredIndex = CSaveLoad.m_SavedGame.m_AbandonCatStoredIndex;
		CPlayerData.m_CurrentRewardDay = CSaveLoad.m_SavedGame.m_CurrentRewardDay;
		CPlayerData.SetCurrentRewardMonth (CSaveLoad.m_SavedGame.m_CurrentRewardMonth);

		CPlayerData.CatAdoptTime = CSaveLoad.m_SavedGame.m_CatAdoptTime;
		CPlayerData.HasAdoptedCat = CSaveLoad.m_SavedGame.m_HasAdoptedCat;
		CPlayerData.CatAdoptTextureIndex = CSaveLoad.m_SavedGame.m_CatAdoptTextureIndex;
		CPlayerData.CatAdoptEyeTextureIndex = CSaveLoad.m_SavedGame.m_CatAdoptEyeTextureIndex;

		CPlayerData.m_RandomEventChanceList = CSaveLoad.m_SavedGame.m_RandomEventChanceList;

		CPlayerData.m_TutorialIndex = CSaveLoad.m_SavedGame.m_TutorialIndex;
		CPlayerData.m_TutorialItemGetIndex = CSaveLoad.m_SavedGame.m_TutorialItemGetIndex;
		CPlayerData.m_TutorialItemSetGetIndex = CSaveLoad.m_SavedGame.m_TutorialItemSetGetIndex;
		CPlayerData.m_MusicVolumeDecrease = CSaveLoad.m_SavedGame.m_MusicVolumeDecrease;
		CPlayerData.m_SoundVolumeDecrease = CSaveLoad.m_SavedGame.m_SoundVolumeDecrease;
		CPlayerData.m_IsCursorOff = CSaveLoad.m_SavedGame.m_IsCursorOff;
		CPlayerData.m_IsPhotoOn = CSaveLoad.m_SavedGame.m_IsPhotoOn;

		CPlayerData.SetPromoCodeUsed( CSaveLoad.m_SavedGame.m_PromoCodeUsedList );

		CPlayerData.SetIAPCode (1, CSaveLoad.m_SavedGame.m_UnlockAllCosmetic);
		CPlayerData.SetIAPCode (2, CSaveLoad.m_SavedGame.m_UnlockAllItem);
		CPlayerData.SetIAPCode (3, CSaveLoad.m_SavedGame.m_UnlockAllCosmeticItem);

		CPlayerData.m_KarateBestTime = CSaveLoad.m_SavedGame.m_KarateBestTime;
		CPlayerData.m_HasVoted = CSaveLoad.m_SavedGame.m_HasVoted;

		CPlayerData.m_HasShownCrossPromo = CSaveLoad.m_SavedGame.m_HasShownCrossPromo;

		// The room flags add unlocks on top of the SetRoomUnlockedAmount call made earlier; a
		// false flag makes no call.
		if (CSaveLoad.m_SavedGame.m_HasUnlockedRoom2 == true) {
			CPlayerData.SetUnlockRoom (1);
		}
		if (CSaveLoad.m_SavedGame.m_HasUnlockedRoom3 == true) {
			CPlayerData.SetUnlockRoom (2);
		}
	}

	/// <summary>
	/// Assigns loadData unless it is null. For int, float, double and bool the check never fails,
	/// so those always copy; for lists and strings, a null source leaves data as it was. Example: a
	/// saved m_ShopItemList of null keeps the current m_ShopItemList, while a saved m_TutorialIndex
	/// of 0 still overwrites. Lists are assigned by reference, so the field and the source then
	/// share one list object.
	/// </summary>
	public void SetLoadData<T>(ref T data, T loadData){
		if (loadData != null) {
			data = loadData;
		}
	}

	/// <summary>
	/// Fills the fields from the live game state and only then calls CSaveLoad.Save, so the write
	/// sees this call's values. Cosmetic lists come from CCosmeticInventoryData; everything else
	/// comes from CPlayerData.
	/// </summary>
	public void SaveGameData(){
		SetLoadData<List<CatData>>(ref m_CatDataList, CPlayerData.CatDataList);
		SetLoadData<int>(ref m_CurrentCatIndex, CPlayerData.CurrentCatIndex);
		// Coin and gem are saved from CPlayerData here, although loading sends them out by event
		// straight from the saved game rather than through these fields.
		SetLoadData<int>(ref m_Coin, CPlayerData.CoinAmount);
		SetLoadData<int>(ref m_Gem, CPlayerData.GemAmount);
		SetLoadData<List<CInventory>>(ref m_InventoryList, CPlayerData.InventoryList);
		SetLoadData<List<CItem>>(ref m_ShopItemList, CPlayerData.ShopItemList);

		SetLoadData<List<CCosmeticHead>>(ref m_CosmeticHeadList, CCosmeticInventoryData.m_CosmeticHeadList);
		SetLoadData<List<CCosmeticFace>>(ref m_CosmeticFaceList, CCosmeticInventoryData.m_CosmeticFaceList);
		SetLoadData<List<CCosmeticBody>>(ref m_CosmeticBodyList, CCosmeticInventoryData.m_CosmeticBodyList);

		SetLoadData<int>(ref m_CurrentRoomIndex, CPlayerData.CurrentRoomIndex);
		SetLoadData<int>(ref m_RoomUnlockedAmount, CPlayerData.m_RoomUnlockedAmount);
		SetLoadData<int>(ref m_ShopRollAmount, CPlayerData.m_ShopRollAmount);
		SetLoadData<double>(ref m_BonusChestTime, CPlayerData.BonusChestTime);
		SetLoadData<double>(ref m_DailyRewardTime, CPlayerData.DailyRewardTime);
		SetLoadData<bool>(ref m_HasClaimedBonusChest, CPlayerData.HasClaimedBonusChest);
		SetLoadData<bool>(ref m_HasClaimedDailyReward, CPlayerData.HasClaimedDailyReward);
		SetLoadData<int>(ref m_BoxScaleLevel, CPlayerData.BoxScaleLevel);
		SetLoadData<List<int>>(ref m_ItemCompletedAmountList, CPlayerData.m_ItemCompletedAmountList);
		SetLoadData<int>(ref m_AbandonCatStoredIndex, CPlayerData.m_AbandonCatStoredIndex);
		SetLoadData<int>(ref m_CurrentRewardDay, CPlayerData.m_CurrentRewardDay);
		SetLoadData<int>(ref m_CurrentRewardMonth, CPlayerData.CurrentRewardMonth);
		SetLoadData<double>(ref m_CatAdoptTime, CPlayerData.CatAdoptTime);
		SetLoadData<bool>(ref m_HasAdoptedCat, CPlayerData.HasAdoptedCat);
		SetLoadData<int>(ref m_CatAdoptTextureIndex, CPlayerData.CatAdoptTextureIndex);
		SetLoadData<int>(ref m_CatAdoptEyeTextureIndex, CPlayerData.CatAdoptEyeTextureIndex);
		// Room flags are saved as read from CPlayerData, and loading turns them back into
		// SetUnlockRoom calls.
		SetLoadData<bool>(ref m_HasUnlockedRoom2, CPlayerData.HasUnlockedRoom2);
		SetLoadData<bool>(ref m_HasUnlockedRoom3, CPlayerData.HasUnlockedRoom3);

		SetLoadData<List<int>>(ref m_RandomEventChanceList, CPlayerData.m_RandomEventChanceList);
		SetLoadData<int>(ref m_TutorialIndex, CPlayerData.m_TutorialIndex);
		SetLoadData<int>(ref m_TutorialItemGetIndex, CPlayerData.m_TutorialItemGetIndex);
		SetLoadData<int>(ref m_TutorialItemSetGetIndex, CPlayerData.m_TutorialItemSetGetIndex);
		SetLoadData<float>(ref m_MusicVolumeDecrease, CPlayerData.m_MusicVolumeDecrease);
		SetLoadData<float>(ref m_SoundVolumeDecrease, CPlayerData.m_SoundVolumeDecrease);
		SetLoadData<bool>(ref m_IsCursorOff, CPlayerData.m_IsCursorOff);
		SetLoadData<bool>(ref m_IsPhotoOn, CPlayerData.m_IsPhotoOn);

		SetLoadData<List<bool>>(ref m_PromoCodeUsedList, CPlayerData.m_PromoCodeUsedList);

		SetLoadData<string>(ref m_UnlockAllCosmetic, CPlayerData.UnlockAllCosmetic);
		SetLoadData<string>(ref m_UnlockAllItem, CPlayerData.UnlockAllItem);
		SetLoadData<string>(ref m_UnlockAllCosmeticItem, CPlayerData.UnlockAllCosmeticItem);

		SetLoadData<double>(ref m_KarateBestTime, CPlayerData.m_KarateBestTime);

		SetLoadData<bool>(ref m_HasVoted, CPlayerData.m_HasVoted);

		SetLoadData<bool>(ref m_HasShownCrossPromo, CPlayerData.m_HasShownCrossPromo);

		SetLoadData<List<CItem>>(ref m_BoxItemList, CPlayerData.BoxItemList);
		SetLoadData<List<S_ItemBoxData>>(ref m_BoxItemPhysicsGameObjectList, CPlayerData.BoxItemPhysicsGameObjectList);

		// Runs after every field above is set, so any value added to the save must be copied
		// before this line.
		CSaveLoad.Save ();
	}
}
