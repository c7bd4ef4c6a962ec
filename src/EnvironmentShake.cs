/*
 * Plays the object's Animation component whenever a CEventPlayer_AcceleratorShakePhone event
 * arrives, listening only while enabled.
 */
using UnityEngine;

public class EnvironmentShake : MonoBehaviour
{
    void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            // Events.
            CEventManager.AddListener<CEventPlayer_AcceleratorShakePhone>(CPlayer_OnAcceleratorShakePhone);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            // Events.
            CEventManager.RemoveListener<CEventPlayer_AcceleratorShakePhone>(CPlayer_OnAcceleratorShakePhone);
        }
    }

    void CPlayer_OnAcceleratorShakePhone(CEventPlayer_AcceleratorShakePhone evt)
    {
        // Play with no argument starts the default clip; the Animation is looked up again on every
        // event.
        GetComponent<Animation>().Play();
    }
}
