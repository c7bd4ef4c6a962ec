/*
 * Runs one slot in the cat management screen, linked by m_CatIndex to an entry in the cat data
 * list from CPlayerData. On enable it subscribes to the swap, cancel and place events and, 0.1 s
 * later, reads the list and shows either the filled slot (name, face and eye sprites) or the empty
 * one, then resets its action buttons. Pressing swap stores this slot's index in CPlayerData and
 * broadcasts an event. Every slot reacts: the chosen slot shows cancel, and the others show place.
 * The place event makes the target slot exchange the two list entries and every slot refresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CatManageButton : MonoBehaviour
{
    /// <summary>
    /// Slot position; it indexes both the cat data list and, through each entry, the sprite lists.
    /// </summary>
    public int                  m_CatIndex;
    public GameObject           m_CatBtn;
    public GameObject           m_CatBtnOff;
    public Image                m_CatFaceImage;
    public Image                m_CatEyeImage;
    public Text                 m_CatNameText;

    public GameObject           m_SwapHighlight;
    public GameObject           m_AdoptBtn;
    public GameObject           m_AbandonBtn;
    public GameObject           m_SwapBtn;
    public GameObject           m_SwapCancelBtn;
    public GameObject           m_PlaceBtn;
    public GameObject           m_PlaceBtn2;
    

    /// <summary>
    /// After DelayGetCatDataList runs, this holds whatever CPlayerData.CatDataList returned.
    /// </summary>
    public List<CatData>       m_CatDataList = new List<CatData>();
    private List<Sprite>       m_FaceSpriteList;
    private List<Sprite>       m_EyeSpriteList;   

    void Start ()
    {
        m_FaceSpriteList = CPlayerData.CatFaceTextureList;
        m_EyeSpriteList = CPlayerData.CatEyeTextureList;
    }

    void ResetButton()
    {
        // Turns on the buttons that fit the slot's state and turns off all swap and place
        // controls.
        if (m_CatDataList[m_CatIndex].m_IsCatExists)
        {
            m_AbandonBtn.SetActive(true);
            m_SwapBtn.SetActive(true);
        }
        else
        {
            m_AdoptBtn.SetActive(true);
        }

        m_PlaceBtn.SetActive(false);
        m_PlaceBtn2.SetActive(false);
        m_SwapCancelBtn.SetActive(false);

        m_SwapHighlight.SetActive(false);
    }

    IEnumerator DelayGetCatDataList()
    {
        // The list is read 0.1 s after enabling or placing, not right away.
        yield return new WaitForSeconds(0.1f);
        
        m_CatDataList = CPlayerData.CatDataList;

        if (m_CatDataList[m_CatIndex].m_IsCatExists)
        {
            m_CatBtn.SetActive(true);
            m_CatBtnOff.SetActive(false);
            m_CatNameText.text = m_CatDataList[m_CatIndex].m_Name;
            SetCatImage();
        }
        else
        {
            m_CatBtn.SetActive(false);
            m_CatBtnOff.SetActive(true);
        }

        ResetButton();
    }

    /// <summary>
    /// Counts only entries marked as existing; empty slots are skipped.
    /// </summary>
    int CheckValidCatAmount()
    {
        int amount = 0;
        for (int i = 0; i < m_CatDataList.Count; i++)
        {
            if (m_CatDataList[i].m_IsCatExists)
            {
                amount += 1;
            }
        }

        return amount;
    }

    void SetCatImage()
    {
        // Sprite indices are read from CPlayerData.CatDataList, not from the local field.
        m_CatFaceImage.sprite = m_FaceSpriteList[CPlayerData.CatDataList[m_CatIndex].m_TextureIndex];
        m_CatEyeImage.sprite = m_EyeSpriteList[CPlayerData.CatDataList[m_CatIndex].m_EyeTextureIndex];
    }

    public void NotCatAvailable()
    {
        print("No Cat");
    }

    public void AdoptButton()
    {
        CEventManager.QueueEvent(new CEventPlayer_ActivateAdoptCatButton(m_CatIndex));
    }

    public void SwapButton()
    {
        print("Swap btn");
        m_SwapHighlight.SetActive(true);

        // Stored so that the slot later chosen as the target knows which entry to exchange with.
        CPlayerData.m_SwapCatStoredIndex = m_CatIndex;

        CEventManager.QueueEvent(new CEventPlayer_ActivateSwapCatButton(m_CatIndex));

        MusicPlayer.SFX_UIOpen();
    }

    public void SwapCancelButton()
    {
        print("Swap cancel btn");
        CEventManager.QueueEvent(new CEventPlayer_CancelSwapCatButton());

        MusicPlayer.SFX_UIClose();
    }

    public void PlaceButton()
    {
        print("Place btn");
        CEventManager.QueueEvent(new CEventPlayer_ActivatePlaceCatButton(m_CatIndex));

        MusicPlayer.SFX_UIOpen();
    }

    public void AbandonButton()
    {
        // Needs at least two existing cats; with only one, the press does nothing.
        if(CheckValidCatAmount() > 1)
        {
            CEventManager.QueueEvent(new CEventPlayer_ActivateAbandonCatButton(m_CatIndex));        
            // Stored after the event is queued so that later handlers can find the slot.
            CPlayerData.m_AbandonCatStoredIndex = m_CatIndex;
        }
    }

    /// <summary>
    /// Place mode: place controls are shown, and adopt, abandon and swap are hidden.
    /// </summary>
    void SetPlaceButtonImage()
    {
        m_PlaceBtn.SetActive(true);
        m_PlaceBtn2.SetActive(true);

        m_AdoptBtn.SetActive(false);
        m_AbandonBtn.SetActive(false);
        m_SwapBtn.SetActive(false);
    }

    /// <summary>
    /// Cancel mode for the slot that began the swap: only the cancel button stays visible.
    /// </summary>
    void SetSwapCancelButtonImage()
    {
        m_SwapCancelBtn.SetActive(true);

        m_PlaceBtn.SetActive(false);
        m_PlaceBtn2.SetActive(false);

        m_AdoptBtn.SetActive(false);
        m_AbandonBtn.SetActive(false);
        m_SwapBtn.SetActive(false);
    }

    // Add event listeners when the component is enabled
    void OnEnable()
    {
        // Besides registering listeners, each enable starts a fresh read of the list.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_ActivateSwapCatButton>(CPlayer_OnActivateSwapCatButton);
            CEventManager.AddListener<CEventPlayer_CancelSwapCatButton>(CPlayer_OnCancelSwapCatButton);
            CEventManager.AddListener<CEventPlayer_ActivatePlaceCatButton>(CPlayer_OnActivatePlaceCatButton);

            StartCoroutine(DelayGetCatDataList());
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_ActivateSwapCatButton>(CPlayer_OnActivateSwapCatButton);
            CEventManager.RemoveListener<CEventPlayer_CancelSwapCatButton>(CPlayer_OnCancelSwapCatButton);
            CEventManager.RemoveListener<CEventPlayer_ActivatePlaceCatButton>(CPlayer_OnActivatePlaceCatButton);        
        }
    }


    private void CPlayer_OnActivateSwapCatButton(CEventPlayer_ActivateSwapCatButton evt)
    {
        // Every slot gets this event; a different index means this slot is a possible target.
        if(evt.m_CatIndex != m_CatIndex)
        {
            SetPlaceButtonImage();
        }
        else
        {
            SetSwapCancelButtonImage();
        }
    }

    private void CPlayer_OnCancelSwapCatButton(CEventPlayer_CancelSwapCatButton evt)
    {
        ResetButton();
    }

    private void CPlayer_OnActivatePlaceCatButton(CEventPlayer_ActivatePlaceCatButton evt)
    {
        // Only the chosen target slot exchanges entries; for example, stored index 0 placed on
        // slot 2 swaps entries 0 and 2.
        if(m_CatIndex == evt.m_CatIndex)
        {
            CatData tempStoredCatData = m_CatDataList[CPlayerData.m_SwapCatStoredIndex];
            CatData targetCatData = m_CatDataList[m_CatIndex];

            m_CatDataList[CPlayerData.m_SwapCatStoredIndex] = targetCatData;
            m_CatDataList[m_CatIndex] = tempStoredCatData;
        }

        // Every slot, including non-targets, reloads its display 0.1 s later, while ResetButton
        // runs right away.
        StartCoroutine(DelayGetCatDataList());

        ResetButton();
    }
}
