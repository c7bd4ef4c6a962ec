/*
 * Makes a PuppetMaster ragdoll slump and recover after random delays. Grab and release events for
 * this cat's index set a deadline. Update counts up to the deadline and then either drops the pin
 * weight to 0 and softens six muscles to 0.3, or restores the saved pin weight and sets those
 * muscles to 1.
 */
using UnityEngine;

public class PuppetMasterListener : MonoBehaviour {

    private RootMotion.Dynamics.PuppetMaster m_PuppetMaster;
    /// <summary>
    /// Saved at Start and restored when the cat recovers.
    /// </summary>
    private float m_DefaultPinWeight;
    private float m_DefaultMuscleWeight;

    private float m_CurrentTime;
    private float m_RandomTime;
    private bool m_IsFalling;

    /// <summary>
    /// Read from the root's CatCosmeticSpawner. Events for other indices are ignored.
    /// </summary>
    int m_CatIndex;
    CatCosmeticSpawner m_CatCosmeticSpawner;

    // Use this for initialization
    void Start() {
        m_PuppetMaster = GetComponent<RootMotion.Dynamics.PuppetMaster>();
        m_DefaultPinWeight = m_PuppetMaster.pinWeight;
        m_DefaultMuscleWeight = m_PuppetMaster.muscleWeight;
        m_CatCosmeticSpawner = transform.root.gameObject.GetComponent<CatCosmeticSpawner>();
        if (m_CatCosmeticSpawner) {
            m_CatIndex = m_CatCosmeticSpawner.m_CatIndex;
        }
    }

    // Update is called once per frame
    void Update() {
        // A deadline of 0 means nothing is pending. It is set back to 0 once the change is
        // applied, so each event changes the pose only once.
        if(m_RandomTime != 0) {
            m_CurrentTime += Time.deltaTime;
            if(m_CurrentTime > m_RandomTime) {
                m_RandomTime = 0;
                m_CurrentTime = 0;
                if (m_IsFalling) {
                    m_PuppetMaster.pinWeight = 0;
                    SetLegMuscleWeight(0.3f);
                }
                else {
                    m_PuppetMaster.pinWeight = m_DefaultPinWeight;
                    SetLegMuscleWeight(1f);
                }
            }
        }
    }

    private void SetLegMuscleWeight(float amount) {
        // Sets the same weight on the muscles at indices 3 through 8.
        m_PuppetMaster.muscles[3].props.muscleWeight = amount;
        m_PuppetMaster.muscles[6].props.muscleWeight = amount;

        m_PuppetMaster.muscles[4].props.muscleWeight = amount;
        m_PuppetMaster.muscles[7].props.muscleWeight = amount;

        m_PuppetMaster.muscles[5].props.muscleWeight = amount;
        m_PuppetMaster.muscles[8].props.muscleWeight = amount;
    }

    void OnEnable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.AddListener<CEventPlayer_StartEnableLieOnGround>(CPlayer_OnStartEnableLieOnGround);
        }
    }
    void OnDisable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.RemoveListener<CEventPlayer_StartEnableLieOnGround>(CPlayer_OnStartEnableLieOnGround);
        }
    }

    void CPlayer_OnStartEnableLieOnGround(CEventPlayer_StartEnableLieOnGround evt) {
        if (m_CatIndex != evt.m_CatIndex)
            return;
        if (evt.m_IsHit) {
            // A grab restarts the count from zero and schedules a slump between 2 and 9 s later.
            m_CurrentTime = 0;
            m_RandomTime = Random.Range(2f, 9f);
            m_IsFalling = true;
        }
        else {
            // A release does not reset m_CurrentTime. For example, after a 2 s grab and a rolled 7
            // s deadline, recovery comes 5 s later. Releasing before a slump fires cancels the
            // slump, because m_IsFalling is now false.
            m_RandomTime = Random.Range(5f, 15f);
            m_IsFalling = false;
        }
    }
}
