/*
 * Runs a timing game in which the next of five cat icons appears every half second. Each icon
 * shows full size if the player tapped late in the interval before it and small otherwise. After
 * five icons, the next tick hides them all and starts a new round. Five well-timed taps in one
 * round earn a reward.
 */
using System.Collections.Generic;
using UnityEngine;

public class TransitionMiniGame : MonoBehaviour {
	public List<GameObject> m_CatIcons;
	public GameObject m_GemIcon;
	public GameObject m_CoinIcon;

	private int m_CatIconIndex;
	private float m_Timer;

	private bool m_IsCorrectTimePressed;
	private bool m_HasPressed;
	
	private int m_GemGetAmount;
	private int m_CorrectTimingPressAmount;
	private float m_SmallScale = 0.2f;

	// Use this for initialization
	void Start () {
		HideAllCatIcon();
	}
	
	// Update is called once per frame
	void Update () {
		m_Timer += Time.deltaTime;

		EvaluateMouseDown();

		if(m_Timer > 0.5f)
		{
			m_Timer = 0;
			// A round takes six ticks, 3 s in all: five icons plus a reset tick that throws away
			// any tap.
			if(m_CatIconIndex == 5)
			{
				HideAllCatIcon();
				m_CatIconIndex = 0;
				m_CorrectTimingPressAmount = 0;
				m_IsCorrectTimePressed = false;
				m_HasPressed = false;
				return;
			}

			if(!m_IsCorrectTimePressed)
			{
				m_CatIcons[m_CatIconIndex].transform.localScale = new Vector3(m_SmallScale, m_SmallScale);
			}
			else
			{
				m_CatIcons[m_CatIconIndex].transform.localScale = new Vector3(1, 1);
				m_IsCorrectTimePressed = false;
				m_CorrectTimingPressAmount++;

				if(m_CatIconIndex == 4 && m_CorrectTimingPressAmount == 5)
				{
					m_CatIcons[m_CatIconIndex].transform.localScale = new Vector3(m_SmallScale, m_SmallScale);
					EvaluateGemGet();
				}
			}
			m_CatIcons[m_CatIconIndex].SetActive(true);
			m_CatIconIndex++;

			m_HasPressed = false;
		}
	}

	private void EvaluateGemGet()
	{
		// Gems go to the first three perfect rounds this component sees, since the counter is
		// never reset; after that each perfect round pays 20 coins.
		if(m_GemGetAmount < 3)
		{
			CEventManager.QueueEvent(new CEventPlayer_AddGem(1));
			m_GemIcon.SetActive(true);
			m_GemGetAmount ++;
		}
		else
		{
			CEventManager.QueueEvent(new CEventPlayer_AddCoin(20));
			m_CoinIcon.SetActive(true);
		}
	}

	private void EvaluateMouseDown()
	{
		if(Input.GetMouseButtonDown(0) && !m_HasPressed)
		{
			m_HasPressed = true;
			// Only the first tap per interval counts, and it is well timed only in the last 0.14 s
			// of the 0.5 s interval.
			if(m_Timer > 0.36f)
			{
				m_IsCorrectTimePressed = true;
			}
		}
	}

	private void HideAllCatIcon()
	{
		for(int i = 0; i < m_CatIcons.Count; i++)
		{
			m_CatIcons[i].SetActive(false);
		}

		m_GemIcon.SetActive(false);
		m_CoinIcon.SetActive(false);
	}
}
