/*
 * Starts background music from a base name and a variation number, and offers static sound-effect
 * calls that stay silent while CGameManager.TotalGameSceneTime is under 2. Music is chosen at
 * Start and again each time NextTrackButton cycles the variation.
 */
using UnityEngine;

public class MusicPlayer : CSingleton<MusicPlayer>
{
    public string m_MusicName; //the name of the music file or group containing the music file
    public int m_VariationIndex; //if the music name is grouped, access the variation index (starting at 0) and play the file on the group
    /// <summary>
    /// Number of variations that NextTrackButton cycles through; it must be positive, since zero
    /// makes the modulo throw DivideByZeroException.
    /// </summary>
    public int m_TrackListAmount;

    string m_MusicNameNumbered;

    public TextMesh m_Text;

    #region MONOBEHAVIOR
    void Start()
    {
        EvaluateMusicToPlay();
    }

    public void NextTrackButton()
    {
        m_VariationIndex++;
        // Wraps to 0: with 3 tracks, index 2 becomes 3 % 3 = 0, which selects the unnumbered base
        // name.
        m_VariationIndex=m_VariationIndex%m_TrackListAmount;

        m_Text.text=m_VariationIndex.ToString();

        EvaluateMusicToPlay();
    }

    /// <summary>
    /// Prepares which music should be played
    /// </summary>
    void EvaluateMusicToPlay()
    {
        // Without a base name, no music call is made.
        if(m_MusicName==null||m_MusicName==string.Empty)
        {
            return;
        }

        // Variation 0 uses the base name alone, and other variations append the number, so base
        // Theme with index 2 asks for Theme2.
        if(m_VariationIndex!=0)
        {
            m_MusicNameNumbered=m_MusicName+m_VariationIndex.ToString();
        }
        else
        {
            m_MusicNameNumbered=m_MusicName;
        }

        SoundManager.BlendToMusic(m_MusicNameNumbered, 1f);
    }

    static bool EvaluateGameTime()
    {
        // A true result means it is too early for sound; each SFX method below checks this first
        // and returns silently.
        if(CGameManager.TotalGameSceneTime<2)
        {
            return true;
        }
        return false;
    }

    public static void SFX_UIClose()
    {
        if(EvaluateGameTime())
        {
            return;
        }

        SoundManager.PlayAudio("SFX_CloseUI",1f,1f); 
    }

    public static void SFX_UIOpen()
    {
        if(EvaluateGameTime())
        {
            return;
        }

        SoundManager.PlayAudio("SFX_AddItem",1f,1f); 
    }

    public static void SFX_Scroll()
    {
        if(EvaluateGameTime())
        {
            return;
        }

        SoundManager.PlayAudio("SFX_Scroll",0.3f,0.8f); 
    }

    public static void SFX_ChangeCat()
    {
        if(EvaluateGameTime())
        {
            return;
        }

        SoundManager.PlayAudio("SFX_Equip",1f,1f); 
    }

    public static void SFX_BuyItemWithHeart()
    {
        if(EvaluateGameTime())
        {
            return;
        }

        SoundManager.PlayAudio("SFX_GetItem",1f,1f); 
    }
    public static void SFX_BuyItemWithGem()
    {
        if(EvaluateGameTime())
        {
            return;
        }

      // Gem purchases play the same clip as heart purchases.
      SoundManager.PlayAudio("SFX_GetItem",1f,1f); 
    }

    public static void SFX_StopSlotMachine()
    {
        if(EvaluateGameTime())
        {
            return;
        }

        SoundManager.PlayAudio("SFX_AddItem",1f,1f); 
    }

    public static void SFX_OpenRandomEventScreen()
    {
        if(EvaluateGameTime())
        {
            return;
        }

        SoundManager.PlayAudioForceChannel("SFX_RandomEvent",1.2f,1f,2); 
    }

    public static void SFX_CatMeowRandom()
    {
        if(EvaluateGameTime())
        {
            return;
        }

        int numberOfSFX = 4;
        // Integer Random.Range excludes the upper bound, so clips 0 to 3 are picked.
        int number=Random.Range(0,numberOfSFX);

        // Forced onto channel 9, the same channel SFX_CatMeow uses; both methods then queue the
        // meow-played event.
        SoundManager.PlayAudioForceChannel("SFX_Meow"+number.ToString(),1f,1f,9); 

        CEventManager.QueueEvent (new CEventPlayer_CatMeowSFXPlayed ());
    }

    public static void SFX_CatMeow(int index)
    {
        if(EvaluateGameTime())
        {
            return;
        }

        // index is appended without a check, so the caller must pass an existing clip number.
        SoundManager.PlayAudioForceChannel("SFX_Meow"+index.ToString(),1f,1f,9); 
        CEventManager.QueueEvent (new CEventPlayer_CatMeowSFXPlayed ());
    }

    #endregion
    #region EVENT LISTENERS
    void OnEnable ()
    {
        if( Application.isPlaying ==  true || Application.isMobilePlatform == true)
        {
            CEventManager.AddListener<CEventPlayer_ActivateWatchAdScreen>( CPlayer_OnActivateWatchAdScreen );
        }
    }

    void OnDisable ()
    {
        if( Application.isPlaying ==  true || Application.isMobilePlatform == true)
        {
            CEventManager.RemoveListener<CEventPlayer_ActivateWatchAdScreen>( CPlayer_OnActivateWatchAdScreen );
        }
    }

    void CPlayer_OnActivateWatchAdScreen (CEventPlayer_ActivateWatchAdScreen evt)
    {
    }

    #endregion
}
