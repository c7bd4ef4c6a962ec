using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The whole tutorial on a new save (JOBS.md job 22): steps 0 to 8 in the cat room, 9 to 11 in the
/// shop, 12 to 16 at the item box, 17 to 21 back in the cat room; it ends saved as finished.
/// </summary>
public class TutorialFlowTests : GameTest
{
    static readonly string[] m_SwipeToStart = { "touch 200 900", "move 200 600", "release", "wait 1" };
    const string m_Next = "tap Tutorial CloseScreen";

    static int Step { get { return CPlayerData.m_TutorialIndex; } }

    static string[] Brush(string prop, int times)
    {
        List<string> commands = new List<string> { "touch " + prop, "move CatBody" };
        commands.AddRange(Enumerable.Repeat("collide " + prop + " CatBody 1", times));
        commands.Add("release");
        commands.Add("wait 0.5");
        return commands.ToArray();
    }

    [Fact]
    public void ANewPlayerGoesThroughTheCatRoomTheShopAndTheBoxAndFinishesTheTutorial()
    {
        // Cat room: read, swipe to start, brush 6 times, read, raise the cat to level 3.
        Start("cat", "wait 1.5", m_Next);
        Run(m_SwipeToStart);
        Assert.Equal(2, Step);
        Run(Brush("Strawberry(Clone)", 6));
        Assert.Equal(3, Step);
        Run(m_Next);
        Run(Brush("Strawberry(Clone)", 80));
        Assert.Equal(5, Step);
        Assert.Equal(3, CPlayerData.CatDataList[0].m_Level);

        // Read twice, pick up a star, read: step 9 pays 900 hearts and more fly in.
        Run(m_Next, m_Next, "touch GameGem(Clone)", "release", "wait 3.5");
        Assert.Equal(8, Step);
        int hearts = CPlayerData.CoinAmount;
        Run(m_Next, "wait 3");
        Assert.Equal(9, Step);
        Assert.True(CPlayerData.CoinAmount >= hearts + 900);

        // The shop: roll and stop; the won item is the box's lesson.
        Assert.Contains("TutorialStep10:", Run("tap Managers GoToShopScene", "wait 2", "show"));
        Assert.Equal("cat_slot", SceneManager.GetActiveScene().name);
        Run("tap SlotMachine RollSlotMachine", "wait 1");
        Assert.Equal(11, Step);
        Run("tap SlotMachine RollSlotMachine", "wait 1", "tap SlotMachine RollSlotMachine", "wait 0.5");
        Assert.Equal(12, Step);
        string won = CPlayerData.InventoryList[CPlayerData.m_TutorialItemSetGetIndex].m_ItemList[CPlayerData.m_TutorialItemGetIndex].m_Name;

        // The box: the won item falls out of it three times, read, drag to its set, swipe it in.
        Assert.Contains("TutorialStep13:", Run("tap Managers GoToInventoryScene", "wait 2", "show"));
        Run("tap InventoryManager SearchNextAvailableItem", "wait 0.5");
        for (int i = 0; i < 3; i++)
            Run("tap InventoryManager AddItemToBox", "wait 0.5", "put " + won + "(Clone) 0 -3 1", "wait 0.5");
        Assert.Equal(14, Step);
        Run(m_Next, "touch 360 1100", "move 300 1100", "release", "wait 0.5");
        Assert.Equal(16, Step);
        Assert.Contains("TutorialSwipeHint:", Run("show"));
        Run("touch 360 500", "move 360 300", "release", "wait 4");
        Assert.Equal(17, Step);

        // Back in the cat room the won item is a prop; swipe to start, read twice: finished.
        Assert.Contains("TutorialStep18:", Run("tap Managers RestartGame", "wait 2", "show"));
        Run(m_SwipeToStart);
        Assert.Equal(19, Step);
        Run(Brush(won + "(Clone)", 2));
        Assert.Contains("Tutorial Complete", Run(m_Next, m_Next, "wait 0.5"));
        Assert.True(CPlayerData.m_HasFinishedTutorial);
        Assert.Empty(UnityEngine.Engine.Errors);

        Run("pause");
        Assert.Contains("Tutorial Finished", Start("cat", "wait 1"));
        Assert.Equal(21, Step);
    }
}
