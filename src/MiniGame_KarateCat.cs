/*
 * Runs one object of the karate mini-game: a cat-flagged object walks in place and sways on x,
 * while every other object drifts along its local -z. Play starts on the first touch event. After
 * that, random sway and held screen input shift the cat, and passing |x| = 0.5 drops it into a
 * ragdoll and reloads the karate scene after 2 seconds. Points come from touched-sushi events, and
 * the sixth one wins, queuing a return to the cat scene 2 seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using RootMotion.Dynamics;

public class MiniGame_KarateCat : MonoBehaviour
{
    [HideInInspector]
    bool m_HasStarted = false;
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
        // Rigidbody and puppet values are fetched only for the cat; every later use of them is
        // inside a cat check.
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
        SceneManager.LoadScene("MiniGame_Karate");
    }

    // Update is called once per frame
    void Update ()
    {
        // Both a win and the wait for the first touch halt every object, not only the cat.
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
            // A 1.5 s pause comes before the first sway and before each restart after a random
            // stop.
            if(!m_IsStartSway)
            {
                m_StartSwayTimer+=Time.deltaTime;
                if(m_StartSwayTimer>1.5f)
                {
                    m_StartSwayTimer=0f;   
                    m_IsStartSway=true;
                }
            }

            // The value is |x| doubled, so the threshold of 1 means |x| above 0.5; for example, x
            // = -0.55 gives 1.1 and ends the run once.
            float angle=Mathf.Abs(transform.position.x)*2f;
            float x=Mathf.Clamp(1-angle,0f,1f);

            if(angle>1f && !m_IsLose)
            {
                m_IsLose=true;
                m_Rigidbody.isKinematic=false;
                GetComponent<Collider>().enabled=false;
                m_CatCollider.GetComponent<Collider>().enabled=false;
                // Lowering the pin and muscle weights lets the puppet go limp as it falls.
                m_PuppetMaster.pinWeight=0.3f;
                m_PuppetMaster.muscleWeight=0.2f;
                StartCoroutine(Restart());
            }

            

            // Held input builds speed rather than position: m_PlayerOffsetAmount grows by 0.002
            // per second and is added whole each frame, so after two seconds held at 60 fps the
            // cat moves 0.004 per frame. Touching right of centre pushes toward -x.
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

            // Releasing the mouse button drops the built-up push at once; the touch flag is set
            // only by the touch event.
            if(Input.GetMouseButtonUp(0))
            {
                m_IsMouseDown=false;
                m_PlayerOffsetAmount=0f;
            }
            
            m_OffsetChangeTimer+=Time.deltaTime;
            if(m_OffsetChangeTimer>m_OffsetChangeTimerMax)
            {
                m_OffsetChangeTimer=0f;
                // The sway direction flips at random intervals: first 0.5 to 3 s from Start, then
                // 1 to 5 s.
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
                // The upper bound is excluded, so only values 0, 1 or 2 stop the sway: a 3 in 100
                // chance per swaying frame.
                int num=Random.Range(0,100);
                print(num);
                if(num<m_SwayStopChance)
                {
                    m_IsStartSway=false;
                    m_OffsetAmount=0f;
                }
            }

            // Sway adds 0.015 per second, while the player push is added per frame.
            transform.position+=new Vector3(Time.deltaTime*m_OffsetAmount+m_PlayerOffsetAmount,0f,0f);

            

        }
        else
        {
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
                // Resets this object, which holds m_Rigidbody, to its parent's origin, kinematic
                // and without gravity, and unpins muscle index 1 before walking starts.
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

        // m_Point above 5 means the sixth event wins.
        if(m_Point>5)
        {
            m_HasWin=true;

            if(m_IsCat)
            {
                m_CatAnimator.SetBool("isWalking",false);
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
