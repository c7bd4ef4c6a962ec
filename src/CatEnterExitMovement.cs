/*
 * Drives one cat's movement and animator parameters inside a room. Each frame Update runs one
 * movement mode: exiting toward the end point and then snapping to the wait point, entering toward
 * the center point while turning, or, for a cat that is not current, wandering between random
 * points on a timer. CEventManager change-cat events decide which cat enters or leaves, and switch
 * PuppetMaster off for half a second during the change. Brushing events set a petting flag, which
 * Update turns into a timed pet animation followed by a two-second stop-pet phase. Release and
 * meow events set other animator bools, and coroutines clear some of them later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.Dynamics;

public class CatEnterExitMovement : MonoBehaviour
{
    public PuppetMaster     m_PuppetMaster;
    public Animator         m_Animator;

    /// <summary>
    /// Units per second passed to MoveTowards by all three movement modes.
    /// </summary>
    private float           m_SpeedMultiplier = 2;
    /// <summary>
    /// Scales deltaTime into the Lerp fraction; at 60 fps each frame closes about 4/60, roughly
    /// 6.7%, of the remaining angle.
    /// </summary>
    private float           m_RotateSpeedMultiplier = 4;
    /// <summary>
    /// Update checks this before m_IsEntering, so if both are set only the exit movement runs.
    /// </summary>
    private bool            m_Exiting;
    private bool            m_IsEntering;

    /// <summary>
    /// Distance to whichever target the active mode moves toward; it is recomputed before every
    /// read.
    /// </summary>
    private float           m_DeltaDistance;

    /// <summary>
    /// The constant set in Start is replaced straight away by RandomizeStartPoint, so this always
    /// holds the current wander target.
    /// </summary>
    private Vector3         m_StartPoint;
    private Vector3         m_EndPoint;
    private Vector3         m_CenterPoint;
    private Vector3         m_WaitPoint;

    /// <summary>
    /// Set and cleared by change-cat events; a current cat does not wander and is the only one that
    /// reacts to brushing.
    /// </summary>
    [HideInInspector]
    public bool             m_IsCurrentCat;

    /// <summary>
    /// Wander timer counts up to m_TimerMax, then a new wander point is picked.
    /// </summary>
    private float           m_Timer;
    private float           m_TimerMax;

    // Rotation
    private Quaternion      m_DefaultRotation;
    /// <summary>
    /// Target rotation that Update lerps toward during entering and wandering.
    /// </summary>
    private Quaternion      m_LerpToRotation;

    // Meow
    private float           m_RandomMeowTimer;
    private float           m_RandomMeowTimerMax;

    /// <summary>
    /// Petting runs in two phases: m_IsBeingPet counts up to 0.75 s, then m_IsStopPet holds the pet
    /// animation for 2 s.
    /// </summary>
    private bool            m_IsBeingPet;
    private float           m_BeingPetTimer;

    private bool            m_IsStopPet;
    private float           m_StopPetTimer;
    /// <summary>
    /// Remembers which of the two pet bools was set, so the same one is cleared later.
    /// </summary>
    private int             m_BeingPetIndex;

    /// <summary>
    /// Reaches 5 s and is then reset, picking a new RandomBehavior_Index.
    /// </summary>
    private float           m_RandomBehaviorIndexTimer;

    // Use this for initialization
    void Start()
    {
        m_StartPoint = new Vector3(-2.5f, 0.1f, 2.303f);
        m_EndPoint = new Vector3(2.5f, 0.1f, 0.303f);
        m_CenterPoint = new Vector3(0f, 0.1f, 0.303f);
        m_WaitPoint = new Vector3(2.5f, 0.1f, 1.303f);

        // Overwrites the start point with a random one and aims m_LerpToRotation at it.
        RandomizeStartPoint();
        RandomizeTimeMax();

        // Quaternion (x 0, y 1, z 0, w 0) is a 180 degree turn about Y, so the default facing is
        // along -Z.
        m_DefaultRotation = new Quaternion(0, 1, 0, 0);

        if (m_IsCurrentCat)
        {                    
            // Idle_Index 1 marks the current cat's idle; a cat that leaves is set back to 0.
            m_Animator.SetInteger("Idle_Index", 1);

            RandomizeBehaviorIndex();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, whatever the movement mode.
        EvaluateRandomBehavior();

        if (m_Exiting)
        {
            // MoveTowards never overshoots; at 2 units/s and 60 fps each step is about 0.033
            // units.
            transform.position = Vector3.MoveTowards(transform.position, m_EndPoint, Time.deltaTime * m_SpeedMultiplier);
            m_DeltaDistance = (m_EndPoint - transform.position).magnitude;
            // Once within 0.1 of the end point, the cat is placed at the wait point instead and
            // stops walking.
            if (m_DeltaDistance < 0.1f)
            {
                m_DeltaDistance = 0;
                m_Exiting = false;
                transform.position = m_WaitPoint;                
                m_Animator.SetBool("isWalking", false);
            }
        }

        else if (m_IsEntering)
        {
            transform.position = Vector3.MoveTowards(transform.position, m_CenterPoint, Time.deltaTime * m_SpeedMultiplier);
            transform.rotation = Quaternion.Lerp(transform.rotation, m_LerpToRotation, Time.deltaTime * m_RotateSpeedMultiplier);
            m_DeltaDistance = (m_CenterPoint - transform.position).magnitude;
            // Difference of Euler angles, in degrees; it is used only as the "turned enough" test
            // below.
            float rotate = (m_LerpToRotation.eulerAngles - transform.rotation.eulerAngles).magnitude;
            // Entering ends only when the cat is both within 0.2 of the center and within 2
            // degrees of the target rotation.
            if (m_DeltaDistance < 0.2f && rotate < 2)
            {
                m_DeltaDistance = 0;
                m_IsEntering = false;
                transform.position = m_CenterPoint;               
                m_Animator.SetBool("isWalking", false);                
            }
            else if (m_DeltaDistance < 0.5f)
            {
                // Inside 0.5 but not finished, the target switches to the default rotation, so the
                // cat turns to face -Z as it arrives; the finish test then compares against this
                // new target.
                m_LerpToRotation = m_DefaultRotation;
                m_Animator.SetBool("isWalking", false);
            }
        }

        // Update pet behavior
        if (!m_IsCurrentCat && !m_Exiting && !m_IsEntering)
        {
            // Wandering runs only for a cat that is neither current nor entering or exiting.
            m_Timer += Time.deltaTime;
            // m_TimerMax is 3 to 9 whole seconds, so a new wander point is chosen at that
            // interval.
            if (m_Timer > m_TimerMax)
            {
                m_Timer = 0;
                RandomizeTimeMax();
                RandomizeStartPoint();
                m_Animator.SetBool("isWalking", true);
            }

            // Movement continues even after the walk animation stops, so the cat slides the last
            // 0.5 units to the point.
            transform.position = Vector3.MoveTowards(transform.position, m_StartPoint, Time.deltaTime * m_SpeedMultiplier);
            transform.rotation = Quaternion.Lerp(transform.rotation, m_LerpToRotation, Time.deltaTime * m_RotateSpeedMultiplier);
            m_DeltaDistance = (m_StartPoint - transform.position).magnitude;
            if (m_DeltaDistance < 0.5f)
            {
                m_Animator.SetBool("isWalking", false);
            }
        }     

        if (m_IsBeingPet)
        {
            // Counts up while the flag stays set; brushing sets it again only outside the stop
            // phase.
            m_BeingPetTimer += Time.deltaTime;

            // Stop petting after some time
            if (m_BeingPetTimer > 0.75f)
            {
                m_IsBeingPet = false;
                m_IsStopPet = true;
                m_BeingPetTimer = 0;

                // Resets the stop timer so the stop phase starts a full 2 s count.
                m_StopPetTimer = 0;

                // Random being pet
                m_BeingPetIndex = Random.Range(0, 2);

                // The int overload of Random.Range excludes its max, so the index is 0 or 1 and
                // picks one of the two pet bools.
                if (m_BeingPetIndex == 0)
                {
                    m_Animator.SetBool("isBeingPet", true);
                }
                else
                {
                    m_Animator.SetBool("isBeingPet2", true);
                }
            }
        }

        if (m_IsStopPet)
        {
            // A brush during this phase sets this back to 0, so continued brushing keeps the pet
            // pose longer.
            m_StopPetTimer += Time.deltaTime;

            if (m_StopPetTimer > 2f)
            {
                m_IsBeingPet = false;
                m_IsStopPet = false;
                m_BeingPetTimer = 0;
                m_StopPetTimer = 0;

                // Clears the same bool that was chosen when the phase began.
                if (m_BeingPetIndex == 0)
                {
                    m_Animator.SetBool("isBeingPet", false);
                }
                else
                {
                    m_Animator.SetBool("isBeingPet2", false);
                }
            }
        }
    }

    void RandomizeTimeMax()
    {
        // Int overload: gives 3 to 9 whole seconds.
        m_TimerMax = Random.Range(3, 10);
    }

    void EvaluateRandomBehavior()
    {
        m_RandomBehaviorIndexTimer += Time.deltaTime;

        if (m_RandomBehaviorIndexTimer > 5f)
        {
            m_RandomBehaviorIndexTimer = 0;
            RandomizeBehaviorIndex();
        }
    }

    void RandomizeBehaviorIndex()
    {
        // 0, 1 or 2; the exclusive max gives three behaviors.
        int randomInt = Random.Range(0, 3);
        m_Animator.SetInteger("RandomBehavior_Index", randomInt);
    }

    // Add event listeners when the component is enabled
    void OnEnable()
    {
        // Listeners are registered only at play time or on a mobile platform; OnDisable removes
        // them under the same test.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_ChangeCat>(CPlayer_OnChangeCat);
            CEventManager.AddListener<CEventPlayer_CatBrushed>(CPlayer_OnCatBrushed);
            CEventManager.AddListener<CEventPlayer_ReleaseProp>(CPlayer_OnReleaseProp);
            CEventManager.AddListener<CEventPlayer_CatMeowSFXPlayed>(CPlayer_OnCatMeowSFXPlayed);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_ChangeCat>(CPlayer_OnChangeCat);
            CEventManager.RemoveListener<CEventPlayer_CatBrushed>(CPlayer_OnCatBrushed);
            CEventManager.RemoveListener<CEventPlayer_ReleaseProp>(CPlayer_OnReleaseProp);
            CEventManager.RemoveListener<CEventPlayer_CatMeowSFXPlayed>(CPlayer_OnCatMeowSFXPlayed);
        }
    }

    private void CPlayer_OnCatBrushed(CEventPlayer_CatBrushed evt)
    {
        // Only the current cat responds to brushing.
        if (m_IsCurrentCat)
        {
            // Player still petting the cat when stop pet routine is playing -> cancel out stop pet routine
            m_StopPetTimer = 0;

            // During the stop phase the pet flag stays off, so the 0.75 s count does not restart.
            if (!m_IsStopPet)
            {
                m_IsBeingPet = true;
            }
        }
    }

    private void CPlayer_OnReleaseProp(CEventPlayer_ReleaseProp evt)
    {
        // Clears the flag and the bool for the last chosen index; m_BeingPetTimer and the stop
        // phase are left as they are.
        m_IsBeingPet = false;

        if (m_BeingPetIndex == 0)
        {
            m_Animator.SetBool("isBeingPet", false);
        }
        else
        {
            m_Animator.SetBool("isBeingPet2", false);
        }
    }

    private void CPlayer_OnChangeCat(CEventPlayer_ChangeCat evt)
    {       
        // One event names both the leaving cat and the entering cat, so each cat checks which
        // role, if any, it has.
        if (evt.m_CatObject == gameObject)
        {           
            // PuppetMaster is switched off and turned back on 0.5 s later by the coroutine.
            m_PuppetMaster.enabled = false;
            m_IsEntering = false;

            m_IsCurrentCat = false;
            m_Animator.SetInteger("Idle_Index", 0);

            StartCoroutine(DelayEnablePuppetMaster());
            // Gives the leaving cat a new wander point and turns its rotation target toward it.
            RandomizeStartPoint();

            // Walking
            m_Animator.SetBool("isWalking", true);
        }
        else if(evt.m_CatObjectEnter == gameObject)
        {
            // The entering cat walks to the center, first turning to face it, then toward the
            // default rotation near the end.
            m_IsEntering = true;
            m_PuppetMaster.enabled = false;
            m_IsCurrentCat = true;
            m_Animator.SetInteger("Idle_Index", 1);

            StartCoroutine(DelayEnablePuppetMaster());
            SetLerpToRotation(m_CenterPoint);

            // Walking
            m_Animator.SetBool("isWalking", true);
        }
    }

    IEnumerator DelayEnablePuppetMaster()
    {
        yield return new WaitForSeconds(0.5f);
        // Runs 0.5 s after the change, whether or not the cat has arrived.
        m_PuppetMaster.enabled = true;
    }

    void RandomizeStartPoint()
    {
        // X starts in 0 to 5 and Z in 0 to 2; Y stays at floor height 0.1.
        float randomX = Random.Range(0, 5f);
        float randomZ = Random.Range(0, 2f);
        float random0to100 = Random.Range(0, 100);
        // The int roll is 0 to 99, so values 0 to 49 (half of them) flip X; for example X 3.2 with
        // roll 17 gives a target of -3.2.
        if (random0to100 < 50f)
        {
            randomX = randomX * -1f;
        }
        m_StartPoint = new Vector3(randomX, 0.1f, randomZ);

        SetLerpToRotation(m_StartPoint);
    }

    void SetLerpToRotation(Vector3 targetVector)
    {
        // Uses the cat's current position, so the rotation points from where it stands now to the
        // target.
        Vector3 relativePos = targetVector - transform.position;
        Quaternion toRotation = Quaternion.LookRotation(relativePos);
        m_LerpToRotation = toRotation;
    }

    private void CPlayer_OnCatMeowSFXPlayed(CEventPlayer_CatMeowSFXPlayed evt)
    {
        // The meow bool is true for 0.5 s; the head shake may follow.
        m_Animator.SetBool("isMeowing", true);
        StartCoroutine(DelayDisableAnimationParamater(0.5f, "isMeowing"));
        StartCoroutine(ShakeHead());
    }

    IEnumerator ShakeHead()
    {
        // Rolls 0 to 99 and shakes on 50 or less, 51 chances in 100, after a random 0 to 0.7 s
        // wait.
        int randomChance = Random.Range(0, 100);
        float randomWaitTime = Random.Range(0f, 0.7f);
        if (randomChance <= 50)
        {
            yield return new WaitForSeconds(randomWaitTime);
            m_Animator.SetBool("isShakingHead", true);
            StartCoroutine(DelayDisableAnimationParamater(0.5f, "isShakingHead"));
        }
    }

    /// <summary>
    /// Sets a named animator bool back to false after the given delay.
    /// </summary>
    IEnumerator DelayDisableAnimationParamater(float delayTime, string parameterName)
    {
        yield return new WaitForSeconds(delayTime);
        m_Animator.SetBool(parameterName, false);
    }

}
