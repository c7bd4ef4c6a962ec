/*
 * Drives the cat scene with the game's own command strings (tap, type, wait, show) and checks two
 * things: the text that "show" prints, and the static CPlayerData state after cats are adopted,
 * switched, swapped, moved, abandoned, deleted and renamed, and after rooms are unlocked.
 * StartWithCats writes cats into the data and then reloads the scene through Restart, so the
 * checks see what a loaded save produces. Listen records events of one type from the moment it is
 * called. A "wait" follows each tap so that queued events have a frame in which to be delivered
 * before any state is read.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 5 to 10: switch, cat manager, adopt, abandon, rename, rooms.</summary>
public class CatManagementTests : GameTest
{
    /// <summary>
    /// The cat scene after a restart with the given cats in the save (as a loaded save puts them in
    /// CPlayerData); the restart goes through the game's own event.
    /// </summary>
    static string StartWithCats(int room, params (int index, string name)[] cats)
    {
        // This must come before the writes below, because Start calls ResetGameStatics, which
        // returns every static field, cat data included, to its starting value.
        Start("cat", "wait 2");
        foreach ((int index, string name) cat in cats)
            CPlayerData.SetNewCatData(cat.index, cat.name, 0, 0);
        // The room is set before the restart so the reloaded scene maps its three slots to that
        // room's cats; room 1 shows cats 3 to 5.
        CPlayerData.SetCurrentRoomIndex(room);
        return Restart();
    }

    /// <summary>
    /// Reloads the scene and returns what it printed, including the "Load save data" line these
    /// tests look for.
    /// </summary>
    static string Restart()
    {
        // The reload goes through the game's own restart event and its listener, not through a
        // call that skips them. "wait 2" lets the queued event be delivered and the scene load.
        CEventManager.QueueEvent(new CEventPlayer_RestartGameScene());
        return Run("wait 2", "show");
    }

    /// <summary>
    /// Call this only after Start, because the static reset inside Start would drop a listener
    /// added earlier. The list is empty at first, so it holds only events raised after this call.
    /// </summary>
    static List<T> Listen<T>() where T : CEvent
    {
        List<T> heard = new List<T>();
        CEventManager.AddListener<T>(evt => heard.Add(evt));
        return heard;
    }

    [Fact]
    public void AdoptedKittenLivesInTheRoomAfterTheRestartAndTheNextAdoptWaits()
    {
        // Slot 1 is empty in a fresh start, so its adopt button opens the kitten offer together
        // with its preview object.
        string shown = Start("cat", "wait 2", "tap Managers OpenCatManagerScreen", "wait 0.5",
            "tap CatManageSlot1 AdoptButton", "wait 0.5", "show");
        Assert.Contains("AdoptKittyOffer:", shown);
        Assert.True(GameHost.Find("AdoptKittyPreview").activeSelf);

        // "type Mittens" answers the name prompt. The adoption then saves and reloads the scene,
        // so the new name shows in slot 1 and the cooldown timer starts.
        shown = Run("tap AdoptKitty AdoptCatButton", "wait 0.2", "type Mittens", "wait 2", "show");
        Assert.Contains("Load save data", shown);
        Assert.Contains("CatSlot0Name: Macho Cat", shown);
        Assert.Contains("CatSlot1Name: Mittens", shown);
        // The pattern allows minutes from 00 to 29 and seconds from 00 to 59, which fits a
        // countdown that starts at 30 minutes.
        Assert.Matches("AdoptTimerText: [0-2][0-9]:[0-5][0-9]", shown);
        Assert.True(CPlayerData.HasAdoptedCat);
        Assert.Equal("Mittens", CPlayerData.CatDataList[1].m_Name);

        // While the cooldown runs, adopting into another empty slot shows the no-kitty text, and
        // the preview stays hidden.
        shown = Run("tap Managers OpenCatManagerScreen", "wait 0.5", "tap CatManageSlot2 AdoptButton", "wait 0.5", "show");
        Assert.Contains("AdoptKittyNoKitty:", shown);
        Assert.DoesNotContain("AdoptKittyOffer:", shown);
        Assert.False(GameHost.Find("AdoptKittyPreview").activeSelf);
    }

    [Fact]
    public void SwitchingSlotsShowsTheOtherCatAndBack()
    {
        StartWithCats(0, (1, "Mittens"));
        // The button's argument is the slot index, and CurrentCatIndex follows it. With room 0,
        // slot 1 is cat 1.
        Assert.Contains("CatName: Mittens", Run("tap GameMode ChangeCatDataButton 1", "wait 1", "show"));
        Assert.Equal(1, CPlayerData.CurrentCatIndex);
        Assert.Contains("CatName: Macho Cat", Run("tap GameMode ChangeCatDataButton 0", "wait 1", "show"));
        Assert.Equal(0, CPlayerData.CurrentCatIndex);
    }

    [Fact]
    public void SwapInTheCatManagerIsSavedAcrossTheRestart()
    {
        StartWithCats(0, (1, "Mittens"));
        // SwapButton puts slot 0 into swap mode: its own button turns into Cancel and the other
        // cat slots offer Place.
        string shown = Run("tap Managers OpenCatManagerScreen", "wait 0.5", "tap CatManageSlot0 SwapButton", "wait 0.2", "show");
        Assert.Contains("CatManageSlot0Cancel:", shown);
        Assert.Contains("CatManageSlot1Place:", shown);

        // Placing into slot 1 exchanges the two cats. Closing the manager saves and reloads, and
        // Mittens, now in slot 0, becomes the shown cat.
        shown = Run("tap CatManageSlot1 PlaceButton", "wait 0.5", "tap CatManager CloseScreen", "wait 2", "show");
        Assert.Contains("Load save data", shown);
        Assert.Contains("CatSlot0Name: Mittens", shown);
        Assert.Contains("CatSlot1Name: Macho Cat", shown);
        Assert.Contains("CatName: Mittens", shown);
    }

    [Fact]
    public void MovingACatToAnEmptySlotEmptiesItsOldSlot()
    {
        StartWithCats(0, (1, "Mittens"));
        // The object is taken before the move so that the Assert.Same below can prove the move
        // carries this object along, not a rebuilt one.
        GameObject mittens = CatScene.m_GameMode.m_CatObjectGrp[1];
        // Slot 5 belongs to room 1, so after the move Mittens is no longer in room 0's view.
        Run("tap Managers OpenCatManagerScreen", "wait 0.5", "tap CatManageSlot1 SwapButton", "wait 0.2",
            "tap CatManageSlot5 PlaceButton", "wait 0.5");
        Assert.False(CPlayerData.CatDataList[1].m_IsCatExists);
        Assert.Equal("Mittens", CPlayerData.CatDataList[5].m_Name);
        Assert.Same(mittens, CatScene.m_GameMode.m_CatObjectGrp[5]);
        Assert.Equal("Macho Cat", CPlayerData.CatDataList[0].m_Name);

        // After the reload, slot 1 of room 0 is empty and offers adoption, and Mittens appears
        // nowhere in room 0's printout.
        string shown = Run("tap CatManager CloseScreen", "wait 2", "show");
        Assert.Contains("CatSlot1Adopt:", shown);
        Assert.DoesNotContain("Mittens", shown);
    }

    [Fact]
    public void AbandonEmptiesTheSlotAndTheLastCatIsKept()
    {
        StartWithCats(0, (1, "Mittens"));
        // With two cats alive, abandoning one first asks for confirmation.
        string shown = Run("tap Managers OpenCatManagerScreen", "wait 0.5", "tap CatManageSlot1 AbandonButton", "wait 0.5", "show");
        Assert.Contains("AbandonKittyAsk:", shown);

        shown = Run("tap AbandonKitty AbandonCatButton", "wait 2", "show");
        Assert.Contains("CatSlot1Adopt:", shown);
        Assert.False(CPlayerData.CatDataList[1].m_IsCatExists);

        // Listening starts only now, so any event the first abandon raised is not counted.
        List<CEventPlayer_ActivateAbandonCatButton> asked = Listen<CEventPlayer_ActivateAbandonCatButton>();
        // Only Macho Cat is left, so the abandon button raises no ActivateAbandonCatButton event,
        // shows no prompt and keeps the cat.
        shown = Run("tap Managers OpenCatManagerScreen", "wait 0.5", "tap CatManageSlot0 AbandonButton", "wait 0.5", "show");
        Assert.Empty(asked);
        Assert.DoesNotContain("AbandonKittyAsk:", shown);
        Assert.True(CPlayerData.CatDataList[0].m_IsCatExists);
    }

    [Fact]
    public void AbandonCountsTheCatsOfEveryRoom()
    {
        // Cat 7 lives in room 2, outside the shown room, yet it counts as a second cat, so cat 0
        // can be abandoned.
        StartWithCats(0, (7, "Roomy"));
        Run("tap Managers OpenCatManagerScreen", "wait 0.5", "tap CatManageSlot0 AbandonButton", "wait 0.5",
            "tap AbandonKitty AbandonCatButton", "wait 2");
        Assert.False(CPlayerData.CatDataList[0].m_IsCatExists);

        List<CEventPlayer_ActivateAbandonCatButton> asked = Listen<CEventPlayer_ActivateAbandonCatButton>();
        // Cat 7 is now the only cat across all rooms, so its abandon is refused, even though it is
        // tapped while room 0 is shown.
        Run("tap Managers OpenCatManagerScreen", "wait 0.5", "tap CatManageSlot7 AbandonButton", "wait 0.5");
        Assert.Empty(asked);
        Assert.True(CPlayerData.CatDataList[7].m_IsCatExists);
    }

    [Fact]
    public void DeletingACatEmptiesOnlyItsOwnSlot()
    {
        StartWithCats(0, (1, "Mittens"), (2, "Tom"));
        // The argument is the slot index. Only that slot is cleared: the neighbours keep their
        // names, and the list keeps all nine entries, so the later slots keep their indexes.
        Run("tap GameMode DeleteCatData 1", "wait 1");
        Assert.Equal("Macho Cat", CPlayerData.CatDataList[0].m_Name);
        Assert.False(CPlayerData.CatDataList[1].m_IsCatExists);
        Assert.Equal("Tom", CPlayerData.CatDataList[2].m_Name);
        Assert.Equal(9, CPlayerData.CatDataList.Count);
    }

    [Fact]
    public void RenameSetsTheTypedNameOrTheDefaultAndSavesIt()
    {
        Start("cat", "wait 2");
        string shown = Run("tap RenameButton ClickRenameButton", "wait 0.2", "type Tiger", "wait 0.5", "show");
        Assert.Contains("CatName: Tiger", shown);
        Assert.Contains("CatSlot0Name: Tiger", shown);

        // An empty "type" falls back to the default name "Macho Cat".
        shown = Run("tap RenameButton ClickRenameButton", "wait 0.2", "type", "wait 0.5", "show");
        Assert.Contains("CatName: Macho Cat", shown);

        // Renamed again so the restart can show that the typed name was saved and is loaded back.
        Run("tap RenameButton ClickRenameButton", "wait 0.2", "type Tiger", "wait 0.5");
        Assert.Contains("CatSlot0Name: Tiger", Restart());
        Assert.Equal("Tiger", CPlayerData.CatDataList[0].m_Name);
    }

    [Fact]
    public void ShortOfStarsTheRoomAsksForThePurchaseScreenThenUnlocksAndOpens()
    {
        Start("cat", "wait 2");
        List<CEventPlayer_OpenIAPScreen> iap = Listen<CEventPlayer_OpenIAPScreen>();
        // With no stars, unlocking room 1 prints a message and raises one purchase-screen event.
        // The room stays locked and the current room is unchanged.
        string shown = Run("tap Managers OpenChangeRoomBar", "wait 0.5", "tap RoomBar ChangeRoomButton 1", "wait 0.5",
            "tap CatManager UnlockRoom 1", "wait 0.2");
        Assert.Contains("Not enough star", shown);
        Assert.Single(iap);
        // Channel 1 is the value the unlock passes. This test only records it and does not
        // interpret it.
        Assert.Equal(1, iap[0].m_IAPChannelIndex);
        Assert.False(CPlayerData.HasUnlockedRoom2);
        Assert.Equal(0, CPlayerData.CurrentRoomIndex);

        // Adding 600 stars and paying the 500-star room price leaves the 100 that are asserted
        // below.
        CEventManager.QueueEvent(new CEventPlayer_AddGem(600));
        Run("wait 0.1", "tap CatManager UnlockRoom 1", "wait 0.2", "tap CatManager CloseScreen", "wait 0.5");
        Assert.True(CPlayerData.HasUnlockedRoom2);
        Assert.Equal(100, CPlayerData.GemAmount);

        shown = Run("tap Managers OpenChangeRoomBar", "wait 0.5", "show");
        // Once room 2 is unlocked, the room bar no longer marks it as locked.
        Assert.DoesNotContain("RoomBarLocked2", shown);
        // Changing the room reloads the scene and shows RoomModel2 in place of RoomModel1. Room
        // 1's slots map to cats 3 to 5, which are empty, so Macho Cat from room 0 is absent.
        shown = Run("tap RoomBar ChangeRoomButton 1", "wait 2", "show");
        Assert.Contains("Load save data", shown);
        Assert.Equal(1, CPlayerData.CurrentRoomIndex);
        Assert.True(GameHost.Find("RoomModel2").activeSelf);
        Assert.False(GameHost.Find("RoomModel1").activeSelf);
        Assert.Contains("CatSlot0Adopt:", shown);
        Assert.DoesNotContain("Macho Cat", shown);
    }

    [Fact]
    public void ARoomCostsFiveHundredStars()
    {
        Start("cat", "wait 2");
        List<CEventPlayer_OpenIAPScreen> iap = Listen<CEventPlayer_OpenIAPScreen>();
        // 499 stars is one short of the price, so the purchase screen is asked for and no stars
        // are taken.
        CEventManager.QueueEvent(new CEventPlayer_AddGem(499));
        Run("wait 0.1", "tap Managers OpenCatManagerScreen", "wait 0.5", "tap CatManager UnlockRoom 2", "wait 0.2");
        Assert.False(CPlayerData.HasUnlockedRoom3);
        Assert.Equal(499, CPlayerData.GemAmount);
        Assert.Single(iap);

        CEventManager.QueueEvent(new CEventPlayer_AddGem(1));
        // One more star makes exactly 500, and the unlock spends all of them.
        Run("wait 0.1", "tap CatManager UnlockRoom 2", "wait 0.2");
        Assert.True(CPlayerData.HasUnlockedRoom3);
        // Room index 2 unlocks the third room only, so rooms need not be unlocked in order.
        Assert.False(CPlayerData.HasUnlockedRoom2);
        Assert.Equal(0, CPlayerData.GemAmount);
        Assert.False(GameHost.Find("CatManagerUnlockRoom3").activeSelf);
        // Still one event: the paid unlock did not ask for the purchase screen again.
        Assert.Single(iap);
    }

    [Fact]
    public void TheRoomsSlotsMapToItsOwnThreeCats()
    {
        // In room 1, slot n shows cat 3 + n: cat 3 is missing, so slot 0 offers adoption, while
        // slots 1 and 2 show Tom (4) and Jerry (5).
        string shown = StartWithCats(1, (4, "Tom"), (5, "Jerry"));
        Assert.Contains("CatSlot0Adopt:", shown);
        Assert.Contains("CatSlot1Name: Tom", shown);
        Assert.Contains("CatSlot2Name: Jerry", shown);
        Assert.Contains("CatName: Tom", shown);
        // The room's first slot is empty: Tom, the first cat in it, is the current cat object.
        Assert.Same(CatScene.m_GameMode.m_CatObjectGrp[4], CPlayerData.m_CurrentCatObject);

        // Slot 2 in room 1 maps to cat 5, Jerry, and CurrentCatIndex takes the cat index, not the
        // slot index.
        Assert.Contains("CatName: Jerry", Run("tap GameMode ChangeCatDataButton 2", "wait 1", "show"));
        Assert.Equal(5, CPlayerData.CurrentCatIndex);

        // A rename refreshes the slots; they keep to this room's cats.
        shown = Run("tap RenameButton ClickRenameButton", "wait 0.2", "type Spike", "wait 0.5", "show");
        Assert.Contains("CatSlot1Name: Tom", shown);
        Assert.Contains("CatSlot2Name: Spike", shown);

        // Tapping empty slot 0 in room 1 asks to adopt into cat index 1 * 3 + 0 = 3.
        List<CEventPlayer_ActivateAdoptCatButton> adopt = Listen<CEventPlayer_ActivateAdoptCatButton>();
        Run("tap CatSlot0 NotCatAvailable 0", "wait 0.1");
        Assert.Equal(3, Assert.Single(adopt).m_CatIndex);
    }

    [Fact]
    public void TheAdoptCooldownCountsDownThenOffersANewKitten()
    {
        Start("cat", "wait 2");
        CPlayerData.HasAdoptedCat = true;
        // The cooldown is 30 * 60 = 1800 seconds, and CatAdoptTime counts the seconds already
        // passed. 125.5 seconds remain, which prints as 02:05.
        CPlayerData.CatAdoptTime = 30 * 60 - 125.5;
        Assert.Contains("AdoptTimerText: 02:05", Run("wait 0.02", "show"));

        // 0.05 seconds remain, so the 0.1-second wait crosses the end. The adopted flag clears,
        // the time starts again near zero, and a new kitten's texture indexes are picked within
        // the texture lists.
        CPlayerData.CatAdoptTime = 30 * 60 - 0.05;
        Run("wait 0.1");
        Assert.False(CPlayerData.HasAdoptedCat);
        Assert.InRange(CPlayerData.CatAdoptTime, 0, 0.2);
        Assert.InRange(CPlayerData.CatAdoptTextureIndex, 0, CPlayerData.TextureList.Count - 1);
        Assert.InRange(CPlayerData.CatAdoptEyeTextureIndex, 0, CPlayerData.CatEyeTextureList.Count - 1);
        // Half a second into the new period, 1799.5 seconds remain, which prints as 29:59.
        Assert.Contains("AdoptTimerText: 29:59", Run("wait 0.5", "show"));
        Assert.Contains("AdoptKittyOffer:", Run("tap CatSlot1 NotCatAvailable 1", "wait 0.5", "show"));
    }
}
