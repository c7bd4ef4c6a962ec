/*
 * Launches this object once, on the first game-started event. The rigidbody switches to physics
 * with gravity, and each frame Update pushes the object along z and spins it about x while holding
 * the yaw and roll it had at launch. A quarter second after launch it disables the listed box
 * colliders and reverses the spin. Ten seconds after that it deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartBoc : MonoBehaviour
{
    Rigidbody m_RigidBody;
    private bool m_Started = false;
    /// <summary>
    /// Degrees per second about x; the value starts negative and flips sign once, in
    /// DisableCollision.
    /// </summary>
    float m_RotationSpeed = -250f;
    float m_RotX;
    float m_RotY;
    float m_RotZ;
    float m_PosZ;
    bool m_IsGameStarted;

    public List<BoxCollider> m_ColliderList;

    void Awake()
    {
    }

	// Use this for initialization
	void Start ()
    {
        m_RigidBody = GetComponent<Rigidbody>();
        // The starting pitch in degrees.
        m_RotX = transform.rotation.eulerAngles.x;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(m_Started)
        {
            // Moves 3 units per second along z while spinning at m_RotationSpeed degrees per
            // second, keeping the yaw and roll the pour started with.
            m_PosZ += (Time.deltaTime*3f);
            m_RotX += Time.deltaTime * m_RotationSpeed;
            transform.position = new Vector3(transform.position.x, transform.position.y, m_PosZ);
            transform.rotation = Quaternion.Euler(m_RotX,m_RotY,m_RotZ);
        }
    }

    void StartPour()
    {
        m_RigidBody.useGravity = true;
        m_RigidBody.isKinematic = false;
        m_Started = true;
        // Position, yaw and roll are captured at launch, so Update's overwrite of position and
        // rotation carries on from where the object sat.
        m_PosZ = transform.position.z;
        m_RotY = transform.rotation.eulerAngles.y;
        m_RotZ = transform.rotation.eulerAngles.z;
        StartCoroutine(DisableCollision());
    }

    IEnumerator DisableCollision()
    {
        yield return new WaitForSeconds(0.25f);
        for(int i=0;i<m_ColliderList.Count;i++)
        {
            m_ColliderList[i].enabled = false;
        }
        // For example, -250 becomes +250, so the object spins the other way from then on.
        m_RotationSpeed *= -1f;
        yield return new WaitForSeconds(10f);
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnPlayerGameStart);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnPlayerGameStart);
        }
    }

    void CPlayer_OnPlayerGameStart(CEventPlayer_PlayerGameStarted evt)
    {
        // m_IsGameStarted is never cleared, so later game-started events, even after the object is
        // re-enabled, do not launch it again.
        if(!m_IsGameStarted)
        {
            m_IsGameStarted = true;
            StartPour();
        }
    }
}
