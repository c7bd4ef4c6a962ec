/*
 * Exercises the balancing and karate mini-games with scripted commands. Collisions between objects
 * named by path stand in for the cat reaching sushi or the paw striking boards, and the active
 * scene name after the waits shows whether a round was won. Balancing needs six sushi, and a fall
 * reloads the scene from the save, so the second test saves with a pause and resume first. Round
 * builds a karate round, and the tests check CPlayerData.m_KarateBestTime, which a later round
 * replaces only when it is faster.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests : GameTest
{
    const string m_Cat = "Cat_PuppetMaster_Balancing(Clone)";
    const string m_Paw = "Cat_PuppetMaster_Karate(Clone)/Puppet/CatPaw";

    /// <summary>
    /// Collides the balancing cat with the sushi numbered from `from` up to, but not including,
    /// `to`; (0, 6) touches BalancingSushi0 through BalancingSushi5.
    /// </summary>
    static void CollectSushi(int from, int to)
    {
        for (int i = from; i < to; i++)
            Run("collide " + m_Cat + " BalancingSushi" + i);
    }

    [Fact]
    public void BalancingFromTheRoomHidesTheHintsAndSixSushiWin()
    {
        Start("cat", "wait 1.5", "tap Managers GoMiniGameScene", "wait 1");
        Assert.Equal("MiniGame_Balancing", SceneManager.GetActiveScene().name);

        // The first touch fades both hints out for good (before the mend they kept cycling).
        Run("wait 1", "touch 100 100", "release", "wait 2");
        // All four hint graphics must have reached zero alpha after the touch and the 2 s wait.
        foreach (string hint in new[] { "BalancingHintLeft", "BalancingHintRight", "BalancingHintLeftText", "BalancingHintRightText" })
            Assert.Equal(0f, GameHost.Find(hint).GetComponent<Graphic>().color.a);

        CollectSushi(0, 6);
        Run("wait 3");
        Assert.Equal("cat", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FiveSushiDoNotWinAndAFallRestartsTheCount()
    {
        // A save first: a fall reloads the scene from the save file.
        Start("MiniGame_Balancing", "wait 1.5", "pause", "resume", "touch 100 100", "release");
        CollectSushi(0, 5);
        Run("wait 5");
        Assert.Equal("MiniGame_Balancing", SceneManager.GetActiveScene().name);

        // Holding the right half steers the cat off the beam: the mini-game starts again.
        Assert.Contains("Load save data", Run("touch 620 100", "wait 6", "release"));
        // After the reload the first sushi is active again, so the earlier five were not kept.
        Assert.True(GameHost.Find("BalancingSushi0").activeSelf);

        Run("wait 1", "touch 100 100", "release");
        // One sushi after the restart does not end the game; five more make six, and the game
        // returns to the room.
        CollectSushi(0, 1);
        Run("wait 3");
        Assert.Equal("MiniGame_Balancing", SceneManager.GetActiveScene().name);
        CollectSushi(1, 6);
        Run("wait 3");
        Assert.Equal("cat", SceneManager.GetActiveScene().name);
    }

    /// <summary>A karate round: a touch starts the clock, then ten hard hits, a hit every interval seconds.</summary>
    static string[] Round(float interval)
    {
        // The first hit strikes the board already in the scene, and the nine after it strike
        // Board_GRP(Clone) boards, each with force 60, above the breaking value of 50.
        List<string> commands = new List<string> { "wait 1", "touch 100 100", "release", "collide " + m_Paw + " Board_GRP/Board 60" };
        for (int i = 1; i < 10; i++)
        {
            // The invariant culture writes 2.5 with a dot whatever the machine's locale is.
            commands.Add("wait " + interval.ToString(System.Globalization.CultureInfo.InvariantCulture));
            commands.Add("collide " + m_Paw + " Board_GRP(Clone)/Board 60");
        }
        // The tests expect the cat scene to be active once this last 4 s wait is over.
        commands.Add("wait 4");
        return commands.ToArray();
    }

    [Fact]
    public void KarateTenBreaksStoreTheBestTimeAndReturn()
    {
        Assert.Contains("KarateBestTime: -", Start("MiniGame_Karate", "wait 1", "show"));
        // The touch that starts the clock also tells the game's listeners that the game started.
        Assert.Contains("Analytics: Player Started", Run(Round(2f)));
        Assert.Equal("cat", SceneManager.GetActiveScene().name);

        string shown = Start("MiniGame_Karate", "wait 1", "show");
        Assert.Contains("KarateBestTime: " + System.Math.Round(CPlayerData.m_KarateBestTime, 1) + "s", shown);
        // With a 2 s interval the nine gaps add up to 18 s, so the best time lies between 18 and
        // 19 s.
        Assert.InRange(CPlayerData.m_KarateBestTime, 18.0, 19.0);
    }

    [Fact]
    public void KarateBestTimeIsKeptUnlessBeatenAndBoardsBreakAtFifty()
    {
        Start("MiniGame_Karate", Round(2.5f));
        double first = CPlayerData.m_KarateBestTime;
        Start("MiniGame_Karate", Round(2f));
        double faster = CPlayerData.m_KarateBestTime;
        // The 2.5 s round takes about 22.5 s, so the 2 s round has to beat it by at least 4 s; the
        // 3 s round that follows must leave the faster time in place.
        Assert.InRange(faster, 18.0, first - 4);
        Start("MiniGame_Karate", Round(3f));
        Assert.Equal(faster, CPlayerData.m_KarateBestTime);

        Start("MiniGame_Karate", "wait 1", "touch 100 100", "release", "collide " + m_Paw + " Board_GRP/Board 49.9");
        Assert.True(GameHost.Find("Board_GRP/Board").GetComponent<Collider>().enabled);
        Assert.False(GameHost.Find("KarateBrokenIcon0").activeSelf);
        // A hit of 49.9 leaves the board whole and its collider enabled, and the paw is expected
        // to move with velocity (0, 1, 0).
        Assert.Equal(new Vector3(0f, 1f, 0f), GameHost.Find(m_Paw).GetComponent<Rigidbody>().velocity);

        // A hit of 50.1 crosses the threshold, and the first broken icon and the split board
        // appear.
        Run("collide " + m_Paw + " Board_GRP/Board 50.1");
        Assert.True(GameHost.Find("KarateBrokenIcon0").activeSelf);
        Assert.True(GameHost.Find("Board_GRP/BoardSplit").activeSelf);
    }
}
