/*
 * Shows a promotion panel after a short delay, cycling through promo images, and sends the player
 * to a store page on request. The panel opens only once the tutorial is done and the promotion has
 * not been shown yet, unless m_ForceOpen is set. Tapping the store link or closing the panel sets
 * CPlayerData.m_HasShownCrossPromo. That flag stops the image cycling and keeps the panel from
 * opening on later starts. Closing plays the open animation backward before the group is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CrossPromotion : MonoBehaviour {

	public GameObject m_ScreenGrp;
	public Animation m_ScaleGrpAnim;

	private bool m_IsCloseScreen = false;
	private bool m_IsScreenOpen;

	public string m_AndroidStoreLink;
	public string m_IOSStoreLink;

	private string animName = "RandomEventScreenOpen";
	
	//Random Image
	private float m_ImageChangeTimer;
	public float m_OpenWaitTime = 1.25f;
	public float m_ImageChangeTimeMax = 2f;
	private int m_RandomIndex;
	public List<Image> m_PromoImageList;
	public bool m_ForceOpen;


	// Use this for initialization
	void Start () {
		
		// The upper bound of Random.Range is exclusive for ints, so any image can be first. The
		// list must hold at least one image.
		m_RandomIndex = Random.Range(0, m_PromoImageList.Count);

		HideAllImage();
		m_PromoImageList[m_RandomIndex].enabled = true;
		StartCoroutine(DelayOpenScreen());
	}

	void Update () {

		if(CPlayerData.m_HasShownCrossPromo == false){
			m_ImageChangeTimer += Time.deltaTime;
			// After the last image, the index wraps to the first one. With 3 images, index 2
			// becomes 3 % 3 = 0.
			if(m_ImageChangeTimer > m_ImageChangeTimeMax){
				m_ImageChangeTimer = 0f;
				m_RandomIndex++;
				m_RandomIndex = m_RandomIndex % 	m_PromoImageList.Count;

				HideAllImage();
				m_PromoImageList[m_RandomIndex].enabled = true;
			}
		}
	}
	
	
	private void HideAllImage(){
	
		for(int i = 0; i < m_PromoImageList.Count; i++){
			m_PromoImageList[i].enabled = false;
		}
	}

	private IEnumerator DelayOpenScreen(){

		m_ScreenGrp.SetActive(false);
		yield return new WaitForSeconds(m_OpenWaitTime);

		// m_ForceOpen bypasses both saved-data conditions.
		if((CPlayerData.m_HasFinishedTutorial == true && CPlayerData.m_HasShownCrossPromo == false) 
		   || m_ForceOpen == true){
			Reset();
		}
	}


	public void GoToStorePage(){

		// iOS uses the iOS link, and Android and every other platform use the Android link. A null
		// or empty link falls back to the fixed default promotion page.
		if(Application.platform == RuntimePlatform.Android){
			if(m_AndroidStoreLink == null || m_AndroidStoreLink == string.Empty){
				//Go to deffault cross promo page
				Application.OpenURL("http://promo.example/crosspromo/");
			}else{
				Application.OpenURL(m_AndroidStoreLink);

			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer){
			if(m_IOSStoreLink == null || m_IOSStoreLink == string.Empty){
				//Go to deffault cross promo page
				Application.OpenURL("http://promo.example/crosspromo/");
			}else{
				Application.OpenURL(m_IOSStoreLink);
				
			}
		}
		else{
			if(m_AndroidStoreLink == null || m_AndroidStoreLink == string.Empty){
				//Go to deffault cross promo page
				Application.OpenURL("http://promo.example/crosspromo/");
			}else{
				Application.OpenURL(m_AndroidStoreLink);
				
			}
		}
		CPlayerData.m_HasShownCrossPromo = true;
		CEventManager.QueueEvent(new CEventPlayer_CrossPromotionLinkClick());
	}

	private void Reset(){
		//Update position
		transform.localPosition = new Vector3(0,-2.2f,-39.9f);

		m_ScreenGrp.SetActive(true);
		m_IsScreenOpen = true;
	}
	
	private void ResetAnimation(){
		m_ScaleGrpAnim[animName].speed = 1f;
		m_ScaleGrpAnim[animName].time = 0f;
		
		m_ScaleGrpAnim.Rewind();
		m_ScaleGrpAnim.Play();
	}
	
	private void PlayCloseAnimation(){
		
		// Playing backward at half speed from 20% of the clip takes 0.4 × the clip length to reach
		// the start. For a 1 s clip, that is 0.4 s, the wait used in DelayCloseScreen.
		m_ScaleGrpAnim[animName].speed = -0.5f;
		m_ScaleGrpAnim[animName].time = m_ScaleGrpAnim[animName].length * 0.2f;
		m_ScaleGrpAnim.Play();
		
	}
	
	
	public void CloseScreen(){
		
		// StartCoroutine runs DelayCloseScreen up to its first yield before returning, so
		// m_IsCloseScreen is already true for a second tap in the same frame.
		if(CheckIsClosingScreen())
			return;
		StartCoroutine(DelayCloseScreen());
		m_IsScreenOpen = false;
		CPlayerData.m_HasShownCrossPromo = true;
	}
	
	private IEnumerator DelayCloseScreen(){
		MusicPlayer.SFX_UIClose();
		
		m_IsCloseScreen = true;
		PlayCloseAnimation();
		yield return new WaitForSeconds(0.4f);
		
		// The clip is put back to forward play from time 0 before the group is hidden.
		ResetAnimation();
		
		m_ScreenGrp.SetActive(false);
	}
	
	private bool CheckIsClosingScreen()
	{
		if(m_IsCloseScreen == true)
		{
			
			return true;
		}
		return false;
	}
}
