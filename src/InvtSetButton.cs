/*
 * UI button that queues ChangeInvtSetButtonClicked with its configured set-button index.
 */
using UnityEngine;

public class InvtSetButton : MonoBehaviour
{
	public int m_SetButtonIndex = 0;

	public InvtSetButton(){}

	public void ChangeInvtSetButton()
	{
		CEventManager.QueueEvent(new ChangeInvtSetButtonClicked(m_SetButtonIndex));
	}
}
