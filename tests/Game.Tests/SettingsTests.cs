/*
 * Runs the cat room through scripted commands and checks its settings screen, tutorial replay,
 * music tracks, shake and analytics. SoundTouchAndShow is the shared check: the close sound's
 * volume, the music volume and the touch cursor must all match one on/off flag. Each test begins
 * with Start. A "pause" followed by a new Start stands for quitting and relaunching the game, so
 * whatever survives it must come from storage.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The cat room's settings screen, music and sound, shake and analytics.</summary>
public class SettingsTests : GameTest
{
    static AudioSource[] Audio()
    {
        return GameHost.Find("SoundManager").GetComponents<AudioSource>();
    }

    static AudioSource Music()
    {
        AudioSource[] sources = Audio();
        // The last AudioSource on SoundManager is taken to be the music player.
        return sources[sources.Length - 1];
    }

    /// <summary>Plays the close sound, touches, shows the screen; returns what it showed.</summary>
    static string SoundTouchAndShow(bool isOn)
    {
        string shown = Run("wait 2.2", "tap Settings CloseScreen", "show");
        // Closing the screen plays SFX_CloseUI, so its volume is 1 with sound on and 0 with sound
        // off.
        Assert.Equal(isOn ? 1f : 0f, Array.Find(Audio(), s => s.clip != null && s.clip.name == "SFX_CloseUI").volume);
        Assert.Equal(isOn ? 1f : 0f, Music().volume);
        CEventManager.QueueEvent(new CEventPlayer_TouchScreen());
        Run("wait 0.1");
        // The cursor sprite is checked 0.1 s after a touch event and must show only when the
        // cursor setting is on.
        Assert.Equal(isOn, GameHost.Find("TouchCursor").GetComponent<SpriteRenderer>().enabled);
        return shown;
    }

    [Fact]
    public void EachSettingReachesItsReaderAndSurvivesASave()
    {
        Start("cat");
        Assert.Contains("CatName: Macho Cat", SoundTouchAndShow(true));

        string shown = Run("tap Managers OpenSettingScreen", "wait 0.1", "show");
        Assert.Contains("SettingsSound: On", shown);
        Assert.Contains("SettingsPhoto: Off", shown);
        shown = Run("tap Settings SoundButton", "tap Settings MusicButton", "tap Settings CursorButton",
            "tap Settings PhotoButton", "show");
        // Removing carriage returns lets the four-line expectation match whatever line endings the
        // output uses.
        Assert.Contains("SettingsSound: Off\nSettingsMusic: Off\nSettingsCursor: Off\nSettingsPhoto: On", shown.Replace("\r", ""));
        // With photo mode now on, the shown screen no longer lists the cat name.
        Assert.DoesNotContain("CatName:", SoundTouchAndShow(false));

        // The toggles must still be off after the relaunch, so they are read back from storage
        // rather than memory.
        Run("pause");
        Start("cat");
        shown = SoundTouchAndShow(false);
        Assert.DoesNotContain("CatName:", shown);
        Assert.DoesNotContain("HeartCount:", shown);
    }

    [Fact]
    public void ReplayTutorialStartsTheFinishedTutorialAgain()
    {
        Start("cat", "wait 1.5");
        // Step 21 is saved as a finished tutorial, so the relaunch reports it as finished.
        CPlayerData.m_TutorialIndex = 21;
        Run("pause");
        Assert.Contains("Tutorial Finished", Start("cat", "wait 1.5"));

        string replay = Run("tap Managers OpenSettingScreen", "tap Settings ReplayTutorialButton", "wait 1.5", "show");
        Assert.Contains("Tutorial Not Finished", replay);
        Assert.Contains("TutorialStep0: Tutorial step 0", replay);
        Assert.Equal(0, CPlayerData.m_TutorialIndex);
    }

    [Fact]
    public void MusicPlaysTheSceneTrackAndNextTrackCyclesIt()
    {
        Start("cat", "wait 1");
        Assert.Equal("Music_CatRoom", Music().clip.name);
        Assert.True(Music().isPlaying);
        Assert.Contains("MusicTrack: 1", Run("tap Managers NextTrackButton", "show"));
        Assert.Equal("Music_CatRoom1", Music().clip.name);
        // Two more taps go from track 1 through a further track back to 0, so the cat room cycles
        // three tracks.
        Assert.Contains("MusicTrack: 0", Run("tap Managers NextTrackButton", "tap Managers NextTrackButton", "show"));
        Assert.Equal("Music_CatRoom", Music().clip.name);

        // Changing scene switches the music to that scene's own track.
        Run("tap Managers GoMiniGameScene", "wait 1");
        Assert.Equal("Music_MiniGame", Music().clip.name);
    }

    [Fact]
    public void ShakeOrTheShakeButtonShakesTheRoom()
    {
        Start("cat", "wait 1");
        // A shake is reported to analytics and plays the Rooms animation, which stops within 1.5
        // s.
        Assert.Contains("Analytics: Shake Phone", Run("shake"));
        Assert.True(GameHost.Find("Rooms").GetComponent<Animation>().isPlaying);
        Run("wait 1.5");
        Assert.False(GameHost.Find("Rooms").GetComponent<Animation>().isPlaying);
        Assert.Contains("Analytics: Shake Phone", Run("tap ShakeButton ShakeButton"));
        Assert.True(GameHost.Find("Rooms").GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void AnalyticsReportTheRoomTimeOnLeavingAndTheMiniGameStart()
    {
        string output = Start("cat", "wait 12", "tap Managers GoMiniGameScene", "wait 1");
        Assert.Contains("Analytics: Cat Room Time {DeviceID=standin-device, Cat Room Time Index=1}", output);
        Assert.Equal("MiniGame_Balancing", SceneManager.GetActiveScene().name);
        // A swipe up in the mini game starts play and sends the Player Started event.
        output = Run("wait 1", "touch 360 900", "move 360 700", "release", "wait 0.1");
        Assert.Contains("Analytics: Player Started {DeviceID=standin-device}", output);
    }
}
