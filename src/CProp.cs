/*
 * Drives a throwable prop through two modes. At rest, and before the game starts, its colliders
 * are off and its root rigidbody is kinematic. A pick-up hands motion to a follow-mouse component
 * and a physics child, and a release or game event snaps the root to the child's pose and gives
 * physics back. While the prop is held and brushing, a value multiplier drains toward a floor;
 * otherwise it refills toward m_LastingValue. Brushing must be renewed within a second or it
 * lapses.
 */
using UnityEngine;

public class CProp : MonoBehaviour
 {
    bool m_IsGameStarted;
    FollowMouse m_FollowMouseComponent;
    Rigidbody m_Rigidbody;
   public float m_PropPower=1f;
   float m_MinValueMultiplier=0.01f;

    Collider[] m_ColliderList;

    public Vector3 m_InitialRotation;

    public string m_PropName;

    bool m_IsBrushingCat=false;

    float m_BrushingTimer=0f;

    bool m_IsHoldingProp;

    Rigidbody m_ChildRigidbody;

    public float m_PropValueMultiplier=1f;

    public float m_LastingValue = 1f;

    #region MONOBEHAVIOUR   
   void Awake ()
   {
       m_FollowMouseComponent=GetComponent<FollowMouse>();
       m_Rigidbody=GetComponent<Rigidbody>();
       m_ColliderList=GetComponents<Collider>();

       // Requires a second child carrying a Rigidbody; that child swings under gravity while the
       // prop is held.
       m_ChildRigidbody=transform.GetChild(1).GetComponent<Rigidbody>();
   }

   void Start ()
   {
        DisablePhysicsMovement();

        m_PropValueMultiplier=m_LastingValue;
   }

   void SetColliderEnable (bool enable)
   {
       for(int i=0;i<m_ColliderList.Length;i++)
       {
           m_ColliderList[i].enabled=enable;
       }
   }

   void DisablePhysicsMovement()
   {
       SetColliderEnable(false);

       m_Rigidbody.isKinematic=true;
       m_Rigidbody.useGravity=false;
       m_Rigidbody.freezeRotation=true;
   }

   void Update ()
   {
       if(m_IsBrushingCat)
       {
           m_BrushingTimer+=Time.deltaTime;
           // Brushing lapses 1 second after the last ResetBrushingTimer call unless it is renewed.
           if(m_BrushingTimer>1f)
           {
               m_BrushingTimer=0f;
               m_IsBrushingCat=false; //change the item to not being used
           }
           if(m_IsHoldingProp)
           {
                // Drains 0.15 per second while held and brushing, so from 1.0 it reaches the 0.01
                // floor after about 6.6 s; a frame that overshoots below the floor is clamped on
                // the next frame.
                if(m_PropValueMultiplier>m_MinValueMultiplier)
                {
                    m_PropValueMultiplier-=0.15f*Time.deltaTime;
                }
                else if(m_PropValueMultiplier<m_MinValueMultiplier)
                {
                    m_PropValueMultiplier=m_MinValueMultiplier;
                }
           }
       }
       else 
       {
           // Refills at 0.05 per second, so going from 0.01 back to 1.0 takes about 19.8 s; a
           // value above the target, for example after SetPropValue lowers it, is cut straight
           // down.
           if(m_PropValueMultiplier<m_LastingValue)
           {
                m_PropValueMultiplier+=0.05f*Time.deltaTime;
           }
           else if(m_PropValueMultiplier>m_LastingValue)
           {
               m_PropValueMultiplier=m_LastingValue;
           }
       }
   }

   void FixedUpdate ()
   {
       if(!m_IsBrushingCat && m_IsGameStarted)
       {
            // Extra downward push scaled by mass minus 3: mass 5 gives 20 down, mass 3 gives none,
            // and a mass below 3 pushes up. It has no effect while the rigidbody is kinematic.
            m_Rigidbody.AddForce(Vector3.down*(m_Rigidbody.mass-3f) *10f);
       }
   }

   public float GetPropValueMultiplier()
   {
       return m_PropValueMultiplier;
   }

    #endregion
    #region FROM INPUT.CS
    void RaycastHit ()
    {
        if(m_IsGameStarted)
        {
            m_FollowMouseComponent.enabled=true;
            m_Rigidbody.isKinematic=true;
            m_Rigidbody.useGravity=false;
            m_Rigidbody.freezeRotation=true;
            gameObject.layer=14;

            m_ChildRigidbody.isKinematic=false;
            m_ChildRigidbody.useGravity=true;

            CEventManager.QueueEvent (new CEventPlayer_HoldingProp(this,m_PropPower));

            m_IsHoldingProp=true;
        }
    }

    void TouchReleased (Vector3 mouseSpeed)
    {
        if(m_IsGameStarted)
        {
            Restart();

            Vector3 _addedVelCounter = new Vector3(0f,0f,-mouseSpeed.y*0.6f);
            // The throw opposes the pointer speed and feeds part of its y into -z: speed (2,4,0)
            // gives (-2,-4,-2.4), and after the 3.5 scale it becomes (-7,-14,-8.4).
            Vector3 _forceToPush = -mouseSpeed + _addedVelCounter;

            _forceToPush*=3.5f;

            // Acceleration mode ignores mass; Restart above must run first so that the rigidbody
            // is no longer kinematic.
            m_Rigidbody.AddForce(_forceToPush,ForceMode.Acceleration); 
        }
    }

    void Restart ()
    {
        SetColliderEnable(true);

        m_FollowMouseComponent.enabled=false;
        m_Rigidbody.isKinematic=false;
        m_Rigidbody.useGravity=true;
        m_Rigidbody.freezeRotation=false;

        m_ChildRigidbody.isKinematic=true;
        m_ChildRigidbody.useGravity=false;

        // The child's pose is read before the root moves, because moving the root also drags the
        // child.
        Vector3 _childPos = m_ChildRigidbody.transform.position;
        Quaternion _childRot = m_ChildRigidbody.transform.rotation;

        transform.position=_childPos;
        transform.rotation=_childRot;

        m_ChildRigidbody.transform.localPosition=Vector3.zero;
        m_ChildRigidbody.transform.localRotation=Quaternion.identity;

        gameObject.layer=16;

        if(m_IsHoldingProp)
        {
            m_BrushingTimer=0f;
            m_IsBrushingCat=false;
            m_IsHoldingProp=false;

            // Guarded by m_IsHoldingProp, so game start and game end, which also call Restart,
            // queue no release when nothing was held.
            CEventManager.QueueEvent (new CEventPlayer_ReleaseProp());
        }
    }

    void OnGameEnd()
    {
        Restart();
    }

    public void SetIsBrushingCat(bool value)
    {
        m_IsBrushingCat=value;
    }

    public void ResetBrushingTimer()
    {
        m_IsBrushingCat=true;
        m_BrushingTimer=0f;
    }

    public void SetPropValue(float propPower, float propValue)
    {
        m_PropPower=propPower;
        m_LastingValue=propValue;
    }
    #endregion
    #region EVENT LISTENERS
    void OnEnable ()
    {
        if( Application.isPlaying ==  true || Application.isMobilePlatform == true)
        {
            CEventManager.AddListener<CEventPlayer_StartEndSpawnCoin>( CPlayer_OnStartEndSpawnCoin );
            CEventManager.AddListener<CEventPlayer_PlayerGameStarted>( CPlayer_OnGameStarted );
        }
    }

    void OnDisable ()
    {
        if( Application.isPlaying ==  true || Application.isMobilePlatform == true)
        {
            CEventManager.RemoveListener<CEventPlayer_StartEndSpawnCoin>( CPlayer_OnStartEndSpawnCoin );
            CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>( CPlayer_OnGameStarted );
        }
    }

    void CPlayer_OnStartEndSpawnCoin (CEventPlayer_StartEndSpawnCoin evt)
    {
        gameObject.SetActive(false);
    }

    void CPlayer_OnGameStarted (CEventPlayer_PlayerGameStarted evt)
    {
        m_IsGameStarted=true;
        Restart();
    }
    #endregion
}
