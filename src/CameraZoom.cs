/*
 * Moves the camera along its local z axis toward a target position that zoom events change, easing
 * it there a little each frame. The target starts at the camera's own start position, and a zoom
 * amount of zero puts it back there.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {
	
	private Vector3 m_DefaultPos;
	/// <summary>
	/// Target position that Update eases the camera toward; only its z is changed by zoom events.
	/// </summary>
	private Vector3 m_LerpPos;
	public float m_ZoomSpeed = 1f;
	// Use this for initialization
	private void Awake() {
		m_DefaultPos = transform.position;
		m_LerpPos = m_DefaultPos;
	}

	private void Update() {

		// Each frame covers the fraction deltaTime × m_ZoomSpeed of the remaining gap, so motion
		// slows as it nears the target. At 60 fps with speed 1, about 1.7% of the gap is closed
		// per frame. Lerp clamps that fraction at 1.
		transform.position = Vector3.Lerp(transform.position, m_LerpPos, Time.deltaTime * m_ZoomSpeed);
	}
	
	/************************************************************************/
	/* EVENT DISPATCHER                                                     */
	/************************************************************************/
	private void OnEnable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.AddListener<CEventPlayer_ZoomCamera>(CPlayer_OnZoomCamera);
		}
	}
	
	private void OnDisable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.RemoveListener<CEventPlayer_ZoomCamera>(CPlayer_OnZoomCamera);
		}
	}
	
	private void CPlayer_OnZoomCamera(CEventPlayer_ZoomCamera evt)
	{
		if(evt.m_ZoomAmount == 0)
		{

			m_LerpPos = m_DefaultPos;
			return;
		}

		// Amounts add up: two events of +2 put the target 4 units past its previous z.
		m_LerpPos = new Vector3(m_LerpPos.x, m_LerpPos.y, m_LerpPos.z + evt.m_ZoomAmount);
	}
}
