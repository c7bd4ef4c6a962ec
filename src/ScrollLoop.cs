/*
 * Scrolls a strip of slot machine items to the left at a steady speed and wraps back to the start
 * at the end, so the strip appears to loop. Events drive it: SlotGetItem resets the strip for a
 * new item count, RollSlotMachine speeds it up to 12 units per second, and SlowDownSlotMachine
 * picks a stop slot and eases the strip onto it. It then plays the parent's animation for half a
 * second and queues the stop event with the chosen indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScrollLoop : MonoBehaviour 
{
	/// <summary>
	/// The width of one item slot in world units; every stop position is a multiple of it.
	/// </summary>
	private float m_ScrollItemOffsetX = .75f;

	private float m_PosX;
	private Vector3 m_InitPos;

	private int m_ChildCount;
	private float m_MaxPos;
	private float m_ScrollSpeed = 1f;
	private float m_EndPos;
	private bool m_StopSpin;
	private Animation m_Anim;

	void Start()
	{
		m_InitPos = transform.position;

		m_Anim = transform.parent.gameObject.GetComponent<Animation>();
	}

	void Update()
	{
		if(m_ChildCount == 0)
		{
			m_ChildCount = transform.childCount;
			// The last three children are left out of the scroll range, e.g. 10 children wrap at 7
			// × 0.75 = 5.25.
			m_MaxPos = (m_ChildCount - 3) * m_ScrollItemOffsetX;
		}

		if(m_ChildCount > 1)
		{
			if(m_StopSpin == false)
			{
				m_PosX += m_ScrollSpeed * Time.deltaTime;
			}
			else
			{
				m_PosX = Mathf.Lerp(m_PosX, m_EndPos, Time.deltaTime * 10f);
			}

			if(m_PosX > m_MaxPos)
			{
				// Wraps to one frame's advance rather than to zero.
				m_PosX = m_ScrollSpeed * Time.deltaTime;
			}

			transform.position = m_InitPos + new Vector3(-m_PosX, 0f, 0f);
		}
		else
		{
			// With one child the strip is held one slot to the right and does not scroll.
			m_PosX = m_ScrollItemOffsetX;
			transform.position = m_InitPos + new Vector3(m_PosX, 0f, 0f);
		}
	}

	void OnEnable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.AddListener<CEventPlayer_SlotGetItem>(CPlayer_OnSlotGetItem);
			CEventManager.AddListener<CEventPlayer_RollSlotMachine>(CPlayer_OnRollSlotMachine);
			CEventManager.AddListener<CEventPlayer_SlowDownSlotMachine>(CPlayer_OnSlowDownSlotMachine);
		}
	}

	void OnDisable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.RemoveListener<CEventPlayer_SlotGetItem>(CPlayer_OnSlotGetItem);
			CEventManager.RemoveListener<CEventPlayer_RollSlotMachine>(CPlayer_OnRollSlotMachine);
			CEventManager.RemoveListener<CEventPlayer_SlowDownSlotMachine>(CPlayer_OnSlowDownSlotMachine);
		}	
	}

	void CPlayer_OnSlotGetItem(CEventPlayer_SlotGetItem evt)
	{
		m_StopSpin = false;

		m_ChildCount = evt.m_ItemCount;
		m_PosX = 0f;
		m_MaxPos = (m_ChildCount - 3) * m_ScrollItemOffsetX;

		m_ScrollSpeed = 1f;
	}

	void CPlayer_OnRollSlotMachine(CEventPlayer_RollSlotMachine evt)
	{
		m_ScrollSpeed = 12f;
	}

	void CPlayer_OnSlowDownSlotMachine(CEventPlayer_SlowDownSlotMachine evt)
	{
		//speed of spin when stopped
		m_ScrollSpeed = 1f;
		m_StopSpin = true;

		// Worked trace with 10 children at m_PosX 2.0: ceil(2.0/0.75) is 3, plus 1 is 4, and 4 mod
		// 9 is 4; the real index is 4 mod 7, which is 4; the end position is (4+9) mod 10, which
		// is 3 slots, or 2.25 units.
		int startingSetItemIndex = (Mathf.CeilToInt(m_PosX / m_ScrollItemOffsetX) + 1) % (m_ChildCount-1);
		int realItemIndex = startingSetItemIndex % (m_ChildCount-3);

		m_EndPos = (startingSetItemIndex + (m_ChildCount-1)) % m_ChildCount;
		m_EndPos *= m_ScrollItemOffsetX;

		StartCoroutine(DelayStopSlotMachine(startingSetItemIndex, realItemIndex));
	}

	IEnumerator DelayStopSlotMachine(int itemIndex, int realItemIndex)
	{
		m_Anim.Play();

		yield return new WaitForSeconds(0.5f);

		m_Anim.Stop();

		// Listeners get the slot index the strip stops on and the same index folded into the item
		// range.
		CEventManager.QueueEvent(new CEventPlayer_StopSlotMachine(itemIndex, realItemIndex));
	}
}
