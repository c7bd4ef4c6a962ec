/*
 * Opens a prize screen when a collected daily reward event arrives and shows the group for that
 * prize type. Heart and star prizes show their amount. Rare and legendary prizes spawn the item
 * model from the player's inventory. Cosmetic prizes show one preset object. Each opening first
 * calls Reset, which hides every prize group and destroys the model from the last opening, so only
 * one prize is shown at a time. Closing plays the open animation backward and hides the screen,
 * after which it can open again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DailyRewardPrizeDisplayScreen : MonoBehaviour {

	public GameObject m_ScreenGrp;
	public Animation m_ScaleGrpAnim;

	public GameObject m_RareItemGrp;
	public GameObject m_LegendaryItemGrp;
	public GameObject m_CosmeticItemGrp;

	private bool m_IsCloseScreen = false;

	public ParticleSystem m_OpenScreenParticle;

	private string animName = "RandomEventScreenOpen";


	/// <summary>
	/// Indexed directly by the event's prize type, so positions 1 to 5 must hold the heart, star,
	/// rare, legendary and cosmetic groups.
	/// </summary>
	public List<GameObject> m_PrizeItemGrp;

	public List<GameObject> m_CosmeticItemList;

	public Text m_HeartText;
	public Text m_StarText;

	public int m_InventoryIndex;
	public int m_ItemIndex;

	public int m_CosmeticGrpIndex;
	public int m_CosmeticItemIndex;

	private GameObject m_TempItem;

	private void Reset(){
		//Update position
		transform.position = new Vector3(0,0.88f,-1.5f);

		m_ScreenGrp.SetActive(false);

		for(int i = 0; i < m_PrizeItemGrp.Count; i++){
		
			m_PrizeItemGrp[i].SetActive(false);
		}

		// The item model spawned for the previous rare or legendary prize goes.
		if(m_TempItem != null)
			Destroy(m_TempItem);

	}

	private void ResetAnimation(){
		m_ScaleGrpAnim[animName].speed = 1f;
		m_ScaleGrpAnim[animName].time = 0f;
		
		m_ScaleGrpAnim.Rewind();
		m_ScaleGrpAnim.Play();
	}
	
	private void PlayCloseAnimation(){

		m_ScaleGrpAnim[animName].speed = -0.5f;
		m_ScaleGrpAnim[animName].time = m_ScaleGrpAnim[animName].length * 0.2f;
		m_ScaleGrpAnim.Play();
		
	}
	
	public void CloseScreen(){
		
		if(CheckIsClosingScreen())
			return;
		StartCoroutine(DelayCloseScreen());
	}
	
	private IEnumerator DelayCloseScreen(){
		MusicPlayer.SFX_UIClose();

		m_IsCloseScreen = true;
		PlayCloseAnimation();
		yield return new WaitForSeconds(0.4f);

		ResetAnimation();

		m_ScreenGrp.SetActive(false);
		// Clearing the flag after the screen is hidden allows later openings to be closed again.
		m_IsCloseScreen = false;
	}
	
	private bool CheckIsClosingScreen()
	{
		if(m_IsCloseScreen == true)
		{
			
			return true;
		}
		return false;
	}

	public void WatchAdButton(){


	}

	private void OnEnable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.AddListener<CEventPlayer_ActivateCollectedDailyRewardScreen>(CPlayer_OnActivateCollectedDailyRewardScreen);
	
		}
	}
	
	private void OnDisable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.RemoveListener<CEventPlayer_ActivateCollectedDailyRewardScreen>(CPlayer_OnActivateCollectedDailyRewardScreen);

		}
	}
	
	private void CPlayer_OnActivateCollectedDailyRewardScreen(CEventPlayer_ActivateCollectedDailyRewardScreen evt)
	{
		MusicPlayer.SFX_UIOpen();

		Reset();

		m_ScreenGrp.SetActive(true);
		m_OpenScreenParticle.Play();
		
		//1 = Heart, 2 = Star, 3 = rare item, 4 = legendary item, 5 = cosmetic
		int grpIndex = evt.m_PrizeIndex;
		//Heart: heart amount; Star: star amount; Rare,legend: Inventory index; Cosmetic: cosmetic item index
		int index01 = evt.m_Index01;
		//Item index within the inventory when grpIndex is 3 or 4
		int index02 = evt.m_Index02;
		
		// The chosen group is activated before its contents are set up.
		m_PrizeItemGrp[grpIndex].SetActive(true);

		if(grpIndex == 1){

			m_HeartText.text = "+" + index01.ToString();
		}
		else if(grpIndex == 2){
			
			m_StarText.text = "+" + index01.ToString();
		}
		else if(grpIndex == 3){

			string itemName = CPlayerData.InventoryList[index01].m_ItemList[index02].m_Name;
			// The model is loaded from Resources/Item by the inventory item's name and kept in
			// m_TempItem so the next Reset can destroy it.
			m_TempItem = Instantiate(Resources.Load("Item/" + itemName)) as GameObject;
			
			// Setting parent keeps the world pose, so local position and scale are set afterward
			// to center and size the model inside the group.
			m_TempItem.transform.parent = m_RareItemGrp.transform;
			m_TempItem.transform.localPosition = Vector3.zero;
			
			m_TempItem.transform.localScale = new Vector3(300,300,300);
		}
		else if(grpIndex == 4){
			
			string itemName = CPlayerData.InventoryList[index01].m_ItemList[index02].m_Name;
			m_TempItem = Instantiate(Resources.Load("Item/" + itemName)) as GameObject;
			
			m_TempItem.transform.parent = m_LegendaryItemGrp.transform;
			m_TempItem.transform.localPosition = Vector3.zero;
			
			m_TempItem.transform.localScale = new Vector3(300,300,300);
		}
		else if(grpIndex == 5){

			for(int i = 0; i < m_CosmeticItemList.Count; i++){

				m_CosmeticItemList[i].SetActive(false);

			}

			// index01 picks the cosmetic object by its position in m_CosmeticItemList, after all
			// the others are hidden.
			m_CosmeticItemList[index01].SetActive(true);

		}

	}


}
