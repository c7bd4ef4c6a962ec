using UnityEngine;

/// <summary>
/// Keeps SoundManager's music at the player's music setting, once a frame.
/// </summary>
public class SoundManagerRunner : MonoBehaviour
{
    void Update()
    {
        SoundManager.ApplyMusicVolume();
    }
}
