/*
 * Keeps one slot of a random-event pool. Each slot has a percent chance stored in the shared
 * CPlayerData.m_RandomEventChanceList, and that chance grows by m_AddChance each time one of the
 * slot's subscribed player events arrives. Start hides the first child and waits 0.1 seconds;
 * LoadData then restores the saved chance or seeds the list entry. GetEventIndex rolls against the
 * chance, shows the child group and resets the chance on a hit. TriggerEvent resets the chance and
 * runs the slot's own follow-up, such as closing the screen, offering a cat to adopt or setting up
 * a discounted item. OnEnable adds listeners and OnDisable removes them, both chosen by slot
 * index.
 */
using UnityEngine;
using System.Collections;

public class CRandomEvent : MonoBehaviour
{
	/// <summary>
	/// Receives the price and item position chosen by the discount slot (index 4).
	/// </summary>
	public RandomEventScreen	m_RandomEventScreenMain;
	/// <summary>
	/// Sets the position of this slot's entry in the shared chance list. It also selects which
	/// listeners OnEnable adds and which follow-up TriggerEvent runs.
	/// </summary>
	public int					m_EventIndex;
	public string				m_EventName;
 	/// <summary>
 	/// Chance restored by ResetChance after a hit or trigger. It is also used when the saved entry
 	/// is zero or less.
 	/// </summary>
 	public int					m_BaseChance;
	/// <summary>
	/// Step added per counted player event; with a base of 10 and a step of 5, three counted events
	/// give 25.
	/// </summary>
	public int					m_AddChance;
	/// <summary>
	/// Current percent chance, which GetEventIndex compares against a roll of 0 to 99. A value of
	/// 30 hits on 30 of the 100 rolls, 100 or more always hits, and 0 or less never does. The
	/// inspector value is what gets seeded into the list when no entry exists.
	/// </summary>
	public int					m_EventTriggerChance;

	/// <summary>
	/// First child, hidden at Start and shown when a roll hits.
	/// </summary>
	private GameObject			m_ChildGrp;

	/// <summary>
	/// Its first child becomes the parent of the item model spawned for the discount slot.
	/// </summary>
	public GameObject			m_ItemGrp;

	void Start ()
	{
		m_ChildGrp = transform.GetChild (0).gameObject;
		m_ChildGrp.SetActive (false);
		// LoadData runs 0.1 seconds after Start rather than inside it.
		StartCoroutine (DelayLoadData ());
	}
	
	IEnumerator DelayLoadData()
	{
		yield return new WaitForSeconds (0.1f);
		LoadData ();
	}

	void LoadData ()
	{
		// With no saved entry, the inspector chance is stored at m_EventIndex; the entries of slots
		// not loaded yet are padded as unset (zero), whatever order the slots load in.
		if (m_EventIndex >= CPlayerData.m_RandomEventChanceList.Count) {

			while (CPlayerData.m_RandomEventChanceList.Count < m_EventIndex)
				CPlayerData.m_RandomEventChanceList.Add (0);
			CPlayerData.m_RandomEventChanceList.Add (m_EventTriggerChance);
			return;
		}
		
		// A stored value above zero wins over the inspector value. Zero, as left by padding, or
		// anything below it falls back to the base chance, which is written back to the list.
		int savedChance = CPlayerData.m_RandomEventChanceList [m_EventIndex];
		if (savedChance > 0) {
			m_EventTriggerChance = savedChance;
		} else {
			ResetChance ();
		}
	}

	void AddChance ()
	{
		// Does nothing while the shared list is still empty, as before any slot has run LoadData.
		if (CPlayerData.m_RandomEventChanceList.Count <= 0)
			return;

		// The grown chance is written straight back, so the list keeps it for the next LoadData.
		m_EventTriggerChance += m_AddChance;
		CPlayerData.m_RandomEventChanceList [m_EventIndex] = m_EventTriggerChance;
	}

	void ResetChance ()
	{
		// Sets both the field and the shared entry to the base, so the stored value and the live
		// value agree.
		m_EventTriggerChance = m_BaseChance;
		CPlayerData.m_RandomEventChanceList [m_EventIndex] = m_EventTriggerChance;
	}

