using UnityEngine;

/// <summary>
/// Polls the on-screen keyboard for TouchKeyboardManager once a frame.
/// </summary>
public class TouchKeyboardWatcher : MonoBehaviour
{
    void Update()
    {
        TouchKeyboardManager.CheckKeyboard();
    }
}
