/*
 * Spawns item prefabs loaded from Resources under "Item/" around this object's position and gives
 * each its affection and lasting points from CPlayerData's inventory. Items come either from a
 * box-list load event or, during an unfinished tutorial, from the first three items of inventory
 * 3. m_HasSpawned and the empty-list check keep both paths from spawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Game item spawner, spawns the item when called
/// </summary>
public class GameItemSpawner : MonoBehaviour
{
	/// <summary>
	/// Set by whichever path spawns first; once true, later load events are ignored.
	/// </summary>
	bool m_HasSpawned = false;

	/// <summary>
	/// Box item list, and prop to drop into box
	/// </summary>
	public List<CItem> m_BoxItemList = new List<CItem>();

	void Start()
	{
		StartCoroutine(DelayEvaluateTutorialStartItem());
	}

	/// <summary>
	/// After half a second, a load event that arrived meanwhile has already filled the list, so
	/// this path spawns the starter food only if the list is still empty, the tutorial is
	/// unfinished and its index is below 17.
	/// </summary>
	IEnumerator DelayEvaluateTutorialStartItem()
	{
		yield return new WaitForSeconds(0.5f);

		if (m_BoxItemList.Count == 0 && !CPlayerData.m_HasFinishedTutorial && CPlayerData.m_TutorialIndex < 17)
		{
			CItem lastingFoodOne = CPlayerData.InventoryList[3].m_ItemList[0];
			CItem lastingFoodTwo = CPlayerData.InventoryList[3].m_ItemList[1];
			CItem lastingFoodThree = CPlayerData.InventoryList[3].m_ItemList[2];


			m_BoxItemList.Add(lastingFoodOne);
			m_BoxItemList.Add(lastingFoodTwo);
			m_BoxItemList.Add(lastingFoodThree);
			m_HasSpawned = true;
			SpawnItem();
		}

	}

	/// <summary>
	/// Spawns the item.
	/// </summary>
	void SpawnItem()
	{
		//Get the boxItemList.Count amount before the loop runs
		var loopAmount = m_BoxItemList.Count;
		// Each prop takes its affection and lasting values from the CPlayerData inventory entry
		// found through the item's inventory and item indices, not from the CItem in this list.
		// Offsets reach up to 0.2 units on x and y, and every prefab must carry a CProp component.
		for (int i = 0; i < loopAmount; i++)
		{
			string itemPath = m_BoxItemList[i].m_Name;
			GameObject item = Instantiate(Resources.Load("Item/" + itemPath)) as GameObject;
			float randomX = Random.Range(-0.2f, 0.2f);
			float randomY = Random.Range(-0.2f, 0.2f);
			item.transform.position = this.transform.position + new Vector3(randomX, randomY, 0);
			float currentAffection = CPlayerData.InventoryList[m_BoxItemList[i].m_InventoryIndex].m_ItemList[m_BoxItemList[i].m_ItemIndex].m_AffectionPoint;
			float currentLasting = CPlayerData.InventoryList[m_BoxItemList[i].m_InventoryIndex].m_ItemList[m_BoxItemList[i].m_ItemIndex].m_LastingPoint;
			item.GetComponent<CProp>().SetPropValue(currentAffection, currentLasting);
		}
	}

	//Event Listeners
	//------------------------------
	void OnEnable()
	{
		if (Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.AddListener<CEventPlayer_LoadBoxItemListData>(CPlayer_OnLoadBoxItemList);
            CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
		}
	}

	void OnDisable()
	{
		if (Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.RemoveListener<CEventPlayer_LoadBoxItemListData>(CPlayer_OnLoadBoxItemList);
            CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
		}
	}

    void CPlayer_OnLoadBoxItemList(CEventPlayer_LoadBoxItemListData evt)
    {
        // Only the first load spawns, and none after the starter food has spawned, so repeated
        // load events cannot duplicate box items.
        if (m_HasSpawned)
        {
            return;
        }
        m_HasSpawned = true;

        if (evt.m_BoxItemList.Count > 0)
        {
            // The event's list is taken by reference. With an empty event list and a finished
            // tutorial nothing is added, so SpawnItem runs over an empty list and spawns nothing.
            m_BoxItemList = evt.m_BoxItemList;
        }
        else if (!CPlayerData.m_HasFinishedTutorial)
        {
            CItem lastingFoodOne = CPlayerData.InventoryList[3].m_ItemList[0];
            CItem lastingFoodTwo = CPlayerData.InventoryList[3].m_ItemList[1];
            CItem lastingFoodThree = CPlayerData.InventoryList[3].m_ItemList[2];


            m_BoxItemList.Add(lastingFoodOne);
            m_BoxItemList.Add(lastingFoodTwo);
            m_BoxItemList.Add(lastingFoodThree);
        }

        SpawnItem();
    }

    void CPlayer_OnGameStarted(CEventPlayer_PlayerGameStarted evt)
    {
    }


    //------------------------------
    //Event Listeners
}
