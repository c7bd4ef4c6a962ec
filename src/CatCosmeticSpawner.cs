/*
 * Dresses one cat model in head, face and body cosmetics, taken from the shared inventory data and
 * the cat's saved selection at the slot m_CatIndex. Start hides the mesh, waits briefly, loads the
 * lists, spawns the saved items and then shows the mesh. The public spawn methods can be called
 * again later to swap an item. Each new item is bound to m_ParentSkinMesh through its BoneTransfer
 * component. Head items also queue an ear-scale event, which the cat's ear joint listeners apply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CatCosmeticSpawner : MonoBehaviour {

	public List<CCosmeticHead> m_CosmeticHeadList;
	public List<CCosmeticFace> m_CosmeticFaceList;
	public List<CCosmeticBody> m_CosmeticBodyList;
	
	public GameObject m_ParentSkinMesh;
	public GameObject m_CatMesh;
	private GameObject m_CosmeticHeadItem;
	private GameObject m_CosmeticFaceItem;
	private GameObject m_CosmeticBodyItem;
	

	/// <summary>
	/// Slot in CPlayerData.CatDataList for this cat. CatJointScaleListener reads it from here.
	/// </summary>
	public int m_CatIndex;

	void Start () {

		StartCoroutine(DelayPropagateCosmeticObject());
		m_CatMesh.SetActive(false);
	}

	/// <summary>
	/// The short wait lets the shared inventory and cat data be filled before they are read.
	/// Spawning before LoadCosmeticInventory would index the inspector lists instead.
	/// </summary>
	private IEnumerator DelayPropagateCosmeticObject(){

		yield return new WaitForSeconds(0.05f);
		LoadCosmeticInventory();

		SpawnHeadCosmetic(CPlayerData.CatDataList[m_CatIndex].m_CurrentHeadCosmeticIndex);
	    SpawnFaceCosmetic(CPlayerData.CatDataList[m_CatIndex].m_CurrentFaceCosmeticIndex);
		SpawnBodyCosmetic(CPlayerData.CatDataList[m_CatIndex].m_CurrentBodyCosmeticIndex);
		m_CatMesh.SetActive(true);

	}


	public void SpawnFaceCosmetic(int itemIndex){

		// The old item is removed before the index check, so index 0 clears the slot. A destroyed
		// object tests false in this check, so calling twice is harmless.
		if(m_CosmeticFaceItem) {
		 Destroy(m_CosmeticFaceItem);		
		}

		// Index 0 means "no item" for every slot; list entry 0 is never spawned.
		if(itemIndex == 0) {

			return;
		}

		string itemName = m_CosmeticFaceList[itemIndex].m_Name;
		// Prefabs are loaded by the item's name from Resources/Cosmetic/Face.
		m_CosmeticFaceItem = Instantiate(Resources.Load("Cosmetic/Face/" + itemName)) as GameObject;
		m_CosmeticFaceItem.GetComponent<BoneTransfer>().SetParentSkinMesh(m_ParentSkinMesh);
	}


	public void SpawnHeadCosmetic(int itemIndex){
		if(m_CosmeticHeadItem) {
			Destroy(m_CosmeticHeadItem);		
		}

		if(itemIndex == 0) {

			SetEarScaleToDefault();
			return;
		}

		string itemName = m_CosmeticHeadList[itemIndex].m_Name;
		m_CosmeticHeadItem = Instantiate(Resources.Load("Cosmetic/Head/" + itemName)) as GameObject;
		m_CosmeticHeadItem.GetComponent<BoneTransfer>().SetParentSkinMesh(m_ParentSkinMesh);


		// A head item that hides the ears shrinks them to 0.1 on every axis through an event. Any
		// other head item, or no item, restores the cat's saved ear scale.
		bool ishideEar = m_CosmeticHeadList[itemIndex].m_IsHideEar;
		if(ishideEar){
			Vector3 earScale = new Vector3(0.1f,0.1f,0.1f);
			CEventManager.QueueEvent(new CEventPlayer_SetCatEarScale(earScale, m_CatIndex));
		}
		else{
			SetEarScaleToDefault();
		}
	
	}

	private void SetEarScaleToDefault(){
		float earScaleX = CPlayerData.CatDataList[m_CatIndex].m_EarScaleX; 
        float earScaleY = CPlayerData.CatDataList[m_CatIndex].m_EarScaleY; 
        float earScaleZ = CPlayerData.CatDataList[m_CatIndex].m_EarScaleZ;

        Vector3 scale = new Vector3(earScaleX,earScaleY,earScaleZ);
        CEventManager.QueueEvent(new CEventPlayer_SetCatEarScale(scale, m_CatIndex));
        
	}

	public void SpawnBodyCosmetic(int itemIndex){

		if(m_CosmeticBodyItem) {
		 Destroy(m_CosmeticBodyItem);		
		}

		if(itemIndex == 0) {

			return;
		}

		string itemName = m_CosmeticBodyList[itemIndex].m_Name;
		m_CosmeticBodyItem = Instantiate(Resources.Load("Cosmetic/Body/" + itemName)) as GameObject;
		m_CosmeticBodyItem.GetComponent<BoneTransfer>().SetParentSkinMesh(m_ParentSkinMesh);
	}

	private void LoadCosmeticInventory(){

		// These are reference assignments, so the spawner uses the same list objects as
		// CCosmeticInventoryData.
		m_CosmeticHeadList = CCosmeticInventoryData.m_CosmeticHeadList;
		m_CosmeticFaceList = CCosmeticInventoryData.m_CosmeticFaceList;
		m_CosmeticBodyList = CCosmeticInventoryData.m_CosmeticBodyList;

	}

	public void DestroyAllCosmetic(){
		if(m_CosmeticHeadItem) {
		 Destroy(m_CosmeticHeadItem);		
		}
		if(m_CosmeticFaceItem) {
		 Destroy(m_CosmeticFaceItem);		
		}
		if(m_CosmeticBodyItem) {
		 Destroy(m_CosmeticBodyItem);		
		}
	}
}
