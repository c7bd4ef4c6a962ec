/*
 * Runs a pop-up that may appear one second after the scene starts, but only once the tutorial is
 * done, the daily reward is claimed and no cosmetic is unlocking. To pick the event, it asks each
 * CRandomEvent in order for an index and shows the screen for the first one that answers. The
 * buttons buy box-scale upgrades with hearts (coins) or stars (gems), grant free currency, sell
 * one discounted item, open a mail composer or the store rating page, and many of them end by
 * calling CloseScreen. Closing plays the open animation backwards and then parks the panel far off
 * screen, while m_IsCloseScreen makes close, buy and reward taps return early. Currency changes go
 * out as queued CEventManager events rather than being applied here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class RandomEventScreen : MonoBehaviour
{
    public GameObject m_ScreenGrp;
    public Animation m_ScaleGrpAnim;

    public List<CRandomEvent> m_EventList;
    bool m_IsCloseScreen;

    string animName = "RandomEventScreenOpen";

    /// <summary>
    /// The chance is out of 1000. Random.Range(0, 1000) yields 0 to 999, so with 1000 every roll
    /// passes and only the tutorial flag gates the attempt.
    /// </summary>
    int randomEventChance = 1000;

    public ParticleSystem m_Particle;

    private int m_ItemPrice;
    private int m_InventoryIndex;
    private int m_ItemIndex;

    void Start()
    {
        // The panel starts parked off screen, so it stays unseen unless DelayOpenScreen reaches
        // the end.
        MoveToOffScreen();

        int percent = Random.Range(0, 1000);

        if (percent < randomEventChance && CPlayerData.m_HasFinishedTutorial)
        {
            StartCoroutine(DelayOpenScreen());
        }
    }

    void Reset()
    {
        ResetAnimation();
        transform.localPosition = new Vector3(0, -22.2f, -39.9f);
    }



    /// <summary>
    /// Returns the first non-negative index that any event in m_EventList gives and triggers only
    /// that event; later events are not asked. Returns -1 when none answers or when the list is
    /// empty.
    /// </summary>
    int CalculateEventChance()
    {
        int index = -1;
        for (int i = 0; i < m_EventList.Count; i++)
        {
            int chosenEvent = m_EventList[i].GetEventIndex();

            if (chosenEvent > -1)
            {
                index = chosenEvent;
                m_EventList[i].TriggerEvent();
                return index;
            }
        }
        return index;
    }

    IEnumerator DelayOpenScreen()
    {
        yield return new WaitForSeconds(1f);

        // Each of these exits leaves the panel parked off screen and the screen group untouched.
        if (CPlayerData.HasClaimedDailyReward == false)
        {
            yield break;
        }

        if (CPlayerData.m_IsUnlockingCosmetic)
        {
            yield break;
        }

        int index = CalculateEventChance();

        if (index == -1)
        {
            yield break;
        }
        
        // Reset moves the panel to its on-screen local position and restarts the open animation
        // before the group is shown.
        Reset();

        m_ScreenGrp.SetActive(true);
        m_Particle.Play();
        MusicPlayer.SFX_OpenRandomEventScreen();
    }

    void ResetAnimation()
    {
        m_ScaleGrpAnim[animName].speed = 1f;
        m_ScaleGrpAnim[animName].time = 0f;
        m_ScaleGrpAnim.Rewind();
        m_ScaleGrpAnim.Play();
    }

    void PlayCloseAnimation()
    {
        // Playing at speed -0.5 from 20% of the clip runs it backwards to the start. For a clip of
        // length L this takes 0.2L / 0.5 = 0.4L seconds, so a 1-second clip rewinds in 0.4
        // seconds.
        m_ScaleGrpAnim[animName].speed = -0.5f;
        m_ScaleGrpAnim[animName].time = 0.2f * m_ScaleGrpAnim[animName].length;
        m_ScaleGrpAnim.Play();
    }

    public void CloseScreen()
    {
        if (CheckIsClosingScreen())
            return;

        StartCoroutine(DelayCloseScreen());
    }

    IEnumerator DelayCloseScreen()
    {
        MusicPlayer.SFX_UIClose();
        // The flag is raised before the animation starts and cleared only after the panel is
        // parked. During those 0.4 seconds, further closes and the guarded buttons return early.
        m_IsCloseScreen = true;
        PlayCloseAnimation();
        yield return new WaitForSeconds(0.4f);
        ResetAnimation();
        MoveToOffScreen();
        m_IsCloseScreen = false;
    }

    void MoveToOffScreen()
    {
        transform.position = new Vector3(110f,0.88f,-1.5f);
    }

    bool CheckIsClosingScreen()
    {
        if(m_IsCloseScreen)
        {
            return true;
        }
        return false;
    }

    void OnBoughtItem()
    {
        CloseScreen();
    }


    void OnNotEnoughHeart()
    {
        print("Not enough heart");
        // The shortage is handled by a queued event that opens the watch-ad screen, not by showing
        // anything on this panel.
        CEventManager.QueueEvent(new CEventPlayer_ActivateWatchAdScreen(5));
    }

    void OnNotEnoughStar()
    {
        print("Not enough star");
        CEventManager.QueueEvent(new CEventPlayer_OpenIAPScreen(6));
    }

    public void UpgradeBox_Heart()
    {
        if (CheckIsClosingScreen())
            return;

        int currentBoxLevel = CPlayerData.BoxScaleLevel;

        // The heart price BoxUpgradeText shows: level 0 costs 500, level 2 costs 1500.
        int heartPrice = 500 * (currentBoxLevel + 1);

        // The heart balance is CoinAmount, and the matching deduction is a negative AddCoin event.
        if (CPlayerData.CoinAmount >= heartPrice)
        {
            MusicPlayer.SFX_BuyItemWithHeart();
            CEventManager.QueueEvent(new CEventPlayer_AddCoin(-heartPrice));
            CPlayerData.SetBoxScaleLevel(currentBoxLevel + 1);
            OnBoughtItem();
        }
        else
        {
            OnNotEnoughHeart();
        }
    }

    public void UpgradeBox_Star()
    {
        if (CheckIsClosingScreen())
            return;

        // Here currentBoxLevel already holds the next level. From level 0 it is 1, so the price is
        // 25 stars and the saved level becomes 1, which is the same step the heart path takes.
        int currentBoxLevel = CPlayerData.BoxScaleLevel+1;

        int starPrice = 25 * currentBoxLevel;

        if (CPlayerData.GemAmount >= starPrice)
        {
            MusicPlayer.SFX_BuyItemWithGem();
            CEventManager.QueueEvent(new CEventPlayer_AddGem(-starPrice));
            CPlayerData.SetBoxScaleLevel(currentBoxLevel);
            OnBoughtItem();     
        }
        else
        {
            OnNotEnoughStar();
        }
    }

    public void GetFreeStar()
    {
        if (CheckIsClosingScreen())
            return;

        // The reward is granted before the close starts: 5 gems here and 200 coins in
        // GetFreeHeart.
        CEventManager.QueueEvent(new CEventPlayer_AddGem(5));

        CloseScreen();

        MusicPlayer.SFX_BuyItemWithGem();
    }

    public void GetFreeHeart()
    {
        if (CheckIsClosingScreen())
            return;

        CEventManager.QueueEvent(new CEventPlayer_AddCoin(200));

        CloseScreen();

        MusicPlayer.SFX_BuyItemWithHeart();
    }

    /// <summary>
    /// This only queues the event. It does not check the closing flag and does not close the
    /// screen.
    /// </summary>
    public void BuyDiscountIAP()
    {
        CEventManager.QueueEvent(new CEventPlayer_BuyDiscountIAP());
    }

    /// <summary>
    /// Uses the item set by the most recent UpdateItemData call. A price of zero or less, which
    /// includes the default before any call, just closes the screen and grants nothing.
    /// </summary>
    public void BuyDiscountItem()
    {
        if (CheckIsClosingScreen())
            return;

        int price = m_ItemPrice;

        if(price <= 0)
        {
            CloseScreen();
            return;
        }

        if(CPlayerData.GemAmount >= price)
        {
            MusicPlayer.SFX_BuyItemWithGem();
            // The item count is changed directly in player data, while the gem deduction and the
            // purchase notice are sent as queued events.
            CPlayerData.InventoryList[m_InventoryIndex].m_ItemList[m_ItemIndex].AddItemAmount(1);
            CEventManager.QueueEvent(new CEventPlayer_AddGem(-price));
            CEventManager.QueueEvent(new CEventPlayer_BuyDiscountedItem(m_InventoryIndex, m_ItemIndex));
            CloseScreen();
        }
        else
        {
            OnNotEnoughStar();
        }
    }

    public void UpdateItemData(int price, int inventoryIndex, int itemIndex)
    {
        m_ItemPrice = price;
        m_InventoryIndex = inventoryIndex;
        m_ItemIndex = itemIndex;
    }

    /// <summary>
    /// Marks the vote and opens the rating page at once. DelayAddGem grants 100 gems and closes the
    /// screen 2 seconds later.
    /// </summary>
    public void VoteGame()
    {
        CPlayerData.m_HasVoted = true;
        MusicPlayer.SFX_BuyItemWithGem();
        StartCoroutine(DelayAddGem());
        GoToRatePage();
    }

    public void FeedbackButton()
    {
        MusicPlayer.SFX_UIOpen();
        TestEmail();
        CloseScreen();
    }

    public void WishBoxButton()
    {
        MusicPlayer.SFX_UIOpen();
        WishBoxEmail();
    }

    /// <summary>
    /// Does nothing when the device reports no mail service. Otherwise it opens a plain-text
    /// composer with a fixed subject, body and recipient.
    /// </summary>
    void TestEmail()
    {
        if (NPBinding.Sharing.IsMailServiceAvailable())
        {
            // Create new mail share composer object
            MailShareComposer _mailShareComposer = new MailShareComposer();

            string Subject = "Macho Cat Feedback";
            //message to be included
            string Message = "Let me know what you think about Macho Cat so I can make it better. Your feedback is highly appreciated, thanks!";

            //recipients email address to show up when email is presented.
            string[] recepients = new string[] { "feedback@game-studio.example"};

            // An empty subject, body or recipient list is passed to the composer as null rather
            // than as an empty value.
            _mailShareComposer.Subject = (string.IsNullOrEmpty(Subject)) ? null : Subject;
            _mailShareComposer.Body = (string.IsNullOrEmpty(Message)) ? null : Message;
            _mailShareComposer.IsHTMLBody = false;
            _mailShareComposer.ToRecipients = (recepients.Length == 0) ? null : recepients;

            //start mailing service
            NPBinding.Sharing.ShowView(_mailShareComposer, OnFinishedSharing);
        }
    }

    void OnFinishedSharing(eShareResult _result)
    {
    }

    void WishBoxEmail()
    {
        if (NPBinding.Sharing.IsMailServiceAvailable())
        {
            // Create new mail share composer object
            MailShareComposer _mailShareComposer = new MailShareComposer();

            string Subject = "Macho Cat Wishing Box";
            //message to be included
            string Message = "I wish for this cosmetic or item in Macho Cat : ";

            //recipients email address to show up when email is presented.
            string[] recepients = new string[] { "wishes@game-studio.example"};

            _mailShareComposer.Subject = (string.IsNullOrEmpty(Subject)) ? null : Subject;
            _mailShareComposer.Body = (string.IsNullOrEmpty(Message)) ? null : Message;
            _mailShareComposer.IsHTMLBody = false;
            _mailShareComposer.ToRecipients = (recepients.Length == 0) ? null : recepients;

            //start mailing service
            NPBinding.Sharing.ShowView(_mailShareComposer, OnFinishedSharingWishBoxEmail);
        }
    }

    void OnFinishedSharingWishBoxEmail(eShareResult _result)
    {
    }

    IEnumerator DelayAddGem()
    {
        yield return new WaitForSeconds(2f);
        CEventManager.QueueEvent(new CEventPlayer_AddGem(100));
        CloseScreen();
    }

    /// <summary>
    /// Android and every platform other than iPhone open the Play store page; iPhone opens the App
    /// Store page.
    /// </summary>
    public void GoToRatePage()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string id = "YOUR_ANDROID_PACKAGE_ID";
            Application.OpenURL("http://play.google.com/store/apps/details?id=" + id);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_STORE_ID");
        }
        else
        {
            string id = "YOUR_ANDROID_PACKAGE_ID";
            Application.OpenURL("http://play.google.com/store/apps/details?id=" + id);
        }
    }

    void OnEnable()
    {
        // The listener is added only when playing or on a mobile platform. OnDisable uses the same
        // test, so every add is matched by a remove.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_CloseRandomEventScreen>(CPlayer_OnCloseRandomEventScreen);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_CloseRandomEventScreen>(CPlayer_OnCloseRandomEventScreen);
        }
    }

    /// <summary>
    /// An outside close request skips the sound and the reverse animation and leaves
    /// m_IsCloseScreen alone. It restarts the open animation and parks the panel.
    /// </summary>
    void CPlayer_OnCloseRandomEventScreen(CEventPlayer_CloseRandomEventScreen evt)
    {
        ResetAnimation();
        MoveToOffScreen();
    }
}
