/*
 * When flagged as balancing sushi, any trigger entry plays a sound, queues a touched-sushi event
 * and hides this object, so it counts once.
 */
using UnityEngine;

public class MiniGame_Collide : MonoBehaviour
{
    public bool m_IsBalancingGameSushi=false;

    void OnTriggerEnter(Collider collision)
    {
        if(m_IsBalancingGameSushi)
        {
            MusicPlayer.SFX_UIOpen();
            CEventManager.QueueEvent (new CEventPlayer_MiniGameBalancingTouchSushi());
            gameObject.SetActive(false);
        }
    }
}
