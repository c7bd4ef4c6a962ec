/*
 * Shows or hides a sprite in response to touch, release and cursor-setting events. While the saved
 * cursor-off setting is on, the sprite is hidden. Otherwise a sprite with m_EnableOnTouch shows
 * only during a touch, and one without it shows only while there is no touch. The setting is read
 * after a short delay, but the sprite keeps its scene state until the first event arrives.
 */
using UnityEngine;
using System.Collections;

public class TouchScreenVisibility : MonoBehaviour {
	
	public bool m_EnableOnTouch;
	
	private SpriteRenderer m_Sprite;
	
	private bool m_IsCursorOff = false;
	
	
	// Use this for initialization
	private void Awake () {
		m_Sprite = GetComponent<SpriteRenderer>();
	}
	
	private void Start(){
		StartCoroutine(DelayLoadData());
	}
	
	private IEnumerator DelayLoadData(){
		
		yield return new WaitForSeconds(0.1f);
		LoadData();
		
	}
	
	private void LoadData(){
		
		// Reads the setting into m_IsCursorOff without changing the sprite.
		m_IsCursorOff = CPlayerData.m_IsCursorOff;
		
	}
	
	private void EvaluateCursorVisibility(){
		
		// The saved setting is read again, so a changed setting takes effect before the idle
		// visibility is applied.
		m_IsCursorOff = CPlayerData.m_IsCursorOff;
		
		if(m_IsCursorOff==true){
			m_Sprite.enabled = false;
		}
		else{
			if(m_EnableOnTouch==false){
				m_Sprite.enabled = true;
			}
			else{
				m_Sprite.enabled = false;
			}
		}
	}
	
	
	/************************************************************************/
	/* EVENT DISPATCHER                                                     */
	/************************************************************************/
	private void OnEnable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.AddListener<CEventPlayer_TouchScreen>(CPlayer_OnTouchScreen);
			CEventManager.AddListener<CEventPlayer_TouchReleased>(CPlayer_OnTouchReleased);
			CEventManager.AddListener<CEventPlayer_UpdateCursorVisibility>(CPlayer_OnUpdateCursorVisibility);
		}
	}
	
	private void OnDisable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.RemoveListener<CEventPlayer_TouchScreen>(CPlayer_OnTouchScreen);
			CEventManager.RemoveListener<CEventPlayer_TouchReleased>(CPlayer_OnTouchReleased);
			CEventManager.RemoveListener<CEventPlayer_UpdateCursorVisibility>(CPlayer_OnUpdateCursorVisibility);
		}
	}
	
	private void CPlayer_OnUpdateCursorVisibility(CEventPlayer_UpdateCursorVisibility evt)
	{
		EvaluateCursorVisibility();
	}
	
	
	private void CPlayer_OnTouchScreen(CEventPlayer_TouchScreen evt)
	{
		
		// While the cursor is off, touches change nothing; a hidden sprite stays hidden.
		if(m_IsCursorOff==true){
			return;
		}
		
		if(m_EnableOnTouch==true)
		{
			m_Sprite.enabled = true;
		}
		else{
			m_Sprite.enabled = false;
		}
	}
	
	
	private void CPlayer_OnTouchReleased(CEventPlayer_TouchReleased evt){

		EvaluateCursorVisibilityOnRelease();
	}
	
	private void EvaluateCursorVisibilityOnRelease(){
		// A release goes back to the idle state: only sprites without m_EnableOnTouch show, and
		// none while the cursor is off.
		m_Sprite.enabled = !m_IsCursorOff && !m_EnableOnTouch;
	}
}
