/*
 * Asks for a new cat name through the touch keyboard. A click starts input and subscribes to the
 * keyboard-input event. When input arrives, it queues a name-change event with the typed text, or
 * with "Macho Cat" if the text is empty, and then unsubscribes.
 */
using UnityEngine;

public class RenameCatName : MonoBehaviour
{
    public void ClickRenameButton()
    {
        TouchKeyboardManager.StartInput(TouchScreenKeyboardType.Social);
        // The listener is removed again in the handler, or in OnDisable if the object is disabled
        // first.
        CEventManager.AddListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);

        MusicPlayer.SFX_UIOpen();
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);
        }
    }


    private void CPlayer_OnWaitForKeyboardInput(CEventPlayer_WaitForKeyboardInput evt)
    {
        // Empty input falls back to the name "Macho Cat" on both branches.
        if (evt.m_Text == string.Empty)
        {
            if (CGameManager.m_IsMobile)
            {
                CEventManager.QueueEvent(new CEventPlayer_ChangeCatName("Macho Cat"));
            }
            else
            {
                CEventManager.QueueEvent(new CEventPlayer_ChangeCatName("Macho Cat"));
            }

            CEventManager.RemoveListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);
        }
        else
        {
            CEventManager.QueueEvent(new CEventPlayer_ChangeCatName(evt.m_Text));
            CEventManager.RemoveListener<CEventPlayer_WaitForKeyboardInput>(CPlayer_OnWaitForKeyboardInput);
        }
    }

}
