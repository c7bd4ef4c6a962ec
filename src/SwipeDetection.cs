/*
 * Turns a press-and-release, or a press held past 0.1 seconds, into one of four swipe directions.
 * Only a downward swipe has an effect, which is to queue an event. TouchScreenButton records the
 * start position and time, and Update then checks the gesture each frame. Detection pauses between
 * the game-started and game-ended events, and it stays off once a scene-change event arrives.
 */
using UnityEngine;
using GameDataEditor;

public class SwipeDetection : MonoBehaviour
{
    bool m_IsGameStarted = false;
    bool m_IsChangingScene = false;

    /// <summary>
    /// A swipe matches a direction only if its angle to that axis is under 44 degrees, so a swipe
    /// at exactly 45 degrees matches nothing.
    /// </summary>
    private const float mAngleRange = 44;
    private const float mMinSwipeDist = 20.0f;
    private const float mMinVelocity = 4.0f;

    Vector2 mStartPosition;
    float mSwipeStartTime;

    private readonly Vector2 mXAxis = new Vector2(1f, 0f);
    private readonly Vector2 mYAxis = new Vector2(0f, 1f);

	bool m_FingerTouched = false;
	float m_FingerTouchTime = 0f;

    // Update is called once per frame
    void Update()
    {
        if (m_IsGameStarted)
            return;

        if (m_IsChangingScene)
            return;

        SwipeDetectionFunction();
    }

    void SwipeDetectionFunction()
    {
        if(m_FingerTouched == true)
        {
            m_FingerTouchTime += Time.deltaTime;
        }
		// The gesture ends on mouse-up or on the first frame the summed hold time passes 0.1
		// seconds, so a slow drag is judged by where the pointer is at that moment.
		if (Input.GetMouseButtonUp(0) || m_FingerTouchTime > 0.1f)
        {
			if (m_FingerTouched == true)
			{
				m_FingerTouched = false;
				m_FingerTouchTime = 0.0f;
				float swipeEndTime = Time.time;
				float swipeTime = swipeEndTime - mSwipeStartTime;

				Vector2 swipeEndPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

				Vector2 swipe = swipeEndPosition - mStartPosition;
                
				// Screen pixels per second: 50 pixels in 0.2 seconds gives 250, well above the
				// minimum of 4.
				float swipeVelocity = swipe.magnitude / swipeTime;

				if (swipeVelocity > mMinVelocity && swipe.magnitude > mMinSwipeDist)
				{
					// if the swipe has enough magnitude, normalize it and compare it to the reference
					swipe.Normalize();

					// Worked case: (30, -40) normalizes to (0.6, -0.8), about 53 degrees from X,
					// so neither left nor right. From Y it is about 143 degrees, and 180 minus 143
					// is 37, under 44, so it counts as a downward swipe.
					float swipeAngle = Vector2.Dot(swipe, mXAxis);         // compare the angle with the X axis
					swipeAngle = Mathf.Acos(swipeAngle) * Mathf.Rad2Deg;
					if (swipeAngle < mAngleRange)
					{
						OnSwipeRight();
					}
					else if ((180.0f - swipeAngle) < mAngleRange)
					{
						OnSwipeLeft();
					}
					else
					{
						swipeAngle = Vector2.Dot(swipe, mYAxis);           // compare the angle with the Y axis
						swipeAngle = Mathf.Acos(swipeAngle) * Mathf.Rad2Deg;
						if (swipeAngle < mAngleRange)
						{
							OnSwipeTop();
						}
						else if ((180.0f - swipeAngle) < mAngleRange)
						{
							OnSwipeBottom();
						}
					}
				}
			}
        }
    }

	void ResetTouch()
	{
		m_FingerTouched = false;
		m_FingerTouchTime = 0.0f;
	}

    void OnSwipeLeft()
    {
    }

    void OnSwipeRight()
    {
    }
    void OnSwipeTop()
    {
    }

    void OnSwipeBottom()
    {
        CEventManager.QueueEvent(new CEventPlayer_SwipedDown());
    }

    public void TouchScreenButton()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On Android and iPhone, a press starts a gesture only with exactly one finger down;
            // other platforms always start one.
            if (Input.touchCount == 1)
            {
                mStartPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                mSwipeStartTime = Time.time;
                m_FingerTouched = true;
            }
        }
        else
        {
            mStartPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            mSwipeStartTime = Time.time;
            m_FingerTouched = true;
        }
    }

    void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
            CEventManager.AddListener<CEventPlayer_PlayerGameEnded>(CPlayer_OnGameEnded);
            CEventManager.AddListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnGameStarted);
            CEventManager.RemoveListener<CEventPlayer_PlayerGameEnded>(CPlayer_OnGameEnded);
            CEventManager.RemoveListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
        }
    }

	void CPlayer_OnGameStarted(CEventPlayer_PlayerGameStarted evt)
	{
		m_IsGameStarted = true;
	}

	void CPlayer_OnGameEnded(CEventPlayer_PlayerGameEnded evt)
	{
		m_IsGameStarted = false;
	}

	void CPlayer_OnChangeScene(CEventPlayer_ChangeScene evt)
	{
		m_IsChangingScene = true;
	}
}
