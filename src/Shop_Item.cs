/*
 * A shop item that grows and moves forward in z while it is the selected item and shrinks back
 * otherwise, easing toward the target scale and depth every frame at a rate of 8. Selection comes
 * from CEventPlayer_UpdateUIItemStatus: the item whose GameObject matches the event is selected,
 * and every other item is deselected and has gravity turned on for its second child's Rigidbody.
 * Each status update also hides every listening item's star image.
 */
using UnityEngine;

public class Shop_Item : MonoBehaviour
{
	private bool m_IsSelected;

	private float m_InitPosX;
	private float m_InitPosY;
	private float m_MinimizedScale = 0.5f;
	private float m_MaximizedScale = 0.8f; 
	private float m_MaximizedPosZ = 0.75f;
	private float m_CurrentPosZ;
	private float m_CurrentScale;
	private float m_ScaleLerpSpeed = 8f;
	private float m_PosLerpSpeed = 8f; 
	

	private Rigidbody m_Rigidbody;
	private GameObject m_StarImage;

	void Start()
	{
		// x and y stay fixed at their start values; only z and scale are animated.
		m_InitPosX = transform.localPosition.x;
		m_InitPosY = transform.localPosition.y;

		m_CurrentScale = m_MinimizedScale;

		// Only items with a second child get a Rigidbody; without one, EnableGravity does nothing.
		if(transform.childCount > 1)
		{
			m_Rigidbody = transform.GetChild(1).GetComponent<Rigidbody>();
		}

		m_StarImage = transform.GetChild(0).gameObject;
	}

	void Update()
	{
		if(!m_IsSelected)
		{
			// An exponential ease: at 60 fps each frame closes about 13% of the remaining gap
			// (8/60).
			m_CurrentScale = Mathf.Lerp(m_CurrentScale, m_MinimizedScale, Time.deltaTime * m_ScaleLerpSpeed);
			m_CurrentPosZ = Mathf.Lerp(m_CurrentPosZ, 0f, Time.deltaTime * m_PosLerpSpeed);

			transform.localScale = new Vector3(m_CurrentScale, m_CurrentScale, m_CurrentScale);
			transform.localPosition = new Vector3(m_InitPosX, m_InitPosY, m_CurrentPosZ);
		}
		else
		{
			m_CurrentScale = Mathf.Lerp(m_CurrentScale, m_MaximizedScale, Time.deltaTime * m_ScaleLerpSpeed);
			m_CurrentPosZ = Mathf.Lerp(m_CurrentPosZ, m_MaximizedPosZ, Time.deltaTime * m_PosLerpSpeed);

			transform.localScale = new Vector3(m_CurrentScale, m_CurrentScale, m_CurrentScale);
			transform.localPosition = new Vector3(m_InitPosX, m_InitPosY, m_CurrentPosZ);
		}
	}

	void OnEnable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
			CEventManager.AddListener<CEventPlayer_UpdateUIItemStatus>(CPlayer_OnUpdateItemStatus);
	}
	
	void OnDisable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
			CEventManager.RemoveListener<CEventPlayer_UpdateUIItemStatus>(CPlayer_OnUpdateItemStatus);
	}

	void CPlayer_OnUpdateItemStatus(CEventPlayer_UpdateUIItemStatus evt)
	{
		m_StarImage.SetActive(false);

		if(gameObject == evt.m_Item)
		{
			m_IsSelected = true;
		}
		else
		{
			m_IsSelected = false;
			EnableGravity();
		}
	}

	void EnableGravity()
	{
		if(m_Rigidbody)
		{
			// Switches the child from kinematic to physics-driven, with gravity and free rotation;
			// this class never switches it back.
			m_Rigidbody.isKinematic = false;
			m_Rigidbody.freezeRotation = false;
			m_Rigidbody.useGravity = true;
		}
	}
}
