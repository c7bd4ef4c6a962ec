using UnityEngine;
using System;

/// <summary>
/// Detects phone shakes from the accelerometer and forwards them as player events.
/// </summary>
public class AccelerometerShake : MonoBehaviour
{
    //=================
    // Fields
    //=================
    float accelerometerUpdateInterval = 1.0f / 60.0f; // The greater the value of LowPassKernelWidthInSeconds, the slower the
    // filtered value will converge towards current input sample (and vice versa).
    float lowPassKernelWidthInSeconds = 1.0f;
    // This next parameter is initialized to 2.0 per Apple's recommendation.
    float shakeDetectionThreshold = 2.0f;
    float lowPassFilterFactor;
    Vector3 lowPassValue;
    const float m_MaxTimer = 1;
    float m_ShakeButtonTimer;
    int m_ShakeAmount;

    void Start()
    {
        // Lerp factor per frame: (1/60) / 1 ≈ 0.0167, so the filtered value moves about 1.7% of
        // the way toward each new sample. It assumes roughly 60 updates per second.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squared once so Update can compare against sqrMagnitude without a square root. A
        // threshold of 2.0 becomes 4.0.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        // Seeding with the current reading stops the first frames from treating the whole gravity
        // vector as a shake.
        lowPassValue = Input.acceleration;
    }

    void Update()
    {
        Vector3 acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        // Subtracting the low-pass value removes slow changes such as gravity and tilt, leaving
        // only sudden movement.
        Vector3 deltaAcceleration = acceleration - lowPassValue;

        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
        {
            CEventManager.QueueEvent(new CEventPlayer_AcceleratorShakePhone(deltaAcceleration));
        }

        if (Input.GetKeyDown(KeyCode.G))
        {
            // The int overload excludes the upper bound, so rng is 0 to 4, one value per case.
            int rng = UnityEngine.Random.Range(0, 5);
            Vector3 tempshake1 = new Vector3(0, 2, 0);
            Vector3 tempshake2 = new Vector3(2, 0, 0);
            Vector3 tempshake3 = new Vector3(-2, 0, 0);
            Vector3 tempshake4 = new Vector3(0, 0, -2);
            Vector3 tempshake5 = new Vector3(0, 0, 2);
            Vector3 temp = Vector3.zero;
            switch (rng)
            {
                case 0:
                    temp = tempshake1;
                    break;
                case 1:
                    temp = tempshake2;
                    break;
                case 2:
                    temp = tempshake3;
                    break;
                case 3:
                    temp = tempshake4;
                    break;
                case 4:
                    temp = tempshake5;
                    break;
            }
            CEventManager.QueueEvent(new CEventPlayer_AcceleratorShakePhone(temp));
        }

        EvaluateShakeButtonTimer();
    }

    /// <summary>
    /// Call this function to shift accelerator of player faster. UI button specific.
    /// </summary>
    public void ShakeButton()
    {
        // The amount is read before it is raised, so the first press sends a zero vector. Later
        // presses send (0,1,1) times 1, 2, 3, then 4 until reset.
        Vector3 tempShake = new Vector3(0, 1, 1) * m_ShakeAmount;
        CEventManager.QueueEvent(new CEventPlayer_AcceleratorShakePhone(tempShake));
        m_ShakeAmount = Mathf.Clamp(m_ShakeAmount + 1, 0, 4);
    }

    /// <summary>
    /// Evalutes the shake button timer.
    /// </summary>
    void EvaluateShakeButtonTimer()
    {
        // The timer starts at the first press, and further presses do not restart it. Just over
        // m_MaxTimer seconds later the ramp drops back to zero.
        if (m_ShakeAmount > 0)
        {
            m_ShakeButtonTimer += Time.deltaTime;
            if (m_ShakeButtonTimer > m_MaxTimer)
            {
                m_ShakeButtonTimer = 0;
                m_ShakeAmount = 0;
            }
        }
    }
}
