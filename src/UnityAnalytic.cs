/*
 * Sends custom Unity Analytics events keyed by the device's unique identifier. While enabled it
 * subscribes to many game events and sends one analytics event for each notification. Every frame
 * it adds elapsed time to the counter chosen by m_SceneIndex. On a change-scene event or on quit
 * it reports that counter as a coarse bucket. On quit it also reports the daily reward chain, plus
 * level data and a running count for each existing cat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalytic : MonoBehaviour
{
    /// <summary>
    /// Public, so it is set from outside this class. It must equal one of the four E_Scene values
    /// used below, or both switches fall to default and no time is tracked or sent.
    /// </summary>
    public int m_SceneIndex;

    /// <summary>
    /// These counters are never reset, so each report covers time since this component was created,
    /// not time since the last report.
    /// </summary>
    private float m_CatRoomTime;
    private float m_InventoryTime;
    private float m_ShopTime;
    private float m_CosmeticTime;

    void Update()
    {
        EvaluateSceneTimeAdd();
    }

    /// <summary>
    /// Uses frame-scaled Time.deltaTime, so time spent paused at time scale 0 is not counted.
    /// </summary>
    void EvaluateSceneTimeAdd()
    {
        switch (m_SceneIndex)
        {
            case ((int)E_Scene.CAT):
                m_CatRoomTime += Time.deltaTime;

                break;

            case ((int)E_Scene.SHOP):
                m_ShopTime += Time.deltaTime;

                break;

            case ((int)E_Scene.COSMETIC):
                m_CosmeticTime += Time.deltaTime;

                break;

            case ((int)E_Scene.INVENTORY):
                m_InventoryTime += Time.deltaTime;

                break;

            default:

                break;
        }
    }

    /// <summary>
    /// Called from both the change-scene handler and OnApplicationQuit, and reports only the
    /// counter matching the current m_SceneIndex.
    /// </summary>
    void EvaluateSceneLeave()
    {
        switch (m_SceneIndex)
        {
            case ((int)E_Scene.CAT):
                Analytics.CustomEvent("Cat Room Time", new Dictionary<string, object>
                {
                    { "DeviceID", SystemInfo.deviceUniqueIdentifier },
                    { "Cat Room Time Index", EvaluateTimeIndex(m_CatRoomTime) },
                });

                break;

            case ((int)E_Scene.SHOP):
                Analytics.CustomEvent("Shop Time", new Dictionary<string, object>
                {
                    { "DeviceID", SystemInfo.deviceUniqueIdentifier },
                    { "Shop Time Index", EvaluateTimeIndex(m_ShopTime) },
                });

                break;

             case ((int)E_Scene.COSMETIC):
                Analytics.CustomEvent("Cosmetic Time", new Dictionary<string, object>
                {
                    { "DeviceID", SystemInfo.deviceUniqueIdentifier },
                    { "Cosmetic Time Index", EvaluateTimeIndex(m_CosmeticTime) },
                });

                break;

             case ((int)E_Scene.INVENTORY):
                Analytics.CustomEvent("Inventory Time", new Dictionary<string, object>
                {
                    { "DeviceID", SystemInfo.deviceUniqueIdentifier },
                    { "Inventory Time Index", EvaluateTimeIndex(m_InventoryTime) },
                });

                break;

            default:

                break;
        }
    }

    /// <summary>
    /// Buckets seconds using strict greater-than tests. For example, 10 s gives 0, 45 s gives 2,
    /// 150 s gives 3 and 301 s gives 5.
    /// </summary>
    int EvaluateTimeIndex(float time)
    {
        if (time > 300)
            return 5;
        else if (time > 150)
            return 4;
        else if (time > 60)
            return 3;
        else if (time > 30)
            return 2;
        else if (time > 10)
            return 1;
        else
            return 0;
    }

    void OnApplicationQuit()
    {
        // The current scene's time is sent first, so quitting without a scene change still reports
        // it.
        EvaluateSceneLeave();

        // Sends the reward day value as it stands at quit time.
        Analytics.CustomEvent("Daily Reward Chain", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
            { "Chain amount", CPlayerData.m_CurrentRewardDay }
        });

        // Counts existing cats as the loop goes. The Cat Amount event is therefore sent once per
        // existing cat with values 1, 2, 3 and so on, and only the last one carries the total.
        // With no existing cats, none of the three per-cat events is sent.
        int catAmount = 0;
        for (int i = 0; i < CPlayerData.CatDataList.Count; i++)
        {
            if (CPlayerData.CatDataList[i].m_IsCatExists == true)
            {
                catAmount++;

                int apLV = CPlayerData.CatDataList[i].m_APLevel;
                // Integer division buckets levels by tens: level 27 gives index 2, and levels 0 to
                // 9 give 0.
                int catLv = CPlayerData.CatDataList[i].m_Level / 10;

                Analytics.CustomEvent("Cat AP Level", new Dictionary<string, object>
                {
                    { "DeviceID", SystemInfo.deviceUniqueIdentifier },
                    { "AP level", apLV },
                });

                Analytics.CustomEvent("Cat Level", new Dictionary<string, object>
                {
                    { "DeviceID", SystemInfo.deviceUniqueIdentifier },
                    { "Cat level Index", catLv },
                });

                Analytics.CustomEvent("Cat Amount", new Dictionary<string, object>
                {
                    { "DeviceID", SystemInfo.deviceUniqueIdentifier },
                    { "Cat Amount", catAmount },
                });
            }
        }
    }

    void OnEnable()
    {
        // Uses the same playing-or-mobile test as OnDisable, so every handler added here is
        // removed there.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnPlayerGameStart);
            CEventManager.AddListener<CEventPlayer_AddCoin>(CPlayer_OnPlayerAddCoin);
            CEventManager.AddListener<CEventPlayer_AddGem>(CPlayer_OnPlayerAddGem);
            CEventManager.AddListener<CEventPlayer_AcceleratorShakePhone>(CPlayer_OnPlayerShakePhone);
            CEventManager.AddListener<CEventPlayer_PurchasedIAP>(CPlayer_OnPurchasedIAP);
            CEventManager.AddListener<CEventPlayer_WatchAds>(CPlayer_OnWatchAds);
            CEventManager.AddListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
            CEventManager.AddListener<CEventPlayer_CatBrushed>(CPlayer_OnCatBrushed);
            CEventManager.AddListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
            CEventManager.AddListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);

            CEventManager.AddListener<CEventPlayer_ActivateAbandonCatButton>(CPlayer_OnActivateAbandonCatButton);
            CEventManager.AddListener<CEventPlayer_ActivateAdoptCatButton>(CPlayer_OnActivateAdoptCatButton);

            CEventManager.AddListener<CEventPlayer_OnAddItem>(CPlayer_OnAddItem);

            CEventManager.AddListener<CEventPlayer_CrossPromotionLinkClick>(CPlayer_OnCrossPromotionLinkClick);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnPlayerGameStart);
            CEventManager.RemoveListener<CEventPlayer_AddCoin>(CPlayer_OnPlayerAddCoin);
            CEventManager.RemoveListener<CEventPlayer_AddGem>(CPlayer_OnPlayerAddGem);
            CEventManager.RemoveListener<CEventPlayer_AcceleratorShakePhone>(CPlayer_OnPlayerShakePhone);
            CEventManager.RemoveListener<CEventPlayer_PurchasedIAP>(CPlayer_OnPurchasedIAP);
            CEventManager.RemoveListener<CEventPlayer_WatchAds>(CPlayer_OnWatchAds);
            CEventManager.RemoveListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
            CEventManager.RemoveListener<CEventPlayer_CatBrushed>(CPlayer_OnCatBrushed);
            CEventManager.RemoveListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
            CEventManager.RemoveListener<CEventPlayer_ClaimBonusChest>(CPlayer_OnClaimBonusChest);

            CEventManager.RemoveListener<CEventPlayer_ActivateAbandonCatButton>(CPlayer_OnActivateAbandonCatButton);
            CEventManager.RemoveListener<CEventPlayer_ActivateAdoptCatButton>(CPlayer_OnActivateAdoptCatButton);

            CEventManager.RemoveListener<CEventPlayer_OnAddItem>(CPlayer_OnAddItem);

            CEventManager.RemoveListener<CEventPlayer_CrossPromotionLinkClick>(CPlayer_OnCrossPromotionLinkClick);
        }
    }

    /// <summary>
    /// Sends one event each time the game-started notification arrives.
    /// </summary>
    void CPlayer_OnPlayerGameStart(CEventPlayer_PlayerGameStarted evt)
    {
        Analytics.CustomEvent("Player Started", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
        });
    }
    void CPlayer_OnPlayerAddCoin(CEventPlayer_AddCoin evt)
    {
        // Logs only spending. Negative coin changes are sent with their negative value, and gains
        // and zero are ignored.
        if (evt.m_CoinValue < 0)
        {
            Analytics.CustomEvent("Use Coin", new Dictionary<string, object>
            {
                { "DeviceID", SystemInfo.deviceUniqueIdentifier },
                { "Coin amount", evt.m_CoinValue },
            });
        }
    }
    void CPlayer_OnPlayerAddGem(CEventPlayer_AddGem evt)
    {
        // Same rule as coins: only negative gem changes are sent.
        if (evt.m_GemAdd < 0)
        {
            Analytics.CustomEvent("Use Gem", new Dictionary<string, object>
            {
                { "DeviceID", SystemInfo.deviceUniqueIdentifier },
                { "Gem amount", evt.m_GemAdd },
            });
        }
    }
    void CPlayer_OnAddItem(CEventPlayer_OnAddItem evt)
    {
        // The event's index is sent under the Tap or Swipe key.
        Analytics.CustomEvent("Add item", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
            { "Tap or Swipe", evt.m_Index },
        });
    }
    void CPlayer_OnPlayerShakePhone(CEventPlayer_AcceleratorShakePhone evt)
    {
        // Fires alongside InventoryBoxShake, which listens to the same shake event.
        Analytics.CustomEvent("Shake Phone", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
        });
    }
    void CPlayer_OnPurchasedIAP(CEventPlayer_PurchasedIAP evt)
    {
        // The purchase is identified only by its index from the event.
        Analytics.CustomEvent("Purchased IAP", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
            { "IAP Index", evt.m_IAPIndex },
        });
    }
    void CPlayer_OnWatchAds(CEventPlayer_WatchAds evt)
    {
        // The ad is identified only by its index from the event.
        Analytics.CustomEvent("Watched Ad", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
            { "Watch Ad Index", evt.m_AdsIndex },
        });
    }
    /// <summary>
    /// Reports time for the scene being left. ButtonManager queues this event before its delay and
    /// load, so the report goes out while the old scene is still active.
    /// </summary>
    void CPlayer_OnChangeScene(CEventPlayer_ChangeScene evt)
    {
        EvaluateSceneLeave();
    }
    void CPlayer_OnCatBrushed(CEventPlayer_CatBrushed evt)
    {
        Analytics.CustomEvent("Brushed Cat", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
        });
    }
    void CPlayer_OnStopSlotMachine(CEventPlayer_StopSlotMachine evt)
    {
        // Sent whenever the slot machine stops, under the bought-item event name.
        Analytics.CustomEvent("Bought Item Slot Machine", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
        });
    }
    void CPlayer_OnClaimBonusChest(CEventPlayer_ClaimBonusChest evt)
    {
        Analytics.CustomEvent("Claim Bonus Chest", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
        });
    }

    void CPlayer_OnActivateAbandonCatButton(CEventPlayer_ActivateAbandonCatButton evt)
    {
        // Sent when the abandon button is activated, not when a cat is actually abandoned.
        Analytics.CustomEvent("Abandon Cat Button", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
        });
    }
    void CPlayer_OnActivateAdoptCatButton(CEventPlayer_ActivateAdoptCatButton evt)
    {
        // Sent when the adopt button is activated.
        Analytics.CustomEvent("Adopt Cat Button", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
        });
    }

    void CPlayer_OnCrossPromotionLinkClick(CEventPlayer_CrossPromotionLinkClick evt)
    {
        // Only the device identifier is sent; the link itself is not recorded.
        Analytics.CustomEvent("Cross Promo Link Click", new Dictionary<string, object>
        {
            { "DeviceID", SystemInfo.deviceUniqueIdentifier },
        });
    }
}
