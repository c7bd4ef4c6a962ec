/*
 * Handles a press-and-drag pointer, using touch on Android and iPhone and the mouse elsewhere.
 * TouchScreenButton arms tracking. While armed, Update raycasts from the pointer into the scene
 * and prints a message when the hit collider is tagged Trigger, and a button-0 release disarms
 * tracking and resets the stroke state. Separately, on every frame with horizontal pointer
 * movement, Update compares the pointer with the last stored position and, once it has moved far
 * enough, computes a screen angle and stores the new position. Start asks for 60 frames per
 * second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TouchRaycastBackup : MonoBehaviour
{
    
    RaycastHit hit;
    Ray ray;

    bool m_MouseDown;
    bool m_KeyisDown;
    bool m_FirstRayCast;
    bool m_IsMoving;

    /// <summary>
    /// Reference point for the movement angle. A zero vector means it is not yet set.
    /// </summary>
    private Vector3 m_MouseRotationCurrentPos;

    private Vector3 m_MouseStartPos,m_MouseCurrentPos;

    Vector3 m_EndPoint;

    Vector3 m_LastMouseCoordinate = Vector3.zero;

    public GameObject m_DebugRotation;

    public Text m_DebugText;

    List<Vector3> m_PointList = new List<Vector3>();

    // Use this for initialization
    void Start ()
    {
        Application.targetFrameRate = 60;
    }
	
	void Update ()
    {
        //mouse/touch released
        if(Input.GetMouseButtonUp(0))
        {
            m_MouseDown = false;
            EvaluateBrushRelease();
        }

        //mouse/touch held
        if(m_MouseDown)
        {
            // Only finger 0 in its Began or Moved phase drives the raycast, so a finger 0 held
            // still raycasts nothing that frame.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (touch.fingerId == 0)
                    {
                        if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                        {
                            EvaluateRaycast(touch.position);

                            // Shows how many touches are down.
                            m_DebugText.text = Input.touches.Length.ToString();
                        }
                    }
                }
            }
            else
            {
                EvaluateRaycast(Input.mousePosition);
            }
        }

        //mouse/touch moved
        if (IsMouseMove())
        {
            Vector3 inputPos = new Vector3();
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (touch.fingerId == 0)
                    {
                        if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                        {
                            inputPos = touch.position;
                        }
                    }
                }
            }
            else
            {
                inputPos = Input.mousePosition;
            }

            // On the first movement the reference is still zero, so it is set to the current
            // position and this frame's direction is zero.
            if (m_MouseRotationCurrentPos.magnitude == 0f)
            {
                m_MouseRotationCurrentPos = inputPos;
            }

            Vector3 direction = inputPos - m_MouseRotationCurrentPos;

            //new direction
            if (direction.sqrMagnitude >= 10)
            {
                float angle = Mathf.Atan2(-direction.y, direction.x) * Mathf.Rad2Deg;
                if (angle < 0f)
                {
                    angle += 360f;
                }
                m_MouseRotationCurrentPos = inputPos;
            }
        }
    }

    /// <summary>
    /// Reports whether the pointer moved horizontally since the last call, and updates the stored
    /// position as it goes. On mobile, fingers 0 and 1 both write the same stored coordinate, so
    /// the difference is measured from whichever finger moved last. Only x counts: a move from
    /// (100, 50) to (100, 80) returns false, and a frame with no moved finger leaves the difference
    /// at zero.
    /// </summary>
    bool IsMouseMove()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Vector3 difference = new Vector3();
            Vector3 currentPos = new Vector3();
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == 0)
                {
                    if (touch.phase == TouchPhase.Moved)
                    {
                        currentPos = touch.position;
                        difference = currentPos - m_LastMouseCoordinate;
                        m_LastMouseCoordinate = touch.position;
                    }           

                }
                else if (touch.fingerId == 1)
                {
                    if (touch.phase == TouchPhase.Moved)
                    {
                        currentPos = touch.position;
                        difference = currentPos - m_LastMouseCoordinate;
                        m_LastMouseCoordinate = touch.position;
                    }
                }
            }

            if (difference.x < 0 || difference.x > 0)
            {
                return true;
            }
        }
        else
        {
            Vector3 difference = Input.mousePosition - m_LastMouseCoordinate;
            m_LastMouseCoordinate = Input.mousePosition;
            if (difference.x < 0 || difference.x > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Restores normal time scale and allows the one-time raycast again. Zeroing the start position
    /// is the unset marker EvaluateRaycast checks, so the next press starts a fresh point list.
    /// </summary>
    void EvaluateBrushRelease()
    {
        Time.timeScale = 1.0f;
        m_FirstRayCast = false;
        m_MouseStartPos = Vector2.zero;
    }

    void EvaluateRaycast(Vector2 InputPosition)
    {        
        // The input's Vector2 is widened to Vector3 with z = 0. A zero start position marks a new
        // stroke, so the point list is emptied and the stroke begins here.
        if (m_MouseStartPos.magnitude == 0f)
        {

            if(m_PointList.Count > 0)
            {
                m_PointList.Clear();
            }
            m_MouseStartPos = InputPosition;
        }
        m_MouseCurrentPos = InputPosition;
        float distance = (m_MouseCurrentPos - m_MouseStartPos).magnitude;

        // This raycast runs once per stroke, until EvaluateBrushRelease clears m_FirstRayCast.
        if (!m_FirstRayCast)
        {
            m_FirstRayCast = true;
            ray = Camera.main.ScreenPointToRay(InputPosition);
            if (Physics.Raycast(ray, out hit))
            {
                Transform objectHit = hit.transform;

                if (hit.collider.tag == "Trigger")
                {

                    print("Eat");

                }
            }
        }

        // A magnitude is never negative, so this block runs on every call and the start position
        // follows the pointer. On a stroke's first call both blocks run, so the same point is
        // raycast twice.
        if (distance >= 0f)
        {
            m_MouseStartPos = m_MouseCurrentPos;
            ray = Camera.main.ScreenPointToRay(InputPosition);
            if (Physics.Raycast(ray, out hit))
            {
                Transform objectHit = hit.transform;

                if (hit.collider.tag == "Trigger")
                {

                    print("Eat");

                }
            }
        }
    }

    /// <summary>
    /// Starts a stroke by arming m_MouseDown, which stays set until the next button-0 release in
    /// Update.
    /// </summary>
    public void TouchScreenButton()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On mobile it only arms once the pressing touch is counted; on other platforms it
            // always arms.
            if (Input.touchCount > 0)
            {
                m_MouseDown = true;
            }
        }
        else
        {
            m_MouseDown = true;
        }
       
    }
}
