/*
 * Moves the camera along x toward the midpoint between m_Player and m_Enemy, and along z toward a
 * zoom depth set by their x distance. Awake scales the x bounds by screen aspect. Each Update
 * advances a timer, recomputes the target every 0.1 seconds, eases the position toward it, then
 * sets the zoom target and bounds for the next frame.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	public Transform 	m_Player;
	public Transform 	m_Enemy;
	private float		m_DefaultCamBoundMinX;
	private float		m_DefaultCamBoundMaxX;
	private float 		m_CalculateCamPosTimer;
	private float		m_LerpToPosX;
	private float		m_DeltaPosX;
	private float		m_DefaultPosZ;
	private float		m_LerpToPosZ;
	private float 		m_ScreenRatioMultiplier;

	private float 		m_LerpSpeedX				= 2.5f;
	private float 		m_LerpSpeedZ				= 2.5f;
	private float 		m_CamBoundMinX				= -1.5f;
	private float 		m_CamBoundMaxX				= 1.5f;
	private float 		m_CalculateCamPosTimeInterval = 0.1f;
	private float 		m_ZoomInPosZ				= -1.5f;
	private float		m_StartZoomDeltaPosX		= 3f;

	public UnityEngine.UI.Text text;

	// Use this for initialization
	void Awake ()
	{
		m_DefaultPosZ = transform.position.z;
		m_LerpToPosZ = m_DefaultPosZ;

		float ratio 			= (float)Screen.width / (float)Screen.height;
	
		// Aspect is measured relative to 1.778. A 4:3 screen gives 0.75, so bounds of ±1.5 become
		// ±1.875; wider screens narrow them.
		m_ScreenRatioMultiplier = ratio / 1.778f;
		m_CamBoundMinX = m_CamBoundMinX + m_CamBoundMinX * (1f - m_ScreenRatioMultiplier) ;
		m_CamBoundMaxX = m_CamBoundMaxX + m_CamBoundMaxX * (1f - m_ScreenRatioMultiplier) ;

		// Kept so that zooming out can return to the aspect-scaled bounds.
		m_DefaultCamBoundMinX = m_CamBoundMinX;
		m_DefaultCamBoundMaxX = m_CamBoundMaxX;
	}
	
	// Update is called once per frame
	void Update ()
	{
		AddTimer ();
		CalculateCameraPos ();
		LerpToCameraPos ();
		EvaluateZoomIn ();
	}
	
	void AddTimer()
	{
		m_CalculateCamPosTimer += Time.deltaTime; 
	}
	
	void LerpToCameraPos ()
	{
		// The lerp factor is deltaTime times 2.5, so at 60 frames per second about 4% of the gap
		// closes each frame.
		float newPosX = Mathf.Lerp (transform.position.x, m_LerpToPosX, Time.deltaTime * m_LerpSpeedX);
		float newPosZ = Mathf.Lerp (transform.position.z, m_LerpToPosZ, Time.deltaTime * m_LerpSpeedZ);
		transform.position = new Vector3 (newPosX, transform.position.y, newPosZ);
	}

	void CalculateCameraPos ()
	{
		if (m_CalculateCamPosTimer > m_CalculateCamPosTimeInterval) {
			// With the player at x -2 and the enemy at 4, the target is 1 and the distance 6; the
			// target is then clamped to the current bounds.
			m_LerpToPosX = ((m_Player.position + m_Enemy.position) * 0.5f).x;
			m_DeltaPosX = Mathf.Abs ((m_Player.position - m_Enemy.position).x);
			m_LerpToPosX = Mathf.Clamp (m_LerpToPosX, m_CamBoundMinX, m_CamBoundMaxX);
			m_CalculateCamPosTimer = 0;
		}
	}

	void EvaluateZoomIn ()
	{
		// Under a distance of 3, t = 1 - distance/3. At 1.5, t is 0.5, so z targets halfway from
		// the start depth to -1.5 and the bounds widen halfway toward ±4. The distance is 0 until
		// the first recompute, so the first frames target full zoom.
		if (m_DeltaPosX < m_StartZoomDeltaPosX) {
			m_LerpToPosZ = Mathf.Lerp (m_DefaultPosZ, m_ZoomInPosZ, 1 - (m_DeltaPosX / m_StartZoomDeltaPosX));
			m_CamBoundMinX = Mathf.Lerp (m_DefaultCamBoundMinX, -4f, 1 - (m_DeltaPosX / m_StartZoomDeltaPosX));
			m_CamBoundMaxX = Mathf.Lerp (m_DefaultCamBoundMaxX, 4f, 1 - (m_DeltaPosX / m_StartZoomDeltaPosX));
			
		} else if (m_DeltaPosX > m_StartZoomDeltaPosX) {
			// Here distance/3 exceeds 1 and Mathf.Lerp clamps it, so z targets the start depth
			// minus 0.5 and the bounds return to their defaults.
			m_LerpToPosZ = Mathf.Lerp (m_ZoomInPosZ, m_DefaultPosZ - 0.5f, m_DeltaPosX / m_StartZoomDeltaPosX);
			m_CamBoundMinX = Mathf.Lerp (m_CamBoundMinX, m_DefaultCamBoundMinX, m_DeltaPosX / m_StartZoomDeltaPosX);
			m_CamBoundMaxX = Mathf.Lerp (m_CamBoundMaxX, m_DefaultCamBoundMaxX, m_DeltaPosX / m_StartZoomDeltaPosX);
		} else {
			// At exactly 3, t is 1, which gives the start depth and the default bounds.
			m_LerpToPosZ = Mathf.Lerp (m_ZoomInPosZ, m_DefaultPosZ, m_DeltaPosX / m_StartZoomDeltaPosX);
			m_CamBoundMinX = Mathf.Lerp (m_CamBoundMinX, m_DefaultCamBoundMinX, m_DeltaPosX / m_StartZoomDeltaPosX);
			m_CamBoundMaxX = Mathf.Lerp (m_CamBoundMaxX, m_DefaultCamBoundMaxX, m_DeltaPosX / m_StartZoomDeltaPosX);
		}
	}
}
