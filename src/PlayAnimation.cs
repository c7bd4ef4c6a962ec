/*
 * Button handler that rewinds the Animation and plays it from the start.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour
{
    public Animation m_Animation;

    public void PlayAnimationBtn()
    {
        m_Animation.Rewind();
        m_Animation.Play();
    }
}
