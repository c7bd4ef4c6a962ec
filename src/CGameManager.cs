/*
 * Tracks play time and offline time and saves or loads game data around the app's lifecycle. Awake
 * can wipe the save when the PlayerPrefs flag ResetGame is 1, then starts a coroutine that loads
 * data and, shortly after, adds the wall-clock gap since the last save to the time counters.
 * Update adds each frame's time to the same counters. Saves happen on quit, on pause and just
 * after a scene-change event, but only once the scene has run for more than one second. The save
 * timestamp and totals live in PlayerPrefs as invariant-culture strings.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;

public class CGameManager : CSingleton<CGameManager> {
    private double m_CurrentTime;
    /// <summary>
    /// m_TimePassed holds the seconds between the last saved timestamp and the latest evaluation;
    /// the two totals collect both in-app frame time and those offline gaps.
    /// </summary>
    private static double m_TimePassed = 0, m_TotalTimePassed = 0, m_ShopTotalTimePassed;
    private CGameData m_GameData;
    /// <summary>
    /// m_TotalGameSceneTime is reset to zero in Init and gates saving through CanChangeScene.
    /// </summary>
    private static float m_TotalGameSceneTime, m_TotalGameTime;
    public static bool m_IsMobile;

    public static double TimePassed
    {
        get
        {
            return m_TimePassed;
        }
    }

    public static double TotalTimePassed {
        get { return m_TotalTimePassed; }
        set { m_TotalTimePassed = value; }
    }

    public static double ShopTotalTimePassed
    {
        get { return m_ShopTotalTimePassed; }
        set { m_ShopTotalTimePassed = value; }
    }

    public static float TotalGameSceneTime
    {
        get
        {
            return m_TotalGameSceneTime;
        }

        set
        {
            m_TotalGameSceneTime = value;
        }
    }

    public static float TotalGameTime
    {
        get
        {
            return m_TotalGameTime;
        }

        set
        {
            m_TotalGameTime = value;
        }
    }

    void Start () {
        Init();
        m_IsMobile = true;
        // The flag ends up true only on Android or iOS players.
        if(
                Application.platform == RuntimePlatform.Android || 
                Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_IsMobile = true;
        }
        else
        {
            m_IsMobile = false;
        }
    }

    void Awake()
    {
        // Points game data property in data manager
        m_GameData = CGameData.instance;
        // Resets game data
        if (PlayerPrefs.GetInt("ResetGame") == 1)
        {
            CSaveLoad.Delete();
            PlayerPrefs.SetInt("ResetGame", 0);
        }

        StartCoroutine(LoadDelay());
    }

    void Update()
    {
        // Every frame's delta goes into the totals; the bonus chest and daily reward timers
        // advance only while their claim flags are set.
        m_TotalGameSceneTime += Time.deltaTime;
        m_TotalGameTime += Time.deltaTime;
        m_TotalTimePassed += Time.deltaTime;
        m_ShopTotalTimePassed += Time.deltaTime;
        CPlayerData.CatAdoptTime += Time.deltaTime;
        if(CPlayerData.HasClaimedBonusChest)
        {
            CPlayerData.BonusChestTime += Time.deltaTime;
        }
        if(CPlayerData.HasClaimedDailyReward)
        {
            CPlayerData.DailyRewardTime += Time.deltaTime;
        }
    }

    IEnumerator LoadDelay()
    {
        yield return new WaitForSeconds(0.001f);
        LoadData();
        // EvaluateTimePassed runs after LoadData, so the CPlayerData flags it checks are read
        // after the loaded data has been propagated.
        yield return new WaitForSeconds(0.1f);
        EvaluateTimePassed();
    }

    void Init()
    {
        StartCoroutine(changeFramerate());
        m_TotalGameSceneTime = 0;
    }

    void LoadData()
    {
        if (CSaveLoad.Load())
        {
            print("Load save data");
            CGameData.instance.PropagateLoadData();
        }
        else
        {
            print("Create new save data");
            // When no save loads, a fresh one is written right away from the current data.
            CSaveLoad.m_SavedGame.SaveGameData();
        }
    }

    IEnumerator changeFramerate()
    {
        yield return new WaitForSeconds(1);
        // The 60 fps target is applied one second after Init starts this coroutine.
        Application.targetFrameRate = 60;
    }

    void OnApplicationQuit()
    {
        SaveGameData();
        Debug.Log("Exit");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Going to the background saves; coming back adds the time spent away.
        if (pauseStatus)
        {
            SaveGameData();
            Debug.Log("Paused");
        }
        else
        {
            EvaluateTimePassed();
        }
    }

    public double DateTimeToUnixTimestamp(DateTime dateTime)
    {
        // Returns Unix seconds, e.g. a UTC time two minutes after the epoch gives 120.
        return (dateTime.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    void EvaluateTimePassed()
    {
        m_CurrentTime = DateTimeToUnixTimestamp(DateTime.Now);
        // With no SavedTime stored there is no earlier save, so the method returns without adding
        // anything.
        if (PlayerPrefs.GetString("SavedTime") != null && PlayerPrefs.GetString("SavedTime") != string.Empty)
        {
            // Example: saved 1000, now 1600, so m_TimePassed is 600 and each total and timer below
            // grows by 600.
            m_TimePassed = m_CurrentTime - Convert.ToDouble(PlayerPrefs.GetString("SavedTime"), CultureInfo.InvariantCulture);
            
            if(PlayerPrefs.GetString("TotalTimePassed") != null && PlayerPrefs.GetString("TotalTimePassed") != string.Empty)
            {
                // Loading the saved total before adding the gap makes the result the saved total
                // plus wall-clock seconds since that save.
                m_TotalTimePassed = Convert.ToDouble(PlayerPrefs.GetString("TotalTimePassed"), CultureInfo.InvariantCulture);
                
            }
            m_TotalTimePassed += m_TimePassed;
            print(m_TotalTimePassed);

            if (PlayerPrefs.GetString("ShopTotalTimePassed") != null && PlayerPrefs.GetString("ShopTotalTimePassed") != string.Empty)
            {
                m_ShopTotalTimePassed = Convert.ToDouble(PlayerPrefs.GetString("ShopTotalTimePassed"), CultureInfo.InvariantCulture);

            }
            m_ShopTotalTimePassed += m_TimePassed;
        }
        else
        {
            return;
        }

        if (CPlayerData.HasClaimedBonusChest)
        {
            CPlayerData.BonusChestTime += m_TimePassed;
        }
        if(CPlayerData.HasClaimedDailyReward)
        {
            CPlayerData.DailyRewardTime += m_TimePassed;
        }
        // Unlike the two timers above, CatAdoptTime gets the gap with no flag check.
        CPlayerData.CatAdoptTime += m_TimePassed;
    }

    void SaveGameData()
    {
        // Nothing is written until the scene has run over one second; quitting at 0.8 s saves
        // nothing.
        if (CanChangeScene())
        {
            print("Save game");
            CGameData.instance.SaveGameData();
            m_CurrentTime = DateTimeToUnixTimestamp(DateTime.Now);
            PlayerPrefs.SetString("SavedTime", m_CurrentTime.ToString(CultureInfo.InvariantCulture));
            PlayerPrefs.SetString("TotalTimePassed", m_TotalTimePassed.ToString(CultureInfo.InvariantCulture));
            PlayerPrefs.SetString("ShopTotalTimePassed", m_ShopTotalTimePassed.ToString(CultureInfo.InvariantCulture));
        }
    }

    public static bool CanChangeScene()
    {
        if (m_TotalGameSceneTime > 1.0f)
        {
            return true;
        }
        return false;
    }

    void OnEnable()
    {
        // Registration in OnEnable is matched by removal in OnDisable under the same condition.
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
        }
    }
    void CPlayer_OnChangeScene(CEventPlayer_ChangeScene evt)
    {
        StartCoroutine(DelaySaveGame());
    }

    IEnumerator DelaySaveGame()
    {
        // A scene change triggers a save 0.02 s later, still subject to the one-second scene-time
        // gate.
        yield return new WaitForSeconds(0.02f);
        SaveGameData();
    }
}
