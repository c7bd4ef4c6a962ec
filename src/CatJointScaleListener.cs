/*
 * Applies eye or ear scale to one joint of a cat model. It starts from the cat's saved data and
 * afterwards follows scale events addressed to that cat. The cat's index is always re-read from
 * the linked CatCosmeticSpawner, so both components agree on which cat they serve. Ear joints also
 * take the ear-scale events queued by the spawner's head cosmetics.
 */
using UnityEngine;
using System.Collections;

public class CatJointScaleListener : MonoBehaviour {

	/// <summary>
	/// Selects which saved scale the joint uses and which events it answers. Types other than Eye
	/// and Ear keep their scale at start.
	/// </summary>
	public ECatJointType m_CatJointType;
	public CatCosmeticSpawner m_CosmeticSpawner;
	public int m_CatIndex;

	// Use this for initialization
	void Start () {
		GetCatIndex();	
		StartCoroutine(DelayStartSetScale());	
	}
	
	private IEnumerator DelayStartSetScale(){

		// The wait matches the spawner's startup delay, so the saved data is read after it is
		// ready.
		yield return new WaitForSeconds(0.05f);
		GetCatIndex();

		if(m_CatJointType == ECatJointType.Eye){

			float scaleX = CPlayerData.CatDataList[m_CatIndex].m_EyeScaleX;
			float scaleY = CPlayerData.CatDataList[m_CatIndex].m_EyeScaleY;
			float scaleZ = CPlayerData.CatDataList[m_CatIndex].m_EyeScaleZ;

			transform.localScale = new Vector3(scaleX,scaleY,scaleZ);
		}
		else if(m_CatJointType == ECatJointType.Ear){

			float scaleX = CPlayerData.CatDataList[m_CatIndex].m_EarScaleX;
			float scaleY = CPlayerData.CatDataList[m_CatIndex].m_EarScaleY;
			float scaleZ = CPlayerData.CatDataList[m_CatIndex].m_EarScaleZ;
			

			transform.localScale = new Vector3(scaleX,scaleY,scaleZ);
		}

	}
	
	private void GetCatIndex(){

		m_CatIndex = m_CosmeticSpawner.m_CatIndex;
	}

	/************************************************************************/
	/* EVENT DISPATCHER                                                     */
	/************************************************************************/
	private void OnEnable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.AddListener<CEventPlayer_SetCatJointScale>(CPlayer_OnSetCatJointScale);
			CEventManager.AddListener<CEventPlayer_SetCatEarScale>(CPlayer_OnSetCatEarScale);
		}
	}
	
	private void OnDisable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{

			CEventManager.RemoveListener<CEventPlayer_SetCatJointScale>(CPlayer_OnSetCatJointScale);
			CEventManager.RemoveListener<CEventPlayer_SetCatEarScale>(CPlayer_OnSetCatEarScale);
		}
	}

	private void CPlayer_OnSetCatJointScale(CEventPlayer_SetCatJointScale evt)
	{
	
		// The index is refreshed on each event in case the spawner's m_CatIndex changed after
		// start.
		GetCatIndex();

		// Both joint type and cat index must match. With several cats on screen, an event for cat
		// 1's eyes leaves cat 0's eyes and every ear unchanged.
		if(evt.m_CatJointType == m_CatJointType 
		   && evt.m_CatIndex == m_CatIndex )
		{
			transform.localScale = evt.m_Scale;
		}
	}

	private void CPlayer_OnSetCatEarScale(CEventPlayer_SetCatEarScale evt)
	{
		GetCatIndex();
		// Ear-scale events ignore their own joint type field and reach only Ear joints of the
		// matching cat.
		if(
		   m_CatJointType == ECatJointType.Ear
		   && evt.m_CatIndex == m_CatIndex)
		{
			transform.localScale = evt.m_Scale;
		}
	}
}
