/*
 * A collectible gem that is flung on enable with a random upward and sideways force, then, once
 * the tutorial is finished, collects itself after a random delay of 1.8 to 2.5 seconds. Collection
 * queues one gem for the player, spawns a pooled effect, plays a rising-pitch sound for the first
 * nine pickups counted in CPlayerData, and deactivates the object so the pool can reuse it.
 */
using UnityEngine;

//Random Force when get resources
//GetResouorces Count
public class CGem : MonoBehaviour 
{
	private Rigidbody m_Rigidbody;
	private GameObject m_GetFX; //resources on get object
	private GameObject m_Child;

	/// <summary>
	/// Stops the gem from being collected twice; OnEnable resets it so a pooled gem can be
	/// collected again.
	/// </summary>
	private bool m_IsTouched;
	private float m_Timer;
	private float m_TimerMax = 2f;

	void Awake()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Child = transform.GetChild(0).gameObject;
	}

	void Update()
	{
		if(CPlayerData.m_HasFinishedTutorial == false)
			return;

		m_Timer += Time.deltaTime;
		if(m_Timer > m_TimerMax)
		{
			RaycastHit();
		}
	}

	void RaycastHit()
	{
		if(!m_IsTouched)
		{
			m_Timer = 0;
			m_IsTouched = true;

			//Add Gem to Player
			CEventManager.QueueEvent(new CEventPlayer_AddGem(1));
			m_GetFX = PoolingManager.ActivateObject(PoolObjectType.gemFX, transform.position, transform.rotation);

			m_Child.SetActive(false);

			if(CPlayerData.m_StarSFXAmount < 9)
			{
				// Pitch rises by 0.1 for each earlier pickup, e.g. a count of 3 gives pitch 1.3;
				// the count stops at 9, so the highest pitch is 1.8.
				float _lerp = Mathf.Clamp(CPlayerData.m_StarSFXAmount * 0.1f, 0f, 1f);
				SoundManager.PlayAudio("SFX_GainStar",1f, 1f + _lerp);
				CPlayerData.m_StarSFXAmount++;
			}
			

			gameObject.SetActive(false);
		}
	}

	void OnEnable()
	{
		int _randomForceUp = Random.Range(300, 500);
		m_Rigidbody.AddForce(Vector3.up * _randomForceUp);
		int _randomForceSideway = Random.Range(-400, 400);
		m_Rigidbody.AddForce(Vector3.right * _randomForceSideway);

		m_IsTouched = false;
		m_Timer = 0;
		m_Child.SetActive(true);

		// The delay is rerolled on each spawn, so gems from one burst are collected at different
		// times.
		m_TimerMax = Random.Range(1.8f,2.5f);
	}
}