	public void TriggerEvent ()
	{
		// Every path starts from the base chance; indices not listed below get only this reset.
		ResetChance ();
		if (m_EventIndex == 0) {

			// Slot 0 only closes the screen once BoxScaleLevel has reached 5.
			if (CPlayerData.BoxScaleLevel >= 5) {
				CEventManager.QueueEvent (new CEventPlayer_CloseRandomEventScreen());
				ResetChance();
				return;
			}
		}else if (m_EventIndex == 3){
			EvaluateCatAdoptScreen();
		}else if (m_EventIndex == 4){
			EvaluateItemDiscountScreen();
		}else if(m_EventIndex == 6){
			// Slot 6 closes the screen once the player has voted; otherwise this method does
			// nothing more for it.
			if(CPlayerData.m_HasVoted){
				CEventManager.QueueEvent (new CEventPlayer_CloseRandomEventScreen());
				ResetChance();
				return;
			}
		}else if(m_EventIndex == 8){

			// Slot 8 queues the watch-ad screen event with the value 9, then closes this screen.
			CEventManager.QueueEvent (new CEventPlayer_ActivateWatchAdScreen(9));
			CEventManager.QueueEvent (new CEventPlayer_CloseRandomEventScreen ());
			ResetChance();
			return;
		}

	}

	public int GetEventIndex()
	{
		// Random.Range with ints excludes the upper bound, so the roll is 0 to 99.
		int 	randomChance 		= Random.Range (0, 100);
		if (m_EventTriggerChance > randomChance) {
			m_ChildGrp.SetActive(true);
			// A hit puts the chance back to base, so the next hit needs counted events again
			// unless the base alone is high enough.
			ResetChance();
			return m_EventIndex;
		}
		// -1 means no hit, and the chance is left as it was.
		return -1;
	}
	/// <summary>
	/// Finds the first empty cat slot in each unlocked room of three slots. A later room's find
	/// overwrites an earlier one, so the result comes from the last unlocked room with a free slot.
	/// For example, with slot 1 empty, room 2 unlocked and slot 4 empty, the result is 4.
	/// </summary>
	void EvaluateCatAdoptScreen()
	{
		if (CPlayerData.HasAdoptedCat) {
			CEventManager.QueueEvent (new CEventPlayer_CloseRandomEventScreen() );
			ResetChance();
			return;
		}

		int 	adoptPanelIndex 		= -1;
		for (int i = 0; i < 3; i++) {
			if(!CPlayerData.CatDataList[i].m_IsCatExists){
				adoptPanelIndex = i;
				break;
			}
		}
		for (int i = 3; i < 6; i++) {
			// Rooms 2 and 3 are each gated by their own flag, so room 3 is checked even when room
			// 2 is locked.
			if(!CPlayerData.HasUnlockedRoom2)	break;
			if(!CPlayerData.CatDataList[i].m_IsCatExists){
				adoptPanelIndex = i; break;
			}
		}
		for (int i = 6; i < 9; i++) {
			if(!CPlayerData.HasUnlockedRoom3)	break;
			if(!CPlayerData.CatDataList[i].m_IsCatExists){
				adoptPanelIndex = i; break;
			}
		}
		MonoBehaviour.print (adoptPanelIndex);
		// With no free slot in any unlocked room, only the close event is queued.
		if (adoptPanelIndex == -1) {
			CEventManager.QueueEvent (new CEventPlayer_CloseRandomEventScreen() );
			return;
		}
		// The adopt button event carries the chosen slot index and is queued before the close
		// event.
		CEventManager.QueueEvent (new CEventPlayer_ActivateAdoptCatButton (adoptPanelIndex) );
		CEventManager.QueueEvent (new CEventPlayer_CloseRandomEventScreen() );
	}

	/// <summary>
	/// Picks a random inventory and a random item in it, prices the item by rarity and spawns its
	/// model for display. It then passes the price and the item's position to the screen.
	/// </summary>
	void EvaluateItemDiscountScreen()
	{
		int 	inventoryIndex 					= 0;
		int		itemIndex						= 0;
		// Both ranges exclude their upper bound, so the indices are valid whenever the chosen
		// lists are non-empty.
		inventoryIndex = Random.Range (0, CPlayerData.InventoryList.Count);
		itemIndex = Random.Range (0, CPlayerData.InventoryList[inventoryIndex].m_ItemList.Count);

		int price = 0;
		int rarity = CPlayerData.InventoryList [inventoryIndex].m_ItemList [itemIndex].m_Rarity;
		// Rarity 1 costs 5, 2 costs 20 and 3 costs 75; rarity 4 and any other value cost 250.
		if (rarity == 1) {
			price = 5;
		}else if(rarity == 2){
			price = 20;
		}else if(rarity == 3){
			price = 75;
		}else if(rarity == 4){
			price = 250;
		}else{
			price = 250;
		}

		string itemName = CPlayerData.InventoryList[inventoryIndex].m_ItemList[itemIndex].m_Name;

		print (itemName);
		// The prefab is loaded by the item's name from the Item folder under Resources.
		GameObject itemChild 			= Instantiate (Resources.Load ("Item/" + itemName)) as GameObject;
		itemChild.transform.parent 		= m_ItemGrp.transform.GetChild (0).transform;   
		// Placed at the parent's origin and scaled by 300 on every axis.
		itemChild.transform.localPosition = new Vector3 (0, 0, 0);
		itemChild.transform.localScale 	= new Vector3 (300, 300, 300);
		// The mesh is taken from the item's second child. Reading materials gives this renderer
		// its own material instances, so the outline of 0.1 applies to this spawned copy.
		GameObject meshHolder 				= itemChild.transform.GetChild (1).gameObject;
		Renderer rend 						= meshHolder.GetComponent<Renderer> ();
		int num 							= rend.materials.Length;
		for (int i = 0; i < num; ++i) {
			rend.materials [i].SetFloat("_Outline", 0.1f);
		}

		// The cost text and the screen both receive the same price.
		CEventManager.QueueEvent (new CEventPlayer_UpdateText(ETextType.ItemCost, price.ToString()));
		m_RandomEventScreenMain.UpdateItemData (price, inventoryIndex, itemIndex);
	}

