/*
 * Drives the cat scene's timed rewards and pop-ups: the daily reward calendar, the bonus chest,
 * the random event offers, cross promotion and screenshots. Most tests first call
 * SaveAfterTutorial so the next Start loads a save with the tutorial finished, then use TimePasses
 * to move SavedTime back and fake time away before starting again. Listen records events the game
 * queues so the tests can check an offer's effect by the event's fields. Reload restarts the cat
 * scene within the same session, and that restart is when a random event is picked from
 * m_RandomEventChanceList, so tests set the chances before calling it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs 15, 16, 17, 20 and 21: the cat scene's timed rewards and pop-ups.</summary>
public class RewardTests : GameTest
{
    /// <summary>
    /// A launch whose player has played the tutorial through (and whatever else the
    /// caller sets in CPlayerData, as a loaded save would), saved by the game on pause.
    /// </summary>
    static void SaveAfterTutorial(Action set = null)
    {
        // The 1.5 s wait carries the scene past its first second, during which a pause would not
        // save.
        Start("cat", "wait 1.5");
        CPlayerData.m_TutorialIndex = 21;
        // set runs after the tutorial index is assigned and before the pause, so whatever it
        // assigns is written into the same save.
        if (set != null)
            set();
        Run("pause");
    }

    /// <summary>The last save happened that many seconds earlier.</summary>
    static void TimePasses(double seconds)
    {
        // Reads the time of the last save and writes it back that many seconds earlier; with a
        // saved 5000 and seconds 1000, SavedTime becomes 4000.
        double saved = Convert.ToDouble(PlayerPrefs.GetString("SavedTime"));
        // The round-trip format keeps every digit of the double, so the shift is exact and nothing
        // is lost to rounding.
        PlayerPrefs.SetString("SavedTime", (saved - seconds).ToString("R"));
    }

    /// <summary>
    /// Twenty-five hours, a little more than one full day, so a single shift crosses at least one
    /// midnight.
    /// </summary>
    const double Day = 25 * 3600;

    static bool Shown(string name)
    {
        // activeInHierarchy is false when the object or any of its parents is inactive, so a child
        // of a hidden group counts as not shown.
        return GameHost.Find(name).activeInHierarchy;
    }

    static List<T> Listen<T>() where T : CEvent
    {
        // The list is filled by the listener below; it stays registered for the rest of the test
        // and appends each T event in the order it is raised.
        List<T> heard = new List<T>();
        CEventManager.AddListener<T>(evt => heard.Add(evt));
        return heard;
    }

    /// <summary>The cat scene loads again in this session (as after adopting a cat), and runs 2 s.</summary>
    static string Reload()
    {
        // The restart is only queued here, and the two waits that follow give 3 s in all; the text
        // the waits printed is returned.
        CEventManager.QueueEvent(new CEventPlayer_RestartGameScene());
        return Run("wait 1", "wait 2");
    }

    [Fact]
    public void DailyRewardOnANewDayIsClaimedOrForfeitedAndTheCalendarAdvances()
    {
        SaveAfterTutorial();
        // A full day away makes the daily reward available on this start.
        TimePasses(Day);
        string day1 = Start("cat", "wait 2", "show", "tap DailyRewardScreen ClaimRewardButton", "wait 1", "show");
        Assert.Contains("DailyRewardCollectButton: Collect", day1);
        Assert.Contains("PrizeHeartText: +500", day1);
        Assert.Contains("HeartCount: 500", day1);
        // The timer must read between 23:59:50 and 23:59:59, so it restarted within ten seconds of
        // the claim.
        Assert.Matches(@"DailyRewardTimerText: 23:59:5\d", day1);
        Run("tap DailyRewardPrize CloseScreen", "wait 1", "pause");

        // A second day away; the calendar now shows day 1 done, day 2 due and day 3 not yet
        // available.
        TimePasses(Day);
        Start("cat", "wait 2");
        Assert.True(Shown("DailyRewardDay1Done"));
        Assert.True(Shown("DailyRewardDay2Today"));
        Assert.True(Shown("DailyRewardDay3NotYet"));
        Run("tap DailyRewardScreen CloseScreen", "wait 1");
        // Closed without collecting: today is over, day 2's reward waits for tomorrow.
        Assert.True(CPlayerData.HasClaimedDailyReward);
        Assert.Equal(2, CPlayerData.m_CurrentRewardDay);
        // Forfeiting day 2 pays nothing, and day 2's prize is stars (index 2, 100 in the table of
        // the next test), so the star count stays at 0.
        Assert.Equal(0, CPlayerData.GemAmount);
        Assert.False(Shown("DailyRewardScreenGrp"));
    }

    [Fact]
    public void ASecondCollectWhileTheDailyRewardClosesGivesNothingMore()
    {
        SaveAfterTutorial();
        TimePasses(Day);
        // The second tap comes 0.1 s after the first, while the screen is closing; only one
        // 500-heart payment and one day's advance follow.
        Start("cat", "wait 2", "tap DailyRewardScreen ClaimRewardButton", "wait 0.1",
            "tap DailyRewardScreen ClaimRewardButton", "wait 1");
        Assert.Equal(500, CPlayerData.CoinAmount);
        Assert.Equal(0, CPlayerData.GemAmount);
        Assert.Equal(2, CPlayerData.m_CurrentRewardDay);
    }

    [Fact]
    public void EachDayHasItsRewardAndTheDayAdvances()
    {
        SaveAfterTutorial();
        Start("cat", "wait 1");
        // Listening starts after Start, so only the claims made in the loop are recorded.
        List<CEventPlayer_ActivateCollectedDailyRewardScreen> prizes = Listen<CEventPlayer_ActivateCollectedDailyRewardScreen>();
        for (int day = 1; day <= 17; day++)
        {
            // The day is set directly, so no time has to pass between claims.
            CPlayerData.m_CurrentRewardDay = day;
            Run("tap DailyRewardScreen ClaimRewardButton", "wait 0.6");
            Assert.Equal(day + 1, CPlayerData.m_CurrentRewardDay);
            if (day == 16)
                Assert.True(Shown("PrizeCosmeticVRSuit"));
        }
        // Each row holds one day's expected prize index and m_Index01; -1 skips the second check
        // for the item days, 4 and 10, whose rarity is checked below instead.
        int[,] expected =
        {
            { 1, 500 }, { 2, 100 }, { 1, 700 }, { 3, -1 }, { 1, 1000 }, { 2, 150 }, { 1, 1400 }, { 5, 1 }, { 1, 1800 },
            { 4, -1 }, { 1, 2300 }, { 2, 200 }, { 5, 2 }, { 1, 2800 }, { 1, 3500 }, { 5, 3 }, { 1, 100 }
        };
        Assert.Equal(17, prizes.Count);
        for (int i = 0; i < 17; i++)
        {
            Assert.Equal(expected[i, 0], prizes[i].m_PrizeIndex);
            if (expected[i, 1] >= 0)
                Assert.Equal(expected[i, 1], prizes[i].m_Index01);
        }
        // Days 4 and 10: an item of rarity 3 and one of rarity 4.
        Assert.Equal(3, CPlayerData.InventoryList[prizes[3].m_Index01].m_ItemList[prizes[3].m_Index02].m_Rarity);
        // m_Index01 and m_Index02 pick the inventory and the item that was granted, so the item's
        // rarity can be read back.
        Assert.Equal(4, CPlayerData.InventoryList[prizes[9].m_Index01].m_ItemList[prizes[9].m_Index02].m_Rarity);
        // The heart days add up to 14100: 500 + 700 + 1000 + 1400 + 1800 + 2300 + 2800 + 3500 +
        // 100.
        Assert.Equal(500 + 700 + 1000 + 1400 + 1800 + 2300 + 2800 + 3500 + 100, CPlayerData.CoinAmount);
        // The star days are the index-2 rows: 100 + 150 + 200 = 450.
        Assert.Equal(450, CPlayerData.GemAmount);
        // After the index-5 days (8, 13 and 16), entry 12 of the face, head and body lists is
        // owned.
        Assert.True(CCosmeticInventoryData.m_CosmeticFaceList[12].m_HasItem);
        Assert.True(CCosmeticInventoryData.m_CosmeticHeadList[12].m_HasItem);
        Assert.True(CCosmeticInventoryData.m_CosmeticBodyList[12].m_HasItem);
    }

    [Fact]
    public void ANewRewardMonthRestartsTheCalendarAndDay17HasNothingLeft()
    {
        // With only the day saved, the load resets the day to 1 and sets CurrentRewardMonth to 2;
        // when month 2 is saved as well, day 5 is kept.
        SaveAfterTutorial(() => CPlayerData.m_CurrentRewardDay = 5);
        Start("cat", "wait 1");
        Assert.Equal(1, CPlayerData.m_CurrentRewardDay);
        Assert.Equal(2, CPlayerData.CurrentRewardMonth);

        SaveAfterTutorial(() => { CPlayerData.m_CurrentRewardDay = 5; CPlayerData.CurrentRewardMonth = 2; });
        Start("cat", "wait 1");
        Assert.Equal(5, CPlayerData.m_CurrentRewardDay);

        // With day 17 and month 2 saved and a day passed, the screen shows the collected-all text
        // and the close button, and no collect button.
        SaveAfterTutorial(() => { CPlayerData.m_CurrentRewardDay = 17; CPlayerData.CurrentRewardMonth = 2; });
        TimePasses(Day);
        string screen = Start("cat", "wait 2", "show");
        Assert.Contains("DailyRewardCollectedAll:", screen);
        Assert.DoesNotContain("DailyRewardCollectButton:", screen);
        Assert.True(Shown("DailyRewardCloseButton"));
    }

    [Fact]
    public void BonusChestTakesNineTapsAndGivesHeartsAndStars()
    {
        SaveAfterTutorial();
        Start("cat", "wait 2", "tap BonusChestTimer ClaimBonusChest", "wait 0.5");
        Assert.True(Shown("BonusChestScreen"));
        // Eight taps, 0.3 s apart, must pay between 8 and 72 hearts in all, so 1 to 9 hearts per
        // tap, and no stars.
        for (int i = 0; i < 8; i++)
            Run("tap BonusChestTimer TouchChest", "wait 0.3");
        Run("wait 2");
        int heartsFromTaps = CPlayerData.CoinAmount;
        Assert.InRange(heartsFromTaps, 8, 72);
        Assert.Equal(0, CPlayerData.GemAmount);

        // The ninth tap opens the chest: 200 hearts and 9 stars, the screen closes and the timer
        // restarts in the 29-minute range.
        string done = Run("tap BonusChestTimer TouchChest", "wait 5", "show");
        Assert.Equal(heartsFromTaps + 200, CPlayerData.CoinAmount);
        Assert.Equal(9, CPlayerData.GemAmount);
        Assert.False(Shown("BonusChestScreen"));
        Assert.Matches(@"BonusChestTimerText: 29:\d\d", done);
    }

    [Fact]
    public void ChestAndDailyCountdownsRunAcrossTimeAway()
    {
        SaveAfterTutorial();
        string claimed = Start("cat", "wait 1", "tap BonusChestTimer ClaimBonusChest", "wait 1", "show");
        Assert.Matches(@"BonusChestTimerText: 29:5\d", claimed);
        Assert.Matches(@"DailyRewardTimerText: 23:59:\d\d", claimed);
        Run("pause");

        // The chest timer runs 30 minutes, or 1800 s, so 1780 s away leaves 20 s, less the seconds
        // that already ran before the save.
        TimePasses(1780);
        string later = Start("cat", "wait 1", "show");
        // About 18 s left (less the real time between the save and this start).
        Assert.Matches(@"BonusChestTimerText: 0:[01]\d", later);
        // The daily timer was near 24 h at the save; 1780 s, just under 30 minutes, brings it to
        // about 23:30, so either 29 or 30 minutes is accepted.
        Assert.Matches(@"DailyRewardTimerText: 23:(29|30):\d\d", later);
        Assert.True(CPlayerData.HasClaimedBonusChest);

        // The half hour runs out while playing: the chest can be claimed again.
        Run("wait 20");
        // The 20 s wait is longer than what remained, so the claim flag clears, the ready image
        // shows and the timer text hides.
        Assert.False(CPlayerData.HasClaimedBonusChest);
        Assert.True(Shown("BonusChestReadyImage"));
        Assert.False(Shown("BonusChestTimerText"));
        Assert.Contains("Claim chest", Run("tap BonusChestTimer ClaimBonusChest"));
    }

    [Fact]
    public void RandomEventOffersABoxUpgradeForWhatItShows()
    {
        SaveAfterTutorial();
        Start("cat", "wait 1.5");
        // A chance of 100 makes event 0 come on the next reload; 2000 hearts cover two upgrades at
        // the prices shown.
        CPlayerData.m_RandomEventChanceList[0] = 100;
        CEventManager.QueueEvent(new CEventPlayer_SetCoin(2000));
        string shown = Reload() + Run("show");
        Assert.True(Shown("RandomEventScreenGrp"));
        Assert.True(Shown("RandomEvent0Content"));
        Assert.Contains("BoxUpgradeTitle: Box Upgrade 1", shown);
        Assert.Contains("BoxUpgradeHeartPrice: 500", shown);
        Assert.Contains("BoxUpgradeStarPrice: 25", shown);
        // Picking the event resets its chance to 0.
        Assert.Equal(0, CPlayerData.m_RandomEventChanceList[0]);

        Run("tap RandomEventScreen UpgradeBox_Heart", "wait 1");
        Assert.Equal(1, CPlayerData.BoxScaleLevel);
        // The first upgrade costs 500 hearts, 2000 - 500 = 1500; the second costs 1000 and leaves
        // 500.
        Assert.Equal(1500, CPlayerData.CoinAmount);
        Run("tap RandomEventScreen UpgradeBox_Heart", "wait 1");
        Assert.Equal(2, CPlayerData.BoxScaleLevel);
        Assert.Equal(500, CPlayerData.CoinAmount);
        Assert.Equal(new Vector3(110f, 0.88f, -1.5f), GameHost.Find("RandomEventScreen").transform.position);
        // The cat's frame takes the new size on the next load.
        Reload();
        // After two levels the frame's x scale is expected to be 0.7, to three decimals.
        Assert.Equal(0.7f, GameHost.Find("CatFrame").transform.localScale.x, 3);
    }

    [Fact]
    public void ABoxUpgradePressedAgainWhileTheRandomEventClosesIsBoughtOnce()
    {
        SaveAfterTutorial();
        Start("cat", "wait 1.5");
        CPlayerData.m_RandomEventChanceList[0] = 100;
        CEventManager.QueueEvent(new CEventPlayer_SetCoin(2000));
        Reload();
        // The repeat tap 0.1 s later, while the event closes, is ignored: one level is bought and
        // 500 hearts are spent.
        Run("tap RandomEventScreen UpgradeBox_Heart", "wait 0.1", "tap RandomEventScreen UpgradeBox_Heart", "wait 1");
        Assert.Equal(1, CPlayerData.BoxScaleLevel);
        Assert.Equal(1500, CPlayerData.CoinAmount);
    }

    [Fact]
    public void EachRandomEventOfferDoesItsPart()
    {
        SaveAfterTutorial();
        Start("cat", "wait 1.5");
        // 300 stars pay for the discounted item below; no hearts are given, so the box upgrade
        // cannot be bought with hearts.
        CEventManager.QueueEvent(new CEventPlayer_SetGem(300));
        Run("wait 0.1");
        List<CEventPlayer_ActivateWatchAdScreen> adScreens = Listen<CEventPlayer_ActivateWatchAdScreen>();
        List<CEventPlayer_OpenIAPScreen> iapScreens = Listen<CEventPlayer_OpenIAPScreen>();
        List<CEventPlayer_BuyDiscountIAP> discountPacks = Listen<CEventPlayer_BuyDiscountIAP>();
        List<CEventPlayer_ActivateAdoptCatButton> adoptions = Listen<CEventPlayer_ActivateAdoptCatButton>();
        // One entry per event index, 0 to 8: the button tapped for that event, or null where only
        // showing the event is checked.
        string[] offers =
        {
            "UpgradeBox_Heart", "GetFreeStar", "BuyDiscountIAP", null, "BuyDiscountItem",
            "GetFreeHeart", "VoteGame", "FeedbackButton", null
        };
        string printed = "";
        int itemAmounts = 0;
        for (int i = 0; i < offers.Length; i++)
        {
            for (int j = 0; j < 10; j++)
                CPlayerData.m_RandomEventChanceList[j] = j == i ? 100 : 0;
            printed += Reload();
            Assert.True(Shown("RandomEvent" + i + "Content"));
            // Item amounts are summed while event 4 is shown, so the discounted item bought next
            // must add exactly one.
            if (i == 4)
            {
                printed += Run("show");
                foreach (CInventory inventory in CPlayerData.InventoryList)
                    foreach (CItem item in inventory.m_ItemList)
                        itemAmounts += item.m_Amount;
            }
            // Event 7 also has a wish-box button, tapped before its feedback button.
            if (i == 7)
                printed += Run("tap RandomEventScreen WishBoxButton");
            if (offers[i] != null)
                printed += Run("tap RandomEventScreen " + offers[i], "wait 2.5");
        }

        // Too few hearts for the box: the watch-ad screen is asked for instead.
        Assert.Equal(0, CPlayerData.BoxScaleLevel);
        // Watch-ad requests with indexes 5 and then 9 are expected across the offers.
        Assert.Equal(new[] { 5, 9 }, adScreens.ConvertAll(e => e.m_AdIndex).ToArray());
        Assert.Empty(iapScreens);
        Assert.Single(discountPacks);
        Assert.Equal(new[] { 1 }, adoptions.ConvertAll(e => e.m_CatIndex).ToArray());
        Assert.Equal(200, CPlayerData.CoinAmount);
        Assert.True(CPlayerData.m_HasVoted);
        Assert.Contains("OpenURL: http://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID", printed);
        Assert.Contains("Mail: to=feedback@game-studio.example", printed);
        Assert.Contains("Mail: to=wishes@game-studio.example", printed);
        int newAmounts = 0;
        foreach (CInventory inventory in CPlayerData.InventoryList)
            foreach (CItem item in inventory.m_ItemList)
                newAmounts += item.m_Amount;
        Assert.Equal(itemAmounts + 1, newAmounts);
        // Stars: +5 free, minus the discounted item's shown price, +100 for the vote.
        string price = System.Text.RegularExpressions.Regex.Match(printed, @"DiscountItemPrice: (\d+)").Groups[1].Value;
        // The printed price must be one of the four listed values; the star total is then 300 + 5
        // - price + 100, which is 385 for a price of 20.
        Assert.Contains(price, new[] { "5", "20", "75", "250" });
        Assert.Equal(300 + 5 - int.Parse(price) + 100, CPlayerData.GemAmount);

        // Not enough stars for the box upgrade: the purchase screen is asked for.
        CEventManager.QueueEvent(new CEventPlayer_SetGem(0));
        Run("wait 0.1", "tap RandomEventScreen UpgradeBox_Star", "wait 0.1");
        // Buying the box with stars and holding none asks for IAP channel 6, and the level stays
        // 0.
        Assert.Equal(new[] { 6 }, iapScreens.ConvertAll(e => e.m_IAPChannelIndex).ToArray());
        Assert.Equal(0, CPlayerData.BoxScaleLevel);
    }

    [Fact]
    public void EventChancesGrowOnTheirActionsAndResetWhenPicked()
    {
        SaveAfterTutorial();
        Start("cat", "wait 1.5");
        Reload();
        // Right after a reload every chance is 0.
        Assert.Equal(new int[10], CPlayerData.m_RandomEventChanceList.ToArray());
        Run("tap BonusChestTimer ClaimBonusChest", "wait 0.1");
        // Claiming the chest adds 10 to every event except 3 and 9.
        Assert.Equal(new[] { 10, 10, 10, 0, 10, 10, 10, 10, 10, 0 }, CPlayerData.m_RandomEventChanceList.ToArray());
        CEventManager.QueueEvent(new CEventPlayer_AddGem(5));
        CEventManager.QueueEvent(new CEventPlayer_AddGem(-2));
        Run("wait 0.1");
        // The two star changes add 10 more to events 2, 4, 5 and 7 and 20 to event 8, so event 8
        // goes from 10 to 30, while events 0, 1 and 6 stay at 10.
        Assert.Equal(new[] { 10, 10, 20, 0, 20, 20, 10, 20, 30, 0 }, CPlayerData.m_RandomEventChanceList.ToArray());

        // Event 2 is sure to come; the ones before it are not: only it is picked, and back to base.
        CPlayerData.m_RandomEventChanceList[2] = 100;
        // With events 0 and 1 zeroed, event 2 is the first sure pick; after the reload, events 0
        // to 3 are back at 0 and the rest keep their values.
        CPlayerData.m_RandomEventChanceList[0] = CPlayerData.m_RandomEventChanceList[1] = 0;
        Reload();
        Assert.True(Shown("RandomEvent2Content"));
        Assert.False(Shown("RandomEvent4Content"));
        Assert.Equal(new[] { 0, 0, 0, 0, 20, 20, 10, 20, 30, 0 }, CPlayerData.m_RandomEventChanceList.ToArray());

        // Hidden and shown again after voting, event 6 grows once per action, as before.
        CPlayerData.m_HasVoted = true;
        GameObject rateEvent = GameHost.Find("RandomEvent6");
        rateEvent.SetActive(false);
        rateEvent.SetActive(true);
        CEventManager.QueueEvent(new CEventPlayer_ClaimBonusChest());
        Run("wait 0.1");
        // Event 6 is expected at 10 after a single chest claim.
        Assert.Equal(10, CPlayerData.m_RandomEventChanceList[6]);
    }

    [Fact]
    public void CrossPromotionOpensOncePerDayAndFollowsItsLink()
    {
        SaveAfterTutorial();
        // At 1 s the promotion is not shown yet; it opens during the next 0.5 s.
        Assert.DoesNotContain("CrossPromotionClose", Start("cat", "wait 1", "show"));
        string opened = Run("wait 0.5", "show", "tap CrossPromotion GoToStorePage", "tap CrossPromotion CloseScreen", "wait 1");
        Assert.Contains("CrossPromotionClose: Close", opened);
        Assert.Contains("OpenURL: http://play.google.com/store/apps/details?id=YOUR_PROMO_PACKAGE_ID", opened);
        Assert.False(Shown("CrossPromotionScreenGrp"));
        Run("pause");

        // A start on the same day does not show it again; after TimePasses(Day) it shows.
        Start("cat", "wait 2");
        Assert.False(Shown("CrossPromotionScreenGrp"));
        Run("pause");
        TimePasses(Day);
        Start("cat", "wait 2");
        Assert.True(Shown("CrossPromotionScreenGrp"));
    }

    [Fact]
    public void ScreenshotIsSavedShownAndShared()
    {
        SaveAfterTutorial();
        string shot = Start("cat", "wait 2", "tap ScreenshotFunction ScreenshotButton", "wait 0.5", "show", "tap ScreenshotDisplay ShareButton");
        // Exactly one file matching the name pattern is written into the data directory.
        string[] files = Directory.GetFiles(m_DataDir, "Machocat__*.png");
        Assert.Single(files);
        // The file begins with the PNG signature: 0x89 followed by the letters P, N, G.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(files[0])[0..4]);
        Assert.Contains("ScreenshotShare: Share", shot);
        Assert.Contains("Share: text=I brushed #machocat today!", shot);
        Assert.Contains("image=" + files[0], shot);
        // The canvas is enabled while the shot is shown.
        Assert.True(GameHost.Find("Canvas").GetComponent<Canvas>().enabled);

        Run("tap ScreenshotDisplay CloseScreen", "wait 1");
        Assert.False(Shown("ScreenshotDisplayScreenGrp"));
        // Once the screenshot view is closed, m_HasShownCrossPromo is set.
        Assert.True(CPlayerData.m_HasShownCrossPromo);
    }
}
