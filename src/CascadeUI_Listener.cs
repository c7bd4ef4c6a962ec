/*
 * Opens and closes a panel by playing one Animation clip forward from the start or backward from
 * 90% of its length. Playback is driven by cascade-button events once the tutorial is finished, or
 * by CloseScreen.
 */
using UnityEngine;
using System.Collections;

public class CascadeUI_Listener : MonoBehaviour {

	public Animation m_ScaleGrpAnim;
	public string m_AnimName = "Cascade_BtmButton";
	private bool m_IsCloseScreen;

	public void CloseScreen ()
	{
		StartCoroutine (DelayCloseScreen ());
	}

	IEnumerator DelayCloseScreen ()
	{
		// Repeat calls within 0.4 seconds of a close do nothing.
		if(!m_IsCloseScreen){
			MusicPlayer.SFX_UIClose ();
			m_IsCloseScreen = true;
			PlayCloseAnimation ();
			yield return new WaitForSeconds (0.4f);
			m_IsCloseScreen = false;
		}		
	}

	void ResetAnimation()
	{
		m_ScaleGrpAnim [m_AnimName].speed = 1;
		m_ScaleGrpAnim [m_AnimName].time = 0;
		m_ScaleGrpAnim.Rewind ();
		m_ScaleGrpAnim.Play ();
	}

	void PlayCloseAnimation ()
	{
		m_ScaleGrpAnim [m_AnimName].speed = -1;
		// Speed -1, starting at 90% of the length, plays the clip back toward its start.
		m_ScaleGrpAnim [m_AnimName].time = m_ScaleGrpAnim [m_AnimName].length * 0.9f;
		m_ScaleGrpAnim.Play ();
	}

	void OnEnable()
	{
		if (!Application.isPlaying && !Application.isMobilePlatform)
						return;

		CEventManager.AddListener<CEventPlayer_PressedMenuCascadeButton> (CPlayer_OnPressedMenuCascadeButton);
	}

	void OnDisable()
	{
		if (!Application.isPlaying && !Application.isMobilePlatform)
			return;

		CEventManager.RemoveListener<CEventPlayer_PressedMenuCascadeButton> (CPlayer_OnPressedMenuCascadeButton);
	}

	void CPlayer_OnPressedMenuCascadeButton (CEventPlayer_PressedMenuCascadeButton evt)
	{
		// Before the tutorial is finished, the event is ignored.
		if (CPlayerData.m_HasFinishedTutorial) {
			if (evt.m_IsMenuOpen) {
				MusicPlayer.SFX_UIClose ();
				ResetAnimation ();
			} else {
				MusicPlayer.SFX_UIOpen ();
				PlayCloseAnimation ();
			}
		}
	}
}
