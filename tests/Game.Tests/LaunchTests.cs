/*
 * Checks that a first launch writes the starter save, that a pause saves it again and that a later
 * launch loads it and adds the time spent away. Each test drives the game with Start and Run
 * command scripts and reads back the printed text, the save file in m_DataDir and PlayerPrefs, so
 * every assertion depends on the waits and pauses that run before it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchMakesTheStarterCatAndTheNextLaunchLoadsIt()
    {
        string first = Start("cat", "wait 2", "show");
        Assert.Contains("Create new save data", first);
        Assert.Contains("CatName: Macho Cat", first);
        Assert.Contains("CatLevel: Level 0", first);
        Assert.Contains("HeartCount: 0", first);
        Assert.True(File.Exists(Path.Combine(m_DataDir, "savedGames.gd")));
        // The 40 coins queued here come back as HeartCount: 40 after the restart, so the pause
        // that follows has to write them into the save.
        CEventManager.QueueEvent(new CEventPlayer_AddCoin(40));
        Assert.Contains("Save game", Run("wait 0.5", "pause"));

        // Ten minutes away before the next start.
        double savedTime = Convert.ToDouble(PlayerPrefs.GetString("SavedTime"));
        // Moving SavedTime back by 600 s is read as time away on the next start; a saved 5000
        // becomes 4400.
        PlayerPrefs.SetString("SavedTime", (savedTime - 600).ToString());
        double totalBefore = Convert.ToDouble(PlayerPrefs.GetString("TotalTimePassed"));

        string second = Start("cat", "wait 2", "show");
        Assert.Contains("Load save data", second);
        Assert.Contains("CatName: Macho Cat", second);
        Assert.Contains("HeartCount: 40", second);
        // The upper bound leaves 100 s for the real time that runs between the pause and this
        // assertion.
        Assert.InRange(CGameManager.TotalTimePassed, totalBefore + 600, totalBefore + 700);
    }

    [Fact]
    public void AFirstLaunchLeftInItsFirstSecondLeavesASaveTheNextLaunchLoads()
    {
        // Only half a second runs before the second Start, yet that launch must still find a save
        // it can load and must print no exception.
        Start("cat", "wait 0.5");
        string next = Start("cat", "wait 2", "show");
        Assert.Contains("Load save data", next);
        Assert.Contains("CatName: Macho Cat", next);
        Assert.DoesNotContain("Exception", next);
    }

    [Fact]
    public void SaveInTheFirstSecondOfASceneIsSkipped()
    {
        Start("cat", "wait 0.5");
        // At 0.5 s into the scene a pause writes nothing, so SavedTime stays empty; once a further
        // second has run, the same pause saves.
        Assert.DoesNotContain("Save game", Run("pause"));
        Assert.Equal(string.Empty, PlayerPrefs.GetString("SavedTime"));

        Assert.Contains("Save game", Run("resume", "wait 1", "pause"));
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("SavedTime"));
    }
}