	void OnEnable()
	{
		// Skips listener changes when not playing, unless on a mobile platform. OnDisable uses the
		// same test, so adds and removes happen under the same conditions.
		if (!Application.isPlaying && !Application.isMobilePlatform)
						return;
	
		// Each slot grows its chance on its own set of player actions. OnDisable must remove
		// what is added here, even where an early-out condition has come true since.
		if (m_EventIndex == 0) {

			// At BoxScaleLevel 5 or more, slot 0 resets and adds no listeners, so its chance stays
			// at base.
			if (CPlayerData.BoxScaleLevel >= 5) {
				ResetChance();
				return;
			}

			CEventManager.AddListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
			CEventManager.AddListener<CEventPlayer_DroppedItem>(CPlayer_OnDroppedItem);
			CEventManager.AddListener<CEventPlayer_BuyItemWithGem>(CPlayer_OnBuyItemWithGem);
			CEventManager.AddListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
		} else if (m_EventIndex == 1) {

			CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.AddListener<CEventPlayer_ActivateWatchAdScreen>(CPlayer_OnActivateWatchAdScreen);
			CEventManager.AddListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.AddListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
		}else if (m_EventIndex == 2) {
			
			CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.AddListener<CEventPlayer_OpenIAPScreen>(CPlayer_OnOpenIAPScreen);
			CEventManager.AddListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.AddListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
			// Slots 2, 5 and 7 bind the gem event to the handler that counts only spends. Slot 4
			// binds it to the one that counts only gains, and slot 8 binds both.
			CEventManager.AddListener<CEventPlayer_AddGem>(CPlayer_OnPlayerReduceGem);
		}else if(m_EventIndex == 3){

			CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.AddListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.AddListener<CEventPlayer_RefreshCatAdopt>(CPlayer_OnRefreshCatAdopt);
		}else if(m_EventIndex == 4){

			CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.AddListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.AddListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
			CEventManager.AddListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
			CEventManager.AddListener<CEventPlayer_AddGem>(CPlayer_OnPlayerAddGem);
		}else if(m_EventIndex == 5){

			CEventManager.AddListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.AddListener<CEventPlayer_OpenIAPScreen>(CPlayer_OnOpenIAPScreen);
			CEventManager.AddListener<CEventPlayer_ActivateWatchAdScreen>(CPlayer_OnActivateWatchAdScreen);
			CEventManager.AddListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
			CEventManager.AddListener<CEventPlayer_AddGem>(CPlayer_OnPlayerReduceGem);
		}else if(m_EventIndex == 6){
			
			CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.AddListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.AddListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
		}else if(m_EventIndex == 7){
			
			CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.AddListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.AddListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
			CEventManager.AddListener<CEventPlayer_ActivateWatchAdScreen>(CPlayer_OnActivateWatchAdScreen);
			CEventManager.AddListener<CEventPlayer_AddGem>(CPlayer_OnPlayerReduceGem);
		}else if(m_EventIndex == 8){
			CEventManager.AddListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
			CEventManager.AddListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
			CEventManager.AddListener<CEventPlayer_AddGem>(CPlayer_OnPlayerAddGem);
			CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.AddListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.AddListener<CEventPlayer_AddGem>(CPlayer_OnPlayerReduceGem);
		}
	}

