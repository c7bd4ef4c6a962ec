/*
 * Flips an open flag on each click and broadcasts the new state in a cascade-button event.
 */
using UnityEngine;

public class MenuCascade : MonoBehaviour{

	private bool m_IsMenuOpen;

	public void ClickCascadeButton ()
	{ 
		if (m_IsMenuOpen) {
			m_IsMenuOpen = false;
			CEventManager.QueueEvent (new CEventPlayer_PressedMenuCascadeButton (false));
		} else {
			m_IsMenuOpen = true;
			CEventManager.QueueEvent (new CEventPlayer_PressedMenuCascadeButton (true));
		}
	}
}
