/*
 * Gives a pooled coin a random launch each time it is enabled. On its first RaycastHit it queues
 * one coin for the player, shows a pooled pickup effect and hides its visual child, and Update
 * later returns both to the pool.
 */
using UnityEngine;

public class CCoin : MonoBehaviour
{
    Rigidbody m_Rigidbody;
    GameObject m_GetFX;
    GameObject m_Child;
    bool m_IsTouched = false;
    float m_Timer = 0;

    private void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Child = transform.GetChild(0).gameObject;
    }

    void Update()
    {
        if (m_IsTouched)
        {
            m_Timer += Time.deltaTime;
            // The timer runs only after a hit, so both objects stay active for just over one
            // second.
            if (m_Timer > 1)
            {
                m_Timer = 0;
                PoolingManager.DeactivateObject(this.gameObject);
                PoolingManager.DeactivateObject(m_GetFX);
            }
        }
    }

    void RaycastHit()
    {
        // The flag stops repeat hits from adding more coins before deactivation.
        if (!m_IsTouched)
        {
            m_Timer = 0;
            m_IsTouched = true;
            CEventManager.QueueEvent(new CEventPlayer_AddCoin(1));
            m_GetFX = PoolingManager.ActivateObject(PoolObjectType.coinFX, transform.position, transform.rotation);
            m_Child.SetActive(false);
        }

    }

    void OnEnable()
    {
        int randomForceUp = Random.Range(100, 500);
        m_Rigidbody.AddForce(Vector3.up * randomForceUp);

        int randomForceSideway = Random.Range(-400, 400);
        m_Rigidbody.AddForce(Vector3.right * randomForceSideway);
        m_IsTouched = false;
        m_Timer = 0;
        m_Child.SetActive(true);

    }
}
