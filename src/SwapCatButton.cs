/*
 * Drives one cat-slot button. A short delay after Start, or after a rename event, it reads
 * CPlayerData.CatDataList and picks its slot. It then shows either the active button with the
 * cat's name, face and eye sprites, or the off button. In game mode the slot shifts by three per
 * room. SwapCat and NotCatAvailable only queue events for other listeners, and the rename and
 * place listeners exist only while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SwapCatButton : MonoBehaviour {
	public int m_CatIndex;
	public GameObject m_CatBtn;
	public GameObject m_CatBtnOff;
	public List<CatData> m_CatDataList = new List<CatData> ();
	public Image m_CatFaceImage;
	public Image m_CatEyeImage;
	public Text m_CatNameText;
	public bool m_IsGameMode;

	private List<Sprite> m_FaceSpriteList;
	private List<Sprite> m_EyeSpriteList;
	/// <summary>
	/// Stores the inspector m_CatIndex once, so later refreshes recompute from it. Example: base 1
	/// in room 2 gives 1 + 2 * 3 = 7.
	/// </summary>
	private int m_BaseCatIndex = -1;

	// Use this for initialization
	void Start () {
		// StartCoroutine returns at the first yield, so the sprite lists below are set before the
		// coroutine reads the cat data.
		StartCoroutine (DelayGetCatDataList ());
		m_FaceSpriteList = CPlayerData.CatFaceTextureList;
		m_EyeSpriteList = CPlayerData.CatEyeTextureList;
	}
	
	private IEnumerator DelayGetCatDataList() {
		yield return new WaitForSeconds (0.1f);
		m_CatDataList = CPlayerData.CatDataList;

		if (m_IsGameMode) {
			if (m_BaseCatIndex < 0) {
				m_BaseCatIndex = m_CatIndex;
			}
			m_CatIndex = m_BaseCatIndex + CPlayerData.CurrentRoomIndex * 3;
		}

		if (m_CatDataList [m_CatIndex].m_IsCatExists) {
			m_CatBtn.SetActive (true);
			m_CatBtnOff.SetActive (false);
			m_CatNameText.text = m_CatDataList [m_CatIndex].m_Name;
			SetCatImage ();
		} else {
			m_CatBtn.SetActive (false);
			m_CatBtnOff.SetActive (true);
		}
	}

	private void SetCatImage() {
		m_CatFaceImage.sprite = m_FaceSpriteList [CPlayerData.CatDataList[m_CatIndex].m_TextureIndex];
		m_CatEyeImage.sprite = m_EyeSpriteList [CPlayerData.CatDataList[m_CatIndex].m_EyeTextureIndex];
	}

	public void SwapCat() {
		CEventManager.QueueEvent (new CEventPlayer_SpawnCat (m_CatIndex));
		MusicPlayer.SFX_ChangeCat ();
	}

	public void NotCatAvailable(int catIndex) {
		if (m_IsGameMode) {
			// Uses the given index rather than m_CatIndex, with the same three-per-room offset.
			int index = catIndex + CPlayerData.CurrentRoomIndex * 3;
			CEventManager.QueueEvent (new CEventPlayer_ActivateAdoptCatButton(index));
			CEventManager.QueueEvent (new CEventPlayer_OpenCatManagerScreen ());
		}
	}

	void OnEnable() {
		if (Application.isPlaying == true || Application.isMobilePlatform == true) {
			CEventManager.AddListener<CEventPlayer_ActivatePlaceCatButton> (CPlayer_OnActivatePlaceCatButton);
			CEventManager.AddListener<CEventPlayer_ChangeCatName> (CPlayer_OnChangeCatName);
		}
	}
	
	void OnDisable() {
		if (Application.isPlaying == true || Application.isMobilePlatform == true) {
			CEventManager.RemoveListener<CEventPlayer_ActivatePlaceCatButton> (CPlayer_OnActivatePlaceCatButton);
			CEventManager.RemoveListener<CEventPlayer_ChangeCatName> (CPlayer_OnChangeCatName);
		}
	}

	private void CPlayer_OnActivatePlaceCatButton(CEventPlayer_ActivatePlaceCatButton evt){
	}

	private void CPlayer_OnChangeCatName(CEventPlayer_ChangeCatName evt){
		StartCoroutine (DelayGetCatDataList ());
	}
}
