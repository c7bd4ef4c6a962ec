/*
 * UI button that queues CEventPlayer_ClickedInventoryTopButton carrying its configured inventory
 * index.
 */
using UnityEngine;

public class InventoryTopButton : MonoBehaviour 
{
	public int m_InventoryIndex = 0;

	public InventoryTopButton()
	{

	}

	public void ClickedButton()
	{
		CEventManager.QueueEvent(new CEventPlayer_ClickedInventoryTopButton(m_InventoryIndex));
	}
}
