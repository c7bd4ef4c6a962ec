/*
 * Launches a pooled object with a random rotation, spin and push each time it is enabled, and
 * deactivates it once it falls below a height of -1.
 */
using UnityEngine;

public class CoinForceAdd : MonoBehaviour
{
    Rigidbody m_Rigidbody;
    float m_Timer;

    private void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (transform.position.y < -1) // if below front of camera
        {
            gameObject.SetActive(false);
            m_Rigidbody.Sleep();
        }
    }

    void OnEnable()
    {
        m_Timer = 0;
        transform.rotation = Random.rotation;
        // Both calls use the int overload, so spin and forward force are whole values from 200 to
        // 449 and sideways force from -100 to 99.
        float randomForce = Random.Range(200, 450);
        float randomForceSideway = Random.Range(-100, 100);
        m_Rigidbody.AddTorque(Vector3.forward * -randomForce);
        m_Rigidbody.AddForce(Vector3.right * randomForceSideway);
        m_Rigidbody.AddForce(Vector3.forward * -randomForce);
        m_Rigidbody.AddForce(Vector3.up * 100);
    }// OnEnable()
}// Coin Script
