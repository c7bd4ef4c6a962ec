using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Scene navigation (JOBS.md job 25): ButtonManager's scene buttons with the save before the load
/// and the load in the new scene, the transition screen and its tap game, the cascade menu.
/// </summary>
public class NavigationTests : GameTest
{
    static bool Shown(string name)
    {
        return GameHost.Find(name).activeInHierarchy;
    }

    [Fact]
    public void GoingToTheWardrobeAndBackSavesBeforeEachLoadBehindTheTransition()
    {
        Start("cat", "wait 2");
        CEventManager.QueueEvent(new CEventPlayer_AddCoin(40));

        // The cover grows over the room and the tap game starts while the change runs.
        string shown = Run("wait 0.1", "tap Managers GoToCosmeticScene", "wait 0.5", "touch 360 640", "release");
        Assert.Contains("Save game", shown);
        Assert.True(Shown("TransitionBlocker"));
        Assert.True(Shown("TransitionMiniGame"));
        Assert.Equal(1f, GameHost.Find("TransitionCover").transform.localScale.x, 1);
        Assert.Equal("cat", SceneManager.GetActiveScene().name);

        // The wardrobe loads the save under its cover, which then opens.
        Assert.Contains("Load save data", Run("wait 0.3"));
        Assert.Equal("cosmetic", SceneManager.GetActiveScene().name);
        Assert.True(Shown("TransitionCover"));
        shown = Run("wait 1.5", "show");
        Assert.False(Shown("TransitionCover"));
        Assert.False(Shown("TransitionBlocker"));
        Assert.Contains("HeartCount: 40", shown);
        Assert.Contains("WardrobeName: Macho Cat", shown);

        // The wardrobe's button in the wardrobe does nothing; the room's button goes back.
        Assert.DoesNotContain("Save game", Run("tap Managers GoToCosmeticScene", "wait 1"));
        Assert.Equal("cosmetic", SceneManager.GetActiveScene().name);
        CEventManager.QueueEvent(new CEventPlayer_AddCoin(2));
        shown = Run("wait 0.1", "tap Managers RestartGame", "wait 2", "show");
        Assert.True(shown.IndexOf("Save game") < shown.IndexOf("Load save data"));
        Assert.Contains("CatName: Macho Cat", shown);
        Assert.Contains("HeartCount: 42", shown);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ASceneButtonInTheSceneFirstSecondNeitherSavesNorLoads()
    {
        string shown = Start("cat", "wait 0.5", "tap Managers GoToCosmeticScene", "wait 1.5");
        Assert.DoesNotContain("Save game", shown);
        Assert.DoesNotContain("Load save data", shown);
        Assert.Equal("cat", SceneManager.GetActiveScene().name);
        Assert.False(Shown("TransitionBlocker"));
    }

    [Fact]
    public void ASceneButtonRefusedInTheFirstSecondKeepsTheMusicAndWorksOnceTheSecondHasPassed()
    {
        Start("cat", "wait 0.5", "tap Managers GoToCosmeticScene", "wait 1");
        AudioSource[] sources = GameHost.Find("SoundManager").GetComponents<AudioSource>();
        Assert.True(sources[sources.Length - 1].isPlaying);

        Assert.Contains("Save game", Run("tap Managers GoToCosmeticScene", "wait 2"));
        Assert.Equal("cosmetic", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheCascadeMenuSlidesOnlyOnceTheTutorialIsFinishedAndClosesTheRoomBar()
    {
        Start("cat", "wait 2", "tap Menu ClickCascadeButton", "wait 0.1");
        Animation slide = GameHost.Find("MenuButtons").GetComponent<Animation>();
        Assert.False(slide.isPlaying);

        // A returning player, whose save has the tutorial finished.
        CPlayerData.m_TutorialIndex = 21;
        Run("pause");
        Start("cat", "wait 2.5", "tap Managers OpenChangeRoomBar", "wait 0.5");
        slide = GameHost.Find("MenuButtons").GetComponent<Animation>();
        Assert.True(Shown("RoomBarScreen"));

        Run("tap Menu ClickCascadeButton", "wait 0.5");
        Assert.True(slide.isPlaying);
        Assert.Equal(1f, slide["Cascade_BtmButton"].speed);
        Assert.False(Shown("RoomBarScreen"));

        Run("wait 1", "tap Menu ClickCascadeButton", "wait 0.1");
        Assert.True(slide.isPlaying);
        Assert.Equal(-1f, slide["Cascade_BtmButton"].speed);
    }
}
