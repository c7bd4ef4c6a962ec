/*
 * Drives a heart sprite that drifts from its spawn point in a random direction and then homes in
 * on the game mode's heart end point; on arrival it plays a rising-pitch sound for the first
 * thirty arrivals, queues one coin and deactivates itself. It has two child sprites, normal and
 * blurred, which get one random red-to-white tint and size in Start. The normal sprite shows while
 * the heart drifts, the blurred one once homing begins, and both stay hidden while photo mode is
 * on. ResetStat rerolls the motion so a reused instance starts fresh, but it keeps its tint and
 * size because Start runs only once.
 */
using UnityEngine;

public class HeartPieceMotion : MonoBehaviour 
{
	public Vector3 m_EndPoint;
	private float m_ForceX;
	private float m_ForceDeltaX;
	private float m_ForceY;
	private float m_ForceDeltaY;
	private float m_AccelerationNormalized; 
	private float m_Time;
	private float m_StartGoUITime = .6f;
	private float m_GoToUIForceMultiplier;

	private GameObject m_NormalHeart;
	private GameObject m_BlurHeart;
	private SpriteRenderer m_NormalHeartSprite;
	private SpriteRenderer m_BlurHeartSprite;
	private Vector3 m_InitScaleHeart;
	private Vector3 m_InitScaleHeartBlur;

	void Awake()
	{
		// Child order matters: index 0 is the normal heart and index 1 is the blurred one.
		m_NormalHeart = transform.GetChild(0).gameObject;
		m_BlurHeart = transform.GetChild(1).gameObject;

		m_NormalHeartSprite = m_NormalHeart.GetComponent<SpriteRenderer>();
		m_BlurHeartSprite = m_BlurHeart.GetComponent<SpriteRenderer>();
		m_InitScaleHeart = m_NormalHeart.transform.localScale;
		m_InitScaleHeartBlur = m_BlurHeart.transform.localScale;
	}

	void Start()
	{
		ResetStat();
		float _randColor = Random.Range(0.3f,1f);
		float _randSize = Random.Range(0.7f,1.3f);

		// Red stays full while green and blue are equal, so 1.0 gives white and 0.3 gives a strong
		// pink.
		Color _randomColor = new Color(1f, _randColor, _randColor);
		
		m_NormalHeartSprite.color = _randomColor;
		m_BlurHeartSprite.color = _randomColor;

		m_NormalHeart.transform.localScale = m_InitScaleHeart * _randSize;
		m_BlurHeart.transform.localScale = m_InitScaleHeartBlur * _randSize;

		if(CPlayerData.m_IsPhotoOn)
		{
			m_NormalHeart.SetActive(false);
		}
	}

	void SetNormalHeart()
	{
		if(CPlayerData.m_IsPhotoOn)
		{
			m_NormalHeart.SetActive(false);
			m_BlurHeart.SetActive(false);
		}
		else
		{
			m_NormalHeart.SetActive(true);
			m_BlurHeart.SetActive(false);
		}
	}

	void SetBlurHeart()
	{
		if(CPlayerData.m_IsPhotoOn)
		{
			m_NormalHeart.SetActive(false);
			m_BlurHeart.SetActive(false);
		}
		else
		{
			m_NormalHeart.SetActive(false);
			m_BlurHeart.SetActive(true);
		}
	}

	void ResetStat()
	{
		// The target is read at each reset, not each frame.
		m_EndPoint = CSingleton<CGameMode>.Instance.m_HeartSpawnEndPoint.transform.position;

		// These int arguments select the integer overload, which returns 0 to 99, so values below
		// 50 give an even chance of drifting left or right.
		float _rand = Random.Range(0, 100);
		float _direction = 1;
		if(_rand < 50)
			_direction = -1;
		else
			_direction = 1;

		m_ForceX  = Random.Range(0.1f, 1f) * _direction;
		m_ForceY  = Random.Range(-1.5f, 0.5f);

		m_AccelerationNormalized = Random.Range(1.5f, 2.5f);
		m_StartGoUITime = Random.Range(0.4f, 0.7f);

		m_Time = 0;
		m_GoToUIForceMultiplier = 0;

		SetNormalHeart();
	}

	void Update()
	{
		m_Time += Time.deltaTime;

		if(m_Time > m_StartGoUITime)
		{
			SetBlurHeart();

			if(m_GoToUIForceMultiplier < 3f)
			{
				// The multiplier eases toward 5 at a rate that grows with elapsed time, and
				// updates stop once it reaches 3, so homing speed settles at about 3 units per
				// second.
				m_GoToUIForceMultiplier = Mathf.Lerp(m_GoToUIForceMultiplier, 5f, Time.deltaTime * m_Time * 1f);
			}
		}

		if(m_AccelerationNormalized > 0.1f)
		{
			// The value decays at 5 times itself per second, so it falls from 2.5 to the 0.1 floor
			// in about 0.64 s; the floor keeps a slight drift going.
			m_AccelerationNormalized -= m_AccelerationNormalized * Time.deltaTime * 5f;
		}
		else
		{
			m_AccelerationNormalized = 0.1f;
		}

		m_ForceDeltaX = m_ForceX * m_AccelerationNormalized * Time.deltaTime;
		m_ForceDeltaY = m_ForceY * m_AccelerationNormalized * Time.deltaTime;
		
		transform.Translate(new Vector3(m_ForceDeltaX, m_ForceDeltaY, 0f));
		// The drift is applied first, in local space, then MoveTowards pulls toward the end point;
		// before the homing time the multiplier is 0, so only the drift moves the heart.
		transform.position = Vector3.MoveTowards(transform.position, m_EndPoint, Time.deltaTime * m_GoToUIForceMultiplier);

		float d = (m_EndPoint - transform.position).magnitude;
		// A heart pays out once it is within 0.05 units; ResetStat runs after deactivation so the
		// next activation starts with a zero timer and fresh motion.
		if(d < 0.05f)
		{
			//Play SFX
			if(CPlayerData.m_HeartSFXAmount < 30)
			{
				float _lerp = Mathf.Clamp(CPlayerData.m_HeartSFXAmount * 0.1f, 0f, 1f);
				SoundManager.PlayAudio("SFX_GaintHeart1",1f, 1f + _lerp);
				CPlayerData.m_HeartSFXAmount++;
			}

			//Add Coin to Player
			CEventManager.QueueEvent(new CEventPlayer_AddCoin(1));

			gameObject.SetActive(false);
			ResetStat();
		}
	}
}
