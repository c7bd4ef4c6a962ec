/*
 * Runs a shop slot machine. Inventory arrives by event and is sorted into rarity lists, and the
 * shop list is either drawn and shuffled from those lists or restored from player data. That list
 * is then laid out as a row of UI items that wraps around. Taps go through RollSlotMachine, which
 * steps between idle, rolling and result states using m_StartRoll and m_IsGettingItem. The stop
 * event hands back the won item, which is paid for, granted and removed from the shop. A
 * three-minute timer, checked every frame, lets the next reload rebuild the shop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using I2.Loc;

public class SlotMachine : MonoBehaviour {
	public Text m_Text;
	public Text m_RarityText;
	public Text m_ItemNameText;
	public Text m_ShopRefreshText;
	public Text m_RollCostText;
	public ParticleSystem m_ItemObtainedFX;

	public GameObject m_StarGrp;
	public GameObject m_StarFullGrp;
	/// <summary>
	/// Filled from m_StarFullGrp's children in hierarchy order; DisplayStar lights them from the
	/// front.
	/// </summary>
	private List<GameObject> m_StarGrpList = new List<GameObject>();

	public GameObject m_TapStartText;
	public GameObject m_TapStopText;
	public GameObject m_TapTextBG;

	public List<EProp> m_ItemPropList;
	public List<GameObject> m_ItemGameObjectList;

	private bool m_StartRoll;
	private bool m_IsGettingItem;
	private int m_CurrentIndex;

	private float m_SwapItemTimer;
	private float m_SwapItemTimerMax;

	private EProp m_ItemPropSelected;

	public EProp m_Prop;
	public int m_RollAmount;
	public int m_RollAmountMax;
	public int m_CoinNeeded;
	private int m_BaseCoinNeeded = 100;

	private bool m_CanResetItem;
	/// <summary>
	/// Seconds between shop refreshes, so a full timer shows as 3:00.
	/// </summary>
	private float m_RefreshShopTimeMax = 180f;
	public GameObject m_SoldOutSign;

	public GameObject m_UI_ItemGrp;
	public List<GameObject> m_UI_ItemGrpList;

	/// <summary>
	/// Holds the same item background objects as m_UI_ItemGrpList, index for index; entries past
	/// the shop item count are the wrap-around copies.
	/// </summary>
	public List<GameObject> s_UI_ItemList;
	private float m_ScrollItemOffsetX = 0.75f;

	public List<CInventory> m_InventoryList = new List<CInventory>();

	public List<CItem> m_CommonItemList = new List<CItem>();
	public List<CItem> m_UncommonItemList = new List<CItem>();
	public List<CItem> m_RareItemList = new List<CItem>();
	public List<CItem> m_LegendaryItemList = new List<CItem>();

	public List<CItem> m_ShopItemList = new List<CItem>();

	// Use this for initialization
	void Start () {
		m_SwapItemTimerMax = 0.05f;

		SetItemTextVisibility(false);
		m_SoldOutSign.SetActive(false);

		for(int i = 0; i < m_StarFullGrp.transform.childCount; i++)
		{
			m_StarGrpList.Add(m_StarFullGrp.transform.GetChild(i).gameObject);
		}

		HideStar();
	}

	// Update is called once per frame
	void Update () {
		EvaluateRefreshTimer();
	}

	private void SetItemTextVisibility(bool isVisible)
	{
		m_RarityText.enabled = isVisible;
		m_ItemNameText.enabled = isVisible;
	}

	private void RandomizeShopItem()
	{
		// The shop size grows with the shop level, three items more than the level.
		int itemAmountNeeded = CPlayerData.ShopLevel + 3;

		List<CItem> tempItemList = new List<CItem>();
		m_ShopItemList.Clear();

		int rng = UnityEngine.Random.Range(0, 10000);
		// These locals point to the same lists as the rarity fields, so each RemoveAt below also
		// removes the picked item from the field.
		List<CItem> tempCommonList = m_CommonItemList;
		List<CItem> tempUncommonList = m_UncommonItemList;
		List<CItem> tempRareList = m_RareItemList;
		List<CItem> tempLegendaryList = m_LegendaryItemList;

		// Get All Needed Item, Common: 6, Uncommon: 3, Rare and Higher: Rest
		for(int i = 0; i < itemAmountNeeded; i++)
		{
			rng = UnityEngine.Random.Range(0, 10000);

			// Commons
			if(i < 6)
			{
				// Slots 0 to 5 each take a random common and remove it, so no item appears twice.
				rng = UnityEngine.Random.Range(0, tempCommonList.Count);
				tempItemList.Add(tempCommonList[rng]);
				tempCommonList.RemoveAt(rng);
			}
			// Uncommon
			else if(i >= 6 && i < 9)
			{
				// Slots 6 to 8 turn the 0–9999 roll into an index by modulo: 7342 with four
				// uncommons left picks 7342 % 4 = 2. An empty pool makes the modulo throw.
				rng %= tempUncommonList.Count;
				tempItemList.Add(tempUncommonList[rng]);
				tempUncommonList.RemoveAt(rng);
			}
			else if(i >= 9)
			{
				// From slot 9 on, each slot first rolls a rarity: 0–4 gives legendary (5%), 5–69
				// gives rare (65%) and 70–99 gives uncommon (30%).
				int rarityRoll = UnityEngine.Random.Range(0, 100);
				if(rarityRoll < 5)
				{
					rng %= tempLegendaryList.Count;
					tempItemList.Add(tempLegendaryList[rng]);
					tempLegendaryList.RemoveAt(rng);
				}
				else if(rarityRoll >= 5 && rarityRoll < 70)
				{
					rng %= tempRareList.Count;
					tempItemList.Add(tempRareList[rng]);
					tempRareList.RemoveAt(rng);
				}
				else
				{
					rng %= tempUncommonList.Count;
					tempItemList.Add(tempUncommonList[rng]);
					tempUncommonList.RemoveAt(rng);
				}
			}
		}

		// Scramble the List
		int leng = tempItemList.Count;
		// The length is read once because Count shrinks; drawing random entries until none are
		// left makes m_ShopItemList a shuffled copy of the picks.
		for(int j = 0; j < leng; j++)
		{
			rng = UnityEngine.Random.Range(0, tempItemList.Count);
			m_ShopItemList.Add(tempItemList[rng]);
			tempItemList.RemoveAt(rng);
		}

		CEventManager.QueueEvent(new CEventPlayer_LoadShopItemListData(m_ShopItemList));

		// Instantiate/Reinstantiate the current shop item
		PropagateShopItem();
	}

	private void PropagateShopItem()
	{
		// Destroy old item
		for(int i = 0; i < s_UI_ItemList.Count; i++)
		{
			// Loops over s_UI_ItemList's count and also indexes m_UI_ItemGrpList, so both lists
			// must be the same length.
			Destroy(s_UI_ItemList[i].gameObject);
			Destroy(m_UI_ItemGrpList[i].gameObject);
		}

		s_UI_ItemList.Clear();
		m_UI_ItemGrpList.Clear();
		
		// The price is recalculated on every rebuild, so it follows the roll count after each win.
		SetPriceText();

		for(int i = 0; i < m_ShopItemList.Count; i++)
		{
			GameObject itemBG = Instantiate(Resources.Load("Shop_UI_Item")) as GameObject;
			itemBG.transform.parent = m_UI_ItemGrp.transform;
			// Items sit 0.75 apart in a row, so the third item (i = 2) lands at x = 1.5.
			itemBG.transform.localPosition = new Vector3(i * m_ScrollItemOffsetX, 0, 0);
			itemBG.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			m_UI_ItemGrpList.Add(itemBG);

			string itemName = m_ShopItemList[i].m_Name;
			int itemRarity = m_ShopItemList[i].m_Rarity;
			Image starImage = itemBG.transform.GetChild(0).gameObject.GetComponent<Image>();
			EvaluateStarColor(starImage, itemRarity);

			// s_UI_ItemList gains an entry for every item, as m_UI_ItemGrpList does, even when no
			// prefab exists under Resources/Item, so both lists keep the same indices.
			s_UI_ItemList.Add(itemBG);
			if(Resources.Load("Item/" + itemName) != null)
			{
				GameObject item = Instantiate(Resources.Load("Item/" + itemName)) as GameObject;
				item.transform.parent = itemBG.transform;
				item.transform.localPosition = Vector3.zero;
			}
		}

		// Add 3 more item to shop item for looping
		if(m_ShopItemList.Count > 1)
		{
			// Copies of the first three items go after the last one so the row can wrap. With two
			// items the copies repeat items 0, 1, 0; with five items they sit at x = 3.75, 4.5 and
			// 5.25.
			for(int i = 0; i < 3; i++)
			{
				// Cache index
				int idx = i % m_ShopItemList.Count;
				GameObject itemBG = Instantiate(Resources.Load("Shop_UI_Item")) as GameObject;
				itemBG.transform.parent = m_UI_ItemGrp.transform;
				itemBG.transform.localPosition = new Vector3((i+m_ShopItemList.Count) * m_ScrollItemOffsetX, 0, 0);
				itemBG.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				m_UI_ItemGrpList.Add(itemBG);

				string itemName = m_ShopItemList[idx].m_Name;
				int itemRarity = m_ShopItemList[idx].m_Rarity;
				Image starImage = itemBG.transform.GetChild(0).gameObject.GetComponent<Image>();
				EvaluateStarColor(starImage, itemRarity);

				s_UI_ItemList.Add(itemBG);
				if(Resources.Load("Item/" + itemName) != null)
				{
					GameObject item = Instantiate(Resources.Load("Item/" + itemName)) as GameObject;
					item.transform.parent = itemBG.transform;
					item.transform.localPosition = Vector3.zero;
				}
			}
		}

		EvaluateSoldOutSign();
	}

	private void EvaluateStarColor(Image image, int rarity)
	{
		// Rarities 1 to 4 map to black, green, white and red; any other value leaves the colour
		// unchanged.
		if(rarity == 1)
		{
			image.color = Color.black;
		}
		else if(rarity == 2)
		{
			image.color = Color.green;
		}
		else if(rarity == 3)
		{
			image.color = Color.white;
		}
		else if(rarity == 4)
		{
			image.color = Color.red;
		}
	}

	private void SetAllObjectHidden()
	{
		for(int i = 0; i < m_ItemGameObjectList.Count; i++)
		{
			m_ItemGameObjectList[i].SetActive(false);
		}
	}

	private void SetPriceText()
	{
		// Each roll since the last refresh adds 200 to the base of 100, so after two rolls the
		// price is 2 * 200 + 100 = 500.
		m_CoinNeeded = (CPlayerData.m_ShopRollAmount*200)+m_BaseCoinNeeded;
		m_RollCostText.text = "" + m_CoinNeeded;
	}

	private void SetStartTapText()
	{
		m_TapStartText.SetActive(true);
		m_TapStopText.SetActive(false);
		m_TapTextBG.SetActive(true);
	}

	private void SetStopTapText()
	{
		m_TapStartText.SetActive(false);
		m_TapStopText.SetActive(true);
		m_TapTextBG.SetActive(true);
	}

	private void HideTapText()
	{
		m_TapStartText.SetActive(true);
		m_TapStopText.SetActive(false);
		m_TapTextBG.SetActive(false);
	}

	void OnEnable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.AddListener<CEventPlayer_LoadInventoryData>(CPlayer_OnLoadInventory);
			CEventManager.AddListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
		}
	}

	void OnDisable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.RemoveListener<CEventPlayer_LoadInventoryData>(CPlayer_OnLoadInventory);
			CEventManager.RemoveListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
		}
	}

	private void CPlayer_OnLoadInventory(CEventPlayer_LoadInventoryData evt)
	{
		// Items are added to the rarity lists without clearing them first. Rarities outside 1 to 4
		// go into no list.
		m_InventoryList = evt.m_InventoryList; 

		// Evaluate Rarity
		if(m_InventoryList.Count > 0)
		{
			for(int a = 0; a < m_InventoryList.Count; a++)
			{
				for(int b = 0; b < m_InventoryList[a].m_ItemList.Count; b++)
				{
					CItem itemData = m_InventoryList[a].m_ItemList[b];
					if(itemData.m_Rarity == 1)
					{
						m_CommonItemList.Add(itemData);
					}
					else if(itemData.m_Rarity == 2)
					{
						m_UncommonItemList.Add(itemData);
					}
					else if(itemData.m_Rarity == 3)
					{
						m_RareItemList.Add(itemData);
					}
					else if(itemData.m_Rarity == 4)
					{
						m_LegendaryItemList.Add(itemData);
					}
				}
			}			
		}

		ReloadShop();
	}

	private void ReloadShop()
	{
		EvaluateRefreshTimer();

		StartCoroutine(DelayRandomizer());
	}

	IEnumerator DelayRandomizer()
	{
		// The shop level event is queued before the 0.2 s wait; ShopLevel and the saved list are
		// read only after the wait.
		CEventManager.QueueEvent(new CEventPlayer_SetShopLevel(7));
		yield return new WaitForSeconds(0.2f);

		// If shop is empty or the refresh time has passed, randomize
		if(CPlayerData.ShopItemList.Count == 0 || m_CanResetItem)
		{
			// The shop is rebuilt only when no saved list exists or the timer has run out. The
			// rebuild also zeroes the elapsed time and the roll count, so the price drops back to
			// 100.
			RandomizeShopItem();
			print ("Randomize");
			m_CanResetItem = false;

			// Reset the refresh timer
			CGameManager.ShopTotalTimePassed = 0;
			// Reset Roll Amount
			CPlayerData.m_ShopRollAmount = 0;
			SetPriceText();
		}
		else
		{
			m_ShopItemList = CPlayerData.ShopItemList;
			PropagateShopItem();
		}
	}

	private void EvaluateSoldOutSign()
	{
		// The shop counts as sold out with one item or none, the same "more than one" test
		// RollSlotMachine uses.
		if(m_ShopItemList.Count > 1)
		{
			m_SoldOutSign.SetActive(false);
		}
		else
		{
			m_SoldOutSign.SetActive(true);
		}
	}

	private void EvaluateRefreshTimer()
	{
		float totalTime = (float)CGameManager.ShopTotalTimePassed;

		// Example: 44.5 s elapsed leaves 135.5 s, shown as 2:15, and 175 s elapsed shows 0:05 with
		// a padding zero.
		float time = m_RefreshShopTimeMax - totalTime;

		if(!m_CanResetItem)
		{
			if(time > 0)
			{
				int minute = Mathf.FloorToInt(time / 60.0f);
				int seconds = Mathf.FloorToInt(time % 60);
				if(seconds < 10)
				{
					m_ShopRefreshText.text = "" + minute + ":0" + seconds;
				}
				else
				{
					m_ShopRefreshText.text = "" + minute + ":" + seconds;
				}
			}
			else
			{
				// After this the text stops updating, and the flag stays set until DelayRandomizer
				// rebuilds the shop.
				m_CanResetItem = true;
			}
		}
	}

	private void CPlayer_OnStopSlotMachine(CEventPlayer_StopSlotMachine evt)
	{
		// itemIndex points into the UI row, wrap-around copies included, while realItemIdx points
		// into m_ShopItemList.
		int itemIndex = evt.m_ItemIndex;
		int realItemIdx = evt.m_RealItemIndex;

		m_RollAmount++;
		CPlayerData.m_ShopRollAmount++;
		// Charges the price SetPriceText worked out when the roll began, before this roll is
		// counted.
		CEventManager.QueueEvent(new CEventPlayer_AddCoin(-m_CoinNeeded));

		int invtIndex = m_ShopItemList[realItemIdx].m_InventoryIndex;
		int itemIdx = m_ShopItemList[realItemIdx].m_ItemIndex;

		DisplayStar(m_ShopItemList[realItemIdx].m_Rarity, m_ShopItemList[realItemIdx].m_AffectionPoint, m_ShopItemList[realItemIdx].m_LastingPoint);

		// Set the obtained Item
		CPlayerData.InventoryList[invtIndex].m_ItemList[itemIdx].AddItemAmount(1);
		// Show the obtained Item text
		DisplayItemText(m_ShopItemList[realItemIdx].m_Rarity, m_ShopItemList[realItemIdx].m_Name);
		// Remove the obtained Item from the ShopItemList
		m_ShopItemList.RemoveAt(realItemIdx);

		// Every UI item receives this event, and only the entry at itemIndex becomes selected.
		CEventManager.QueueEvent(new CEventPlayer_UpdateUIItemStatus(s_UI_ItemList[itemIndex]));

		m_StartRoll = false;
		SoundManager.PlayAudio("SFX_PresentOpen", 1, 1);

		// Play GetItem FX
		m_ItemObtainedFX.Play();

		// Hide Tap Text
		HideTapText();

		if(!CPlayerData.m_HasFinishedTutorial)
		{
			CPlayerData.m_TutorialItemSetGetIndex = invtIndex;
			CPlayerData.m_TutorialItemGetIndex = itemIdx;
		}
	}

	private void UnlockAllItem()
	{
		for(int i = 0; i < m_InventoryList.Count; i++)
		{
			for(int j = 0; j < m_InventoryList[i].m_ItemList.Count; j++)
			{
				// Indexes CPlayerData.InventoryList by positions in m_InventoryList, so both lists
				// need the same layout.
				CPlayerData.InventoryList[i].m_ItemList[j].AddItemAmount(1);
			}
		}
	}

	private void DisplayStar(int rarity, float ap, float lastingPoint)
	{
		// Example: rarity 2, affection 3 and lasting 1 give floor(2 + 1.5 + 0) = 3 stars.
		int starMaximum = Mathf.FloorToInt(rarity + ap * 0.5f + (lastingPoint - 1));

		m_StarGrp.SetActive(true);

		for(int i = 0; i < m_StarGrpList.Count; i++)
		{
			if(i < starMaximum)
			{
				m_StarGrpList[i].SetActive(true);
			}
			else
			{
				// Only turns stars on; HideStar clears the ones left from an earlier result.
				break;
			}
		}
	}

	private void HideStar()
	{
		m_StarGrp.SetActive(false);

		for(int i = 0; i < m_StarGrpList.Count; i++)
		{
			m_StarGrpList[i].SetActive(false);
		}
	}

	private void DisplayItemText(int rarity, string itemName)
	{
		SetItemTextVisibility(true);
		string stringRarity = string.Empty;
		// Rarities 0 and 1 both read as Common; any other value leaves the text empty.
		if(rarity == 0)
		{
			stringRarity = "Common";
		}
		else if(rarity == 1)
		{
			stringRarity = "Common";
		}
		else if(rarity == 2)
		{
			stringRarity = "Uncommon";
		}
		else if(rarity == 3)
		{
			stringRarity = "Rare";
		}
		else if(rarity == 4)
		{
			stringRarity = "Legendary";
		}

		LocalizedString rarityString = stringRarity;

		m_RarityText.text = rarityString;
		m_ItemNameText.text = itemName;
	}

	public void RollSlotMachine()
	{
		// With neither flag set, a tap starts a roll. With only m_StartRoll set, a tap asks the
		// roll to stop. Once the stop event clears m_StartRoll, m_IsGettingItem alone means a
		// result is showing.
		if(!m_StartRoll)
		{
			if(!m_IsGettingItem)
			{
					// A shop level L allows L + 2 rolls per refresh; once they are used up, a tap
					// does nothing.
					m_RollAmountMax = CPlayerData.ShopLevel + 2;
					SetPriceText();

					if(CPlayerData.m_ShopRollAmount < m_RollAmountMax)
					{
						if(CPlayerData.CoinAmount >= m_CoinNeeded)
						{
							m_StartRoll = true;
							MusicPlayer.SFX_BuyItemWithHeart();
							CEventManager.QueueEvent(new CEventPlayer_RollSlotMachine());
							SetStopTapText();
						}
						else
						{
							print("Not enough coin, need " + (m_CoinNeeded - CPlayerData.CoinAmount) + " more coin");
							CEventManager.QueueEvent(new CEventPlayer_ActivateWatchAdScreen(4));
						}
					}
			}
			else if(m_IsGettingItem)
			{
				if(m_ShopItemList.Count > 1)
				{
					m_IsGettingItem = false;
					PropagateShopItem();
					SetItemTextVisibility(false);
					// The count sent includes the three wrap-around copies.
					CEventManager.QueueEvent(new CEventPlayer_SlotGetItem(m_UI_ItemGrpList.Count));
					HideStar();

					SetStartTapText();
				}
				else
				{
					// With one item or none left, m_IsGettingItem stays set, so later taps keep
					// landing here.
					SetItemTextVisibility(false);
					EvaluateSoldOutSign();
					HideStar();
				}
			}
		}
		else if(!m_IsGettingItem)
		{
			if(m_ShopItemList.Count > 1)
			{
				MusicPlayer.SFX_StopSlotMachine();
				m_IsGettingItem = true;
				CEventManager.QueueEvent(new CEventPlayer_SlowDownSlotMachine());
			}
		}
	}
}
