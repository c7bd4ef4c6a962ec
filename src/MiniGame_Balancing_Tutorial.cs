/*
 * Alternates two hint panels, each made of an image and a text, by fading one side in while the
 * other fades out every 1.5 s. The first touch event fades all four out and stops the cycle for
 * good.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGame_Balancing_Tutorial : MonoBehaviour
{
    public Image m_ImageLeft;
    public Image m_ImageRight;
    public Text m_TextLeft;
    public Text m_TextRight;
    bool m_IsLeft;
    float m_FadeTimer;
    float m_FadeTimerMax = 1.5f;
    float m_FadeGraphicTimeMax=0.75f;
    bool m_HasStarted;


    // Use this for initialization
    void Start ()
    {
        Color color=new Vector4(1f,1f,1f,0f);
        // Shows the right hint first, since FadeLeft hides the left side.
        FadeLeft();
	}

    // Update is called once per frame
    void Update ()
    {
        if(m_HasStarted)
        {
            return;
        }

        m_FadeTimer+=Time.deltaTime;
        if(m_FadeTimer>m_FadeTimerMax)
        {
            m_FadeTimer=0f;
            // Toggling before the branch means the first switch, at 1.5 s, calls FadeRight, which
            // shows the left side.
            m_IsLeft=!m_IsLeft;

            if(m_IsLeft)
            {
                FadeRight();
            }
            else
            {
                FadeLeft();
            }
        }
    }

    void FadeLeft()
    {
        // Each fade takes 0.75 s, half the 1.5 s cycle, and passes true so it ignores the time
        // scale.
        m_ImageLeft.CrossFadeAlpha(0f,m_FadeGraphicTimeMax,true);
        m_TextLeft.CrossFadeAlpha(0f,m_FadeGraphicTimeMax,true);
        m_ImageRight.CrossFadeAlpha(1f,m_FadeGraphicTimeMax,true);
        m_TextRight.CrossFadeAlpha(1f,m_FadeGraphicTimeMax,true);
    }

    void FadeRight()
    {
        m_ImageLeft.CrossFadeAlpha(1f,m_FadeGraphicTimeMax,true);
        m_TextLeft.CrossFadeAlpha(1f,m_FadeGraphicTimeMax,true);
        m_ImageRight.CrossFadeAlpha(0f,m_FadeGraphicTimeMax,true);
        m_TextRight.CrossFadeAlpha(0f,m_FadeGraphicTimeMax,true);
    }

    void FadeAll()
    {
        m_ImageLeft.CrossFadeAlpha(0f,m_FadeGraphicTimeMax,true);
        m_TextLeft.CrossFadeAlpha(0f,m_FadeGraphicTimeMax,true);
        m_ImageRight.CrossFadeAlpha(0f,m_FadeGraphicTimeMax,true);
        m_TextRight.CrossFadeAlpha(0f,m_FadeGraphicTimeMax,true);
    }


    #region EVENT LISTENERS
    void OnEnable ()
    {
        if(Application.isPlaying||Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_TouchScreen>(CPlayer_OnTouchScreen);
        }
    }
    /// <summary>
    /// Unsubscribing on disable stops a disabled tutorial from reacting to touches.
    /// </summary>
    void OnDisable ()
    {
        if(Application.isPlaying||Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_TouchScreen>(CPlayer_OnTouchScreen);
        }
    }
    void CPlayer_OnTouchScreen (CEventPlayer_TouchScreen evt)
    {
        // The first touch starts the game: the hints fade out and stop cycling.
        if(!m_HasStarted)
        {
            m_HasStarted=true;
            FadeAll();
        }
    }
    #endregion
}
