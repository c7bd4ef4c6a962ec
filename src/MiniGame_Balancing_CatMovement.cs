/*
 * Runs one object of the balancing mini-game; the cat flag selects between a cat that walks in
 * place and sways sideways, and any other object, which slides along its local -z. Nothing moves
 * until the first touch event. After that, random sway and held input shift the cat's x, and
 * drifting past |x| = 0.5 ragdolls it and reloads the scene. Each touched-sushi event adds a
 * point, and the sixth ends the run and queues a return to the cat scene 2 seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using RootMotion.Dynamics;

public class MiniGame_Balancing_CatMovement : MonoBehaviour
{
    [HideInInspector] private bool m_HasStarted=false;
    public Animator m_CatAnimator;
    public bool m_IsCat;
    float m_PlayerOffsetAmount=0f;
    float m_PlayerLeftRightSpeed=0.002f;
    float m_OffsetAmount=0f;
    bool m_IsOffsetLeft;
    float m_OffsetChangeTimer=0f;
    float m_OffsetChangeTimerMax;
    float m_HalfScreenWidth;
    bool m_IsMouseDown=false;
    int m_SwayStopChance = 3;
    public PuppetMaster m_PuppetMaster;
    float m_DefaultPinWeight;
    float m_DefaultMuscleWeight;
    float m_Height;
    float m_OriginalHeight;
    public GameObject m_CatCollider;
    Rigidbody m_Rigidbody;
    bool m_IsLose;
    bool m_IsStartSway=false;
    float m_StartSwayTimer=0f;
    int m_Point=0;
    bool m_HasWin=false;


    // Use this for initialization
    void Start()
    {
        m_HalfScreenWidth=Screen.width*0.5f;
        m_OffsetChangeTimerMax=Random.Range(0.5f,3f);
        // Only the cat caches its rigidbody and puppet settings; every later use of them is inside
        // a cat check.
        if(m_IsCat)
        {
          m_DefaultPinWeight=m_PuppetMaster.pinWeight;
          m_DefaultMuscleWeight=m_PuppetMaster.muscleWeight;
          m_OriginalHeight=transform.position.y;
            m_Rigidbody=GetComponent<Rigidbody>();
        }
    }

    IEnumerator Restart()
    {
        yield return new WaitForSeconds (2f);
        SceneManager.LoadScene("MiniGame_Balancing");
    }

    // Update is called once per frame
    void Update ()
    {
        // A win freezes all movement, including the slide of non-cat objects.
        if(m_HasWin)
        {
            return;
        }

      if(!m_HasStarted)
      {
        return;
      }

        if(m_IsCat)
        {
            // After each sway stop, the cat stays still for 1.5 s before swaying again.
            if(!m_IsStartSway)
            {
                m_StartSwayTimer+=Time.deltaTime;
                if(m_StartSwayTimer>1.5f)
                {
                    m_StartSwayTimer=0f;   
                    m_IsStartSway=true;
                }
            }

            // The loss threshold is |x| above 0.5: x = 0.6 gives angle 1.2. m_IsLose keeps the
            // fall and the scene reload from starting twice.
            float angle=Mathf.Abs(transform.position.x)*2f;
            float x=Mathf.Clamp(1-angle,0f,1f);

            if(angle>1f && !m_IsLose)
            {
                m_IsLose=true;
                m_Rigidbody.isKinematic=false;
                GetComponent<Collider>().enabled=false;
                m_CatCollider.GetComponent<Collider>().enabled=false;
                m_PuppetMaster.pinWeight=0.3f;
                m_PuppetMaster.muscleWeight=0.2f;
                StartCoroutine(Restart());
            }

            

            // The right half of the screen pushes toward -x and the left half toward +x. The
            // offset grows by 0.002 per second held and is added to x every frame without time
            // scaling, so a held touch accelerates: after 1 s at 60 fps the cat moves 0.002 per
            // frame.
            if(m_IsMouseDown)
            {
                if(Input.mousePosition.x>m_HalfScreenWidth)
                {
                    m_PlayerOffsetAmount-=Time.deltaTime*m_PlayerLeftRightSpeed;
                }
                else if(Input.mousePosition.x<=m_HalfScreenWidth)
                {
                    m_PlayerOffsetAmount+=Time.deltaTime*m_PlayerLeftRightSpeed;
                }
            }

            // The touch start comes from an event, but the release is read straight from the mouse
            // button, and it also zeroes the accumulated push.
            if(Input.GetMouseButtonUp(0))
            {
                m_IsMouseDown=false;
                m_PlayerOffsetAmount=0f;
            }
            
            m_OffsetChangeTimer+=Time.deltaTime;
            if(m_OffsetChangeTimer>m_OffsetChangeTimerMax)
            {
                m_OffsetChangeTimer=0f;
                // The first interval is 0.5 to 3 s, set in Start; later intervals are 1 to 5 s.
                m_OffsetChangeTimerMax=Random.Range(1f,5f);
                m_IsOffsetLeft=!m_IsOffsetLeft;
            }

            

            if(m_IsStartSway)
            {
                if(m_IsOffsetLeft)
                {
                    m_OffsetAmount=-0.015f;
                }
                else if(!m_IsOffsetLeft)
                {
                    m_OffsetAmount=0.015f;
                }
                // Integer Random.Range excludes 100, so each swaying frame has a 3 in 100 chance
                // of ending the sway.
                int num=Random.Range(0,100);
                print(num);
                if(num<m_SwayStopChance)
                {
                    m_IsStartSway=false;
                    m_OffsetAmount=0f;
                }
            }

            transform.position+=new Vector3(Time.deltaTime*m_OffsetAmount+m_PlayerOffsetAmount,0f,0f);

            

        }
        else
        {
            // Non-cat objects move 1 unit per second along their own -z.
            transform.Translate(new Vector3(0f,0f,-Time.deltaTime));
        }
    }

    #region EVENT LISTENERS
    void OnEnable ()
    {
        if(Application.isPlaying||Application.isMobilePlatform)
        {
          CEventManager.AddListener<CEventPlayer_MiniGameBalancingTouchSushi>(CPlayer_OnMiniGameBalancingTouchSushi);
          CEventManager.AddListener<CEventPlayer_TouchScreen>(CPlayer_OnTouchScreen);
        }
    }
    void OnDisable ()
    {
        if(Application.isPlaying||Application.isMobilePlatform)
        {
          CEventManager.RemoveListener<CEventPlayer_MiniGameBalancingTouchSushi>(CPlayer_OnMiniGameBalancingTouchSushi);
          CEventManager.RemoveListener<CEventPlayer_TouchScreen>(CPlayer_OnTouchScreen);
        }
    }
    void CPlayer_OnTouchScreen (CEventPlayer_TouchScreen evt)
    {
        m_IsMouseDown=true;

        if(!m_HasStarted)
        {
            m_HasStarted=true;

            if(m_IsCat)
            {
                // m_Rigidbody sits on this object, so these lines reset the cat to its parent's
                // origin and hold it kinematic as walking starts.
                m_Rigidbody.transform.localPosition=Vector3.zero;
                m_Rigidbody.transform.localRotation=Quaternion.identity;
                m_Rigidbody.useGravity=false;
                m_Rigidbody.isKinematic=true;
                m_PuppetMaster.muscles[1].props.pinWeight=0f;

                m_CatAnimator.SetBool("isWalking",true);
            }
        }
    }
    void CPlayer_OnMiniGameBalancingTouchSushi (CEventPlayer_MiniGameBalancingTouchSushi evt)
    {
        m_Point++;

        // The win comes on the sixth sushi, since m_Point must exceed 5.
        if(m_Point>5)
        {
            m_HasWin=true;

            if(m_IsCat)
            {
                m_CatAnimator.SetBool("isWalking",false);
                // Physics returns on a win, letting the cat settle under gravity from its parent's
                // origin.
                m_Rigidbody.useGravity=true;
                m_Rigidbody.isKinematic=false;
                transform.localPosition=Vector3.zero;
                StartCoroutine(BackToCatScene());
            }
        }
    }

    IEnumerator BackToCatScene()
    {
        yield return new WaitForSeconds (2f);
        CEventManager.QueueEvent (new CEventPlayer_GoCatScene());
    }
    #endregion
}
