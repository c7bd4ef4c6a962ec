using UnityEngine;
using Xunit;

/// <summary>Job 22: the tutorial's steps in the cat scene and where a saved tutorial resumes.</summary>
public class TutorialTests : GameTest
{
    [Fact]
    public void NewPlayerSeesTheFirstStepsAndAnEarlyStepRestartsFromTheFirst()
    {
        string first = Start("cat", "wait 1.5", "show", "tap Tutorial CloseScreen", "wait 0.1", "show");
        Assert.Contains("Tutorial Not Finished", first);
        Assert.Contains("TutorialStep0: Tutorial step 0", first);
        Assert.Contains("TutorialStep1: Tutorial step 1", first);
        Assert.True(GameHost.Find("SwipeToStart").activeSelf);
        Assert.Equal(1, CPlayerData.m_TutorialIndex);
        Run("pause");

        string again = Start("cat", "wait 0.5", "show");
        Assert.Contains("TutorialStep0: Tutorial step 0", again);
        Assert.DoesNotContain("TutorialStep1:", again);
        Assert.Equal(0, Scenes.m_Tutorial.m_TutorialIndex);
    }

    [Fact]
    public void SavedStepsResumeAsTheirSceneRulesSay()
    {
        Start("cat", "wait 1.5");
        // Saved step, the panel the cat scene shows, the step the manager goes on from.
        int[,] cases = { { 10, 9, 10 }, { 15, 12, 13 }, { 17, 18, 18 }, { 20, 18, 18 } };
        for (int i = 0; i < cases.GetLength(0); i++)
        {
            CPlayerData.m_TutorialIndex = cases[i, 0];
            Run("pause");
            string shown = Start("cat", "wait 1.5", "show");
            Assert.Contains("TutorialStep" + cases[i, 1] + ": ", shown);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(shown, "TutorialStep"));
            Assert.Equal(cases[i, 2], Scenes.m_Tutorial.m_TutorialIndex);
        }
        // Back in the cat scene for the last steps: step 18 in the save too, and the next is 19.
        Assert.Equal(18, CPlayerData.m_TutorialIndex);
        Assert.True(GameHost.Find("SwipeToStart").activeSelf);
        Assert.Contains("TutorialStep19: ", Run("tap Tutorial CloseScreen", "show"));
        Assert.Equal(19, CPlayerData.m_TutorialIndex);

        CPlayerData.m_TutorialIndex = 21;
        Run("pause");
        Assert.Contains("Tutorial Finished", Start("cat", "wait 0.5"));
        Assert.True(CPlayerData.m_HasFinishedTutorial);
        Assert.False(GameHost.Find("Tutorial").activeSelf);
    }
}
