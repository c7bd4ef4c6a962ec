/*
 * Alternates a rigidbody between random mass phases and recovery phases. Each phase lasts a random
 * whole number of seconds. During a random phase, the mass is rerolled every half second. During a
 * recovery phase, the mass eases back to its value at Start.
 */
using UnityEngine;

public class RandomMass : MonoBehaviour {
    private Rigidbody m_Rigidbody;
    private float m_OriginalMass;
    private float m_Timer;

    private bool m_StartRandomizing;
    private float m_RandomizerSwitchTimer;
    private float m_RandomizerSwitchTimerMax;

    // Use this for initialization
    void Start () {
	    m_Rigidbody = GetComponent<Rigidbody>();
        m_OriginalMass = m_Rigidbody.mass;
        m_StartRandomizing = true;
        // The int overload returns whole seconds from 1 to 9, since the upper bound is excluded.
        m_RandomizerSwitchTimerMax = Random.Range(1, 10);
    }
	
	// Update is called once per frame
	void Update () {
        m_RandomizerSwitchTimer += Time.deltaTime;
        if(m_RandomizerSwitchTimer > m_RandomizerSwitchTimerMax) {
            m_RandomizerSwitchTimerMax = Random.Range(1, 10);
            m_RandomizerSwitchTimer = 0f;
            // The object starts in a random phase. Each expiry flips to the other phase and rolls
            // a new length.
            m_StartRandomizing = !m_StartRandomizing;
        }

        if (m_StartRandomizing) {
            m_Timer += Time.deltaTime;
            if (m_Timer > 1f / 2f) {
                // Rolls below or at zero become 1. That is 10 of the 40-wide range, so about a
                // quarter of rerolls give mass 1.
                float randomMass = Random.Range(-10f, 30f);
                if (randomMass <= 0)
                    randomMass = 1f;
                m_Rigidbody.mass = randomMass;
                m_Timer = 0;
            }
        }
        else {
            // The easing factor is deltaTime × 5. At 60 fps, each frame closes about 8% of the
            // remaining gap.
            if (m_Rigidbody.mass != m_OriginalMass)
                m_Rigidbody.mass = Mathf.Lerp(m_Rigidbody.mass, m_OriginalMass, Time.deltaTime * 5);
        }
    }
}
