/*
 * Animates one item in a UI row. Every frame it eases toward a large, forward pose when selected
 * and a small resting pose otherwise. Events that name a single object set the selection and the
 * lit or unlit look, so each item checks whether the event refers to itself.
 */
using UnityEngine;

public class UI_InvtItem : MonoBehaviour {
	private bool m_IsSelected;
	private float m_InitPosX;
	private float m_CurrentPosZ;
	private float m_CurrentScale;

	private float m_MinimizedScale = 0.5f;
	private float m_MaximizedScale = 1.25f;
	private float m_MaximizedPosZ = -0.75f;

	private float m_ScaleLerpSpeed = 10f;
	private float m_PosLerpSpeed = 8f;

	private GameObject m_UnlitObj;
	private GameObject m_LitObj;


	// Use this for initialization
	void Start () {
		m_InitPosX = transform.position.x;
		m_CurrentScale = m_MinimizedScale;

		// Expects child 0 to hold the unlit look as its first child and the lit look as its
		// second.
		m_UnlitObj = transform.GetChild(0).transform.GetChild(0).gameObject;
		m_LitObj = transform.GetChild(0).transform.GetChild(1).gameObject;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!m_IsSelected)
		{
			// Lerp closes a fixed share of the gap each frame: at 60 fps, scale moves about 1/6 of
			// the way and z about 2/15. Mathf.Lerp clamps t to 1, so a frame longer than 0.1 s
			// snaps the scale straight to its target.
			m_CurrentScale = Mathf.Lerp(m_CurrentScale, m_MinimizedScale, Time.deltaTime * m_ScaleLerpSpeed);
			m_CurrentPosZ = Mathf.Lerp(m_CurrentPosZ, 0, Time.deltaTime * m_PosLerpSpeed);

			transform.localScale = new Vector3(m_CurrentScale, m_CurrentScale, m_CurrentScale);
			// x stays at the value read in Start, and y is fixed at 0.
			transform.localPosition = new Vector3(m_InitPosX, 0, m_CurrentPosZ);
		}
		else
		{
			m_CurrentScale = Mathf.Lerp(m_CurrentScale, m_MaximizedScale, Time.deltaTime * m_ScaleLerpSpeed);
			m_CurrentPosZ = Mathf.Lerp(m_CurrentPosZ, m_MaximizedPosZ, Time.deltaTime * m_PosLerpSpeed);

			transform.localScale = new Vector3(m_CurrentScale, m_CurrentScale, m_CurrentScale);
			transform.localPosition = new Vector3(m_InitPosX, 0, m_CurrentPosZ);
		}
	}

	void OnEnable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.AddListener<CEventPlayer_UpdateUIItemStatus>(CPlayer_OnUpdateItemStatus);
			CEventManager.AddListener<CEventPlayer_UpdateUIItemVisibility>(CPlayer_OnUpdateItemVisibility);
		}
	}

	void OnDisable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.RemoveListener<CEventPlayer_UpdateUIItemStatus>(CPlayer_OnUpdateItemStatus);
			CEventManager.RemoveListener<CEventPlayer_UpdateUIItemVisibility>(CPlayer_OnUpdateItemVisibility);
		}
	}

	private void CPlayer_OnUpdateItemStatus(CEventPlayer_UpdateUIItemStatus evt)
	{
		// Every item hears this event, so selecting one deselects all the others.
		if(gameObject == evt.m_Item)
		{
			m_IsSelected = true;
		}
		else
		{	
			m_IsSelected = false;
		}
	}

	private void CPlayer_OnUpdateItemVisibility(CEventPlayer_UpdateUIItemVisibility evt)
	{
		if(gameObject == evt.m_Item)
		{
			// Looks the children up here in case this event arrives before Start has run.
			if(!m_UnlitObj)
			{
				m_UnlitObj = transform.GetChild(0).transform.GetChild(0).gameObject;
				m_LitObj = transform.GetChild(0).transform.GetChild(1).gameObject;
			}

			if(!evt.m_IsVisible)
			{
				m_UnlitObj.SetActive(true);
				m_LitObj.SetActive(false);
			}
			else
			{
				m_UnlitObj.SetActive(false);
				m_LitObj.SetActive(true);
			}
		}
	}
}
