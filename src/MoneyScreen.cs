/*
 * Plays the end-of-round coin payout. The start event shows the panel, records the earned amount
 * and, after a one-second delay, starts the box animation and lets Update begin spawning. Every
 * 0.04 seconds Update spawns a pooled coin, queues a coin reward of one step and shows the running
 * total until the earned amount is reached. It then stops the animation and queues the button
 * screen to open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

//handle EarnedMoney spawning Coin Object, 
public class MoneyScreen : MonoBehaviour 
{
	public GameObject m_CoinSpawnPoint;
	public Animation m_BoxAnimation;
	public Text m_CoinText;

	private float m_Timer;
	private int m_Amount;
	private int m_AddAmount;
	private bool m_StartSpawn;
	private bool m_StopSpawn;
	private int m_CoinEarnedAmount;

	private GameObject m_ChildGrp;

	void Awake()
	{
		m_ChildGrp = transform.GetChild(0).gameObject;
		m_ChildGrp.SetActive(false);
	}

	void Update()
	{
		if(!m_StartSpawn)
			return;

		if(m_StopSpawn)
			return;

		m_Timer += Time.deltaTime;
		if(m_Timer > 0.04f)
		{
			if(m_Amount < m_CoinEarnedAmount)
			{
				m_Timer = 0;
				// The last step adds only what is left, so the total credited is the amount earned.
				m_AddAmount = System.Math.Min(m_AddAmount, m_CoinEarnedAmount - m_Amount);
				PoolingManager.ActivateObject(PoolObjectType.endScreenCoin, m_CoinSpawnPoint.transform.position, Quaternion.identity);

				CEventManager.QueueEvent(new CEventPlayer_AddCoin(m_AddAmount));

				m_Amount += m_AddAmount;

				m_CoinText.text = "+" + m_Amount.ToString();
			}
			else
			{
				m_StartSpawn = false;
				m_StopSpawn = true;
				m_BoxAnimation.Stop();

				CEventManager.QueueEvent (new CEventPlayer_OpenButtonScreen());

				// When nothing was earned, the counter text is cleared instead of showing a total.
				if(m_CoinEarnedAmount <= 0)
				{
					m_CoinText.text = string.Empty;
				}
			}
		}
	}

	void OnEnable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
			CEventManager.AddListener<CEventPlayer_StartEndSpawnCoin>(CPlayer_OnStartEndSpawnCoin);
	}
	
	void OnDisable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
			CEventManager.RemoveListener<CEventPlayer_StartEndSpawnCoin>(CPlayer_OnStartEndSpawnCoin);
	}

	void CPlayer_OnStartEndSpawnCoin(CEventPlayer_StartEndSpawnCoin evt)
	{
		m_ChildGrp.SetActive(true);
		
		m_CoinEarnedAmount = evt.m_CoinValue;
		// The step is 1.5 times the earned amount times the frame time at the event, rounded up,
		// e.g. 200 coins at 0.02 s gives 6 per step; any positive amount gives a step of at least
		// 1.
		m_AddAmount = Mathf.CeilToInt((m_CoinEarnedAmount * 1.5f) * Time.deltaTime);

		StartCoroutine(StartDelay());
	}

	IEnumerator StartDelay()
	{
		m_BoxAnimation.Stop();

		yield return new WaitForSeconds(1f);

		m_StartSpawn = true;
		m_StopSpawn = false;

		m_BoxAnimation.Play();
	}
}