	/// <summary>
	/// Removes, slot by slot, the same listeners OnEnable adds.
	/// </summary>
	void OnDisable()
	{
		if (!Application.isPlaying && !Application.isMobilePlatform)
			return;
		
		if (m_EventIndex == 0) {

			// The level may have reached 5 since OnEnable added the listeners; they go either way.
			if (CPlayerData.BoxScaleLevel >= 5) {
				ResetChance();
			}

			CEventManager.RemoveListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
			CEventManager.RemoveListener<CEventPlayer_DroppedItem>(CPlayer_OnDroppedItem);
			CEventManager.RemoveListener<CEventPlayer_BuyItemWithGem>(CPlayer_OnBuyItemWithGem);
			CEventManager.RemoveListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
		} else if (m_EventIndex == 1) {
			
			CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.RemoveListener<CEventPlayer_ActivateWatchAdScreen>(CPlayer_OnActivateWatchAdScreen);
			CEventManager.RemoveListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.RemoveListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
		}else if (m_EventIndex == 2) {
			
			CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.RemoveListener<CEventPlayer_OpenIAPScreen>(CPlayer_OnOpenIAPScreen);
			CEventManager.RemoveListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.RemoveListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
			CEventManager.RemoveListener<CEventPlayer_AddGem>(CPlayer_OnPlayerReduceGem);
		}else if(m_EventIndex == 3){
			
			CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.RemoveListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.RemoveListener<CEventPlayer_RefreshCatAdopt>(CPlayer_OnRefreshCatAdopt);
		}else if(m_EventIndex == 4){
			
			CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.RemoveListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.RemoveListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
			CEventManager.RemoveListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
			CEventManager.RemoveListener<CEventPlayer_AddGem>(CPlayer_OnPlayerAddGem);
		}else if(m_EventIndex == 5){
			
			CEventManager.RemoveListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.RemoveListener<CEventPlayer_OpenIAPScreen>(CPlayer_OnOpenIAPScreen);
			CEventManager.RemoveListener<CEventPlayer_ActivateWatchAdScreen>(CPlayer_OnActivateWatchAdScreen);
			CEventManager.RemoveListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
			CEventManager.RemoveListener<CEventPlayer_AddGem>(CPlayer_OnPlayerReduceGem);
		}else if(m_EventIndex == 6){
			// Once the player has voted the chance is reset; the listeners go either way.
			if(CPlayerData.m_HasVoted){
				ResetChance();
			}
			
			CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.RemoveListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.RemoveListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
		}else if(m_EventIndex == 7){
			
			CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.RemoveListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.RemoveListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
			CEventManager.RemoveListener<CEventPlayer_ActivateWatchAdScreen>(CPlayer_OnActivateWatchAdScreen);
			CEventManager.RemoveListener<CEventPlayer_AddGem>(CPlayer_OnPlayerReduceGem);
		}else if(m_EventIndex == 8){
			CEventManager.RemoveListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
			CEventManager.RemoveListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);
			CEventManager.RemoveListener<CEventPlayer_AddGem>(CPlayer_OnPlayerAddGem);
			CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
			CEventManager.RemoveListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
			CEventManager.RemoveListener<CEventPlayer_AddGem>(CPlayer_OnPlayerReduceGem);
		}
	}

	/// <summary>
	/// Each handler below only grows this slot's chance; which of them fire depends on the
	/// listeners OnEnable added for the slot.
	/// </summary>
	void CPlayer_OnGameStarted(CEventPlayer_PlayerGameStarted evt)
	{
		AddChance ();
	}
	
	void CPlayer_OnStopSlotMachine(CEventPlayer_StopSlotMachine evt)
	{
		AddChance ();
	}

	void CPlayer_OnRefreshCatAdopt(CEventPlayer_RefreshCatAdopt evt)
	{
		AddChance ();
	}
	
	void CPlayer_OnDroppedItem(CEventPlayer_DroppedItem evt)
	{
		AddChance ();
	}
	
	void CPlayer_OnBuyItemWithGem(CEventPlayer_BuyItemWithGem evt)
	{
		AddChance ();
	}

	void CPlayer_OnOpenIAPScreen(CEventPlayer_OpenIAPScreen evt)
	{
		AddChance ();
	}

	void CPlayer_OnActivateWatchAdScreen(CEventPlayer_ActivateWatchAdScreen evt)
	{
		AddChance ();
	}

	void CPlayer_OnActivateDailyReward(CEventPlayer_ActivateDailyReward evt)
	{
		AddChance ();
	}

	void CPlayer_OnClaimBonusChest(CEventPlayer_ClaimBonusChest evt)
	{
		AddChance ();
	}

	void CPlayer_OnPlayerReduceGem(CEventPlayer_AddGem evt)
	{
		// Counts only gem spends: an m_GemAdd of -10 counts, while +10 or 0 does not.
		if (evt.m_GemAdd < 0) {
			AddChance();
		}
	}

	void CPlayer_OnPlayerAddGem(CEventPlayer_AddGem evt)
	{
		// Counts only gem gains: +10 counts, while -10 or 0 does not.
		if (evt.m_GemAdd > 0) {
			AddChance();
		}
	}
}
