/*
 * Runs a daily reward popup. An activate-daily-reward event resets and shows the screen, but only
 * once the tutorial is finished. The claim button grants the reward for
 * CPlayerData.m_CurrentRewardDay, advances that day and closes the screen. Rewards either queue
 * coin, gem and result-screen events or change inventory and cosmetic data directly. Closing plays
 * the open clip backwards, waits half a second, then hides the screen; m_IsCloseScreen blocks
 * further claims and closes during that wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyRewardScreen : MonoBehaviour
{
    public GameObject m_TextDescription;
    public GameObject m_TextDescriptionCollectedAll;
    
    public GameObject m_CollectBtn;
    public GameObject m_CloseBtn;

    public GameObject m_ScreenGrp;
    public GameObject m_BG;

    public Animation m_ScaleGrpAnim;

    /// <summary>
    /// Set only during the half-second wait in DelayCloseScreen and read by CheckIsClosingScreen.
    /// </summary>
    bool m_IsCloseScreen = false;

    /// <summary>
    /// Clip on m_ScaleGrpAnim that is played forward to open and in reverse to close.
    /// </summary>
    string animName = "IAP_Open";

    /// <summary>
    /// Chooses which text and button to show. Once the day counter passes 16, every listed reward
    /// is taken, so only the close button appears. The screen group is left off here; the caller
    /// turns it on.
    /// </summary>
    void Reset()
    {
        this.transform.position = new Vector3(0, 0.88f, -1.5f);

        m_ScreenGrp.SetActive(false);
        m_BG.SetActive(true);

        // Example: claiming day 16 leaves the counter at 17, so this branch shows the
        // collected-all text.
        if (CPlayerData.m_CurrentRewardDay > 16)
        {
            m_TextDescription.SetActive(false);
            m_TextDescriptionCollectedAll.SetActive(true);
            m_CollectBtn.SetActive(false);
            m_CloseBtn.SetActive(true);
        }
        else
        {
            m_TextDescription.SetActive(true);
            m_TextDescriptionCollectedAll.SetActive(false);
            m_CollectBtn.SetActive(true);
            m_CloseBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Restores forward playback from time zero after a close, so the next opening scales up again.
    /// </summary>
    void ResetAnimation()
    {
        m_ScaleGrpAnim[animName].speed = 1f;
        m_ScaleGrpAnim[animName].time = 0f;
        m_ScaleGrpAnim.Rewind();
        m_ScaleGrpAnim.Play();
    }

    /// <summary>
    /// Speed -1 and time set to the clip length run the open clip from its end back to zero.
    /// </summary>
    void PlayCloseAnimation()
    {
        m_ScaleGrpAnim[animName].speed = -1f;
        m_ScaleGrpAnim[animName].time = m_ScaleGrpAnim[animName].length;
        m_ScaleGrpAnim.Play();
    }

    /// <summary>
    /// The reward is marked claimed even when a close is already running, but the close coroutine
    /// starts only once.
    /// </summary>
    public void CloseScreen()
    {
        CPlayerData.SetHasClaimedDailyReward(true);
        if (CheckIsClosingScreen())
            return;
        StartCoroutine(DelayCloseScreen());
    }

    /// <summary>
    /// The 0.5 second wait runs alongside the reversed clip. The flag is cleared last, so input
    /// stays blocked until the screen is hidden.
    /// </summary>
    IEnumerator DelayCloseScreen()
    {
        MusicPlayer.SFX_UIClose();

        m_IsCloseScreen = true;
        PlayCloseAnimation();

        yield return new WaitForSeconds(0.5f);

        ResetAnimation();
        m_ScreenGrp.SetActive(false);
        m_BG.SetActive(false);
        m_IsCloseScreen = false;
    }

    /// <summary>
    /// True while the close animation runs, so a second close or claim is ignored.
    /// </summary>
    bool CheckIsClosingScreen()
    {
        if (m_IsCloseScreen)
            return true;
        return false;
    }

    /// <summary>
    /// The reward is evaluated before the counter increments, so day 1 grants 500 coins and leaves
    /// the counter at 2.
    /// </summary>
    public void ClaimRewardButton()
    {
        if (CheckIsClosingScreen())
            return;
        SoundManager.PlayAudio("SFX_PresentOpen", 1, 1);

        CPlayerData.SetHasClaimedDailyReward(true);
        EvaluateReward();

        CPlayerData.m_CurrentRewardDay++;
        CloseScreen();
    }

    /// <summary>
    /// Days 1 to 16 map to fixed rewards; any other value, such as 0 or 17, gives 100 coins.
    /// </summary>
    void EvaluateReward()
    {
        if (CPlayerData.m_CurrentRewardDay == 1)
        {
            AddHeart(500);
        }
        else if (CPlayerData.m_CurrentRewardDay == 2)
        {
            AddStar(100);
        }
        else if (CPlayerData.m_CurrentRewardDay == 3)
        {
            AddHeart(700);
        }
        else if (CPlayerData.m_CurrentRewardDay == 4)
        {
            // Index 0 draws a rarity-3 item; day 10 passes 1 for rarity 4.
            EvaluateRandomItem(0);
        }
        else if (CPlayerData.m_CurrentRewardDay == 5)
        {
            AddHeart(1000);
        }
        else if (CPlayerData.m_CurrentRewardDay == 6)
        {
            AddStar(150);
        }
        else if (CPlayerData.m_CurrentRewardDay == 7)
        {
            AddHeart(1400);
        }
        else if (CPlayerData.m_CurrentRewardDay == 8)
        {
            AddCosmetic(1, 0);
            print("Get cosmetic item");
        }
        else if (CPlayerData.m_CurrentRewardDay == 9)
        {
            AddHeart(1800);
        }
        else if (CPlayerData.m_CurrentRewardDay == 10)
        {
            EvaluateRandomItem(1);
        }
        else if (CPlayerData.m_CurrentRewardDay == 11)
        {
            AddHeart(2300);
        }
        else if (CPlayerData.m_CurrentRewardDay == 12)
        {
            AddStar(200);
        }
        else if (CPlayerData.m_CurrentRewardDay == 13)
        {
            AddCosmetic(2, 0);
            print("Get cosmetic item");
        }
        else if (CPlayerData.m_CurrentRewardDay == 14)
        {
            AddHeart(2800);
        }
        else if (CPlayerData.m_CurrentRewardDay == 15)
        {
            AddHeart(3500);
        }
        else if (CPlayerData.m_CurrentRewardDay == 16)
        {
            AddCosmetic(3, 0);
            print("Get cosmetic item");
        }
        else
        {
            AddHeart(100);
        }
    }

    /// <summary>
    /// Gathers rarity-3 and rarity-4 items from every inventory, then picks one. Random.Range with
    /// int bounds excludes the upper bound, so with 5 rare items the pick is 0 to 4. An index other
    /// than 0 or 1 grants nothing.
    /// </summary>
    void EvaluateRandomItem(int index)
    {
        List<CInventory> inventoryList = CPlayerData.InventoryList;
        List<CItem> rareItemList = new List<CItem>();
        List<CItem> legendaryItemList = new List<CItem>();

        if (inventoryList.Count > 0)
        {
            for (int i = 0; i < inventoryList.Count; i++)
            {
                for (int z = 0; z < inventoryList[i].m_ItemList.Count; z++)
                {
                    CItem item = inventoryList[i].m_ItemList[z];

                    if (item.m_Rarity == 3)
                    {
                        rareItemList.Add(item);
                    }
                    else if (item.m_Rarity == 4)
                    {
                        legendaryItemList.Add(item);
                    }
                }
            }
        }

        if (index == 0)
        {
            int randomRare = Random.Range(0, rareItemList.Count);
            // The item's stored indices locate it again in CPlayerData.InventoryList.
            int inventoryIndex = rareItemList[randomRare].m_InventoryIndex;
            int itemIndex = rareItemList[randomRare].m_ItemIndex;
            AddRareItem(inventoryIndex, itemIndex);
            print("Get random rare item");
        }
        else if (index == 1)
        {
            int randomLegendary = Random.Range(0, legendaryItemList.Count);
            int inventoryIndex = legendaryItemList[randomLegendary].m_InventoryIndex;
            int itemIndex = legendaryItemList[randomLegendary].m_ItemIndex;
            AddLegendaryItem(inventoryIndex, itemIndex);
            print("Get random legendary item");
        }
    }

    void AddHeart(int amount)
    {
        CEventManager.QueueEvent(new CEventPlayer_AddCoin(amount));
        // The first argument tells the result screen the reward kind: 1 here, 2 for gems, 3 rare,
        // 4 legendary, 5 cosmetic.
        CEventManager.QueueEvent(new CEventPlayer_ActivateCollectedDailyRewardScreen(1, amount, 0));
    }

    void AddStar(int amount)
    {
        CEventManager.QueueEvent(new CEventPlayer_AddGem(amount));
        CEventManager.QueueEvent(new CEventPlayer_ActivateCollectedDailyRewardScreen(2, amount, 0));
    }

    void AddRareItem(int inventoryIndex, int itemIndex)
    {
        // Raises the item count by one directly; the result event carries the two indices instead
        // of an amount.
        CPlayerData.InventoryList[inventoryIndex].m_ItemList[itemIndex].AddItemAmount(1);
        CEventManager.QueueEvent(new CEventPlayer_ActivateCollectedDailyRewardScreen(3, inventoryIndex, itemIndex));
    }

    void AddLegendaryItem(int inventoryIndex, int itemIndex)
    {
        CPlayerData.InventoryList[inventoryIndex].m_ItemList[itemIndex].AddItemAmount(1);
        CEventManager.QueueEvent(new CEventPlayer_ActivateCollectedDailyRewardScreen(4, inventoryIndex, itemIndex));
    }

    /// <summary>
    /// Groups 1, 2 and 3 unlock entry 12 of the face, head and body lists. Any other group unlocks
    /// nothing but still queues the result event.
    /// </summary>
    void AddCosmetic(int cosmeticGrpIndex, int cosmeticItemIndex)
    {
        if (cosmeticGrpIndex == 1)
        {
            print("unlock VR");
            CCosmeticInventoryData.m_CosmeticFaceList[12].m_HasItem = true;
        }
        else if (cosmeticGrpIndex == 2)
        {
            print("unlock HeadPhone");
            CCosmeticInventoryData.m_CosmeticHeadList[12].m_HasItem = true;
        }
        else if (cosmeticGrpIndex == 3)
        {
            print("unlock VRSuit");
            CCosmeticInventoryData.m_CosmeticBodyList[12].m_HasItem = true;
        }
        CEventManager.QueueEvent(new CEventPlayer_ActivateCollectedDailyRewardScreen(5, cosmeticGrpIndex, cosmeticItemIndex));
    }

    void OnEnable()
    {
        // Registration happens only while playing or on a mobile platform.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            // Events.
            CEventManager.AddListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            // Events.
            CEventManager.RemoveListener<CEventPlayer_ActivateDailyReward>(CPlayer_OnActivateDailyReward);
        }
    }

    /// <summary>
    /// Reset runs before activation, so the texts and buttons match the current day.
    /// </summary>
    void CPlayer_OnActivateDailyReward(CEventPlayer_ActivateDailyReward evt)
    {
        if (!CPlayerData.m_HasFinishedTutorial)
            return;

        Reset();
        m_ScreenGrp.SetActive(true);
        MusicPlayer.SFX_UIOpen();
    }
}
