using UnityEngine;

/// <summary>
/// Opens the on-screen keyboard and, once the player finishes it, queues
/// CEventPlayer_WaitForKeyboardInput with the typed text (an empty string when nothing was typed
/// or the keyboard was cancelled).
/// </summary>
public static class TouchKeyboardManager
{
    static TouchScreenKeyboard m_Keyboard;
    static TouchKeyboardWatcher m_Watcher;

    public static void StartInput(TouchScreenKeyboardType type)
    {
        m_Keyboard = TouchScreenKeyboard.Open(string.Empty, type);
        if (m_Watcher == null)
        {
            m_Watcher = new GameObject("TouchKeyboardManager").AddComponent<TouchKeyboardWatcher>();
        }
    }

    /// <summary>
    /// Called every frame by the watcher; sends the text once the keyboard is closed.
    /// </summary>
    public static void CheckKeyboard()
    {
        if (m_Keyboard == null || m_Keyboard.status == TouchScreenKeyboard.Status.Visible)
            return;
        string text = string.Empty;
        if (m_Keyboard.status == TouchScreenKeyboard.Status.Done && m_Keyboard.text != null)
            text = m_Keyboard.text;
        m_Keyboard = null;
        CEventManager.QueueEvent(new CEventPlayer_WaitForKeyboardInput(text));
    }
}
