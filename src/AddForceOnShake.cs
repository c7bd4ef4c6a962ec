/*
 * Pushes the attached Rigidbody up and backward on each phone-shake event, listening only while
 * the component is enabled.
 */
using UnityEngine;

public class AddForceOnShake : MonoBehaviour 
{
	void OnEnable()
    {
        if(Application.isPlaying || Application.isMobilePlatform)
            CEventManager.AddListener<CEventPlayer_AcceleratorShakePhone>(CPlayer_OnAcceleratorShakePhone);
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
            CEventManager.RemoveListener<CEventPlayer_AcceleratorShakePhone>(CPlayer_OnAcceleratorShakePhone);
    }

    void CPlayer_OnAcceleratorShakePhone(CEventPlayer_AcceleratorShakePhone evt)
    {
        // A fixed push in the default Force mode: 400 up and 200 toward negative z.
        GetComponent<Rigidbody>().AddForce(new Vector3(0, 400, -200));
    }
}
