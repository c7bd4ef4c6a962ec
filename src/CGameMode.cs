/*
 * Tracks the stats of the cat on screen and turns brushing and item touches into AP and EXP,
 * level-ups, and heart and gem drops. Start waits 0.15 s, then loads the player's cat list (nine
 * slots, three per room, index = room × 3 + slot). It then spawns the current room's cats and
 * shows that room's model and image. Play is event driven: a swipe down starts the game, holding a
 * prop stores its power, brushes and item touches add points, and releasing the prop plays a meow.
 * Stat setters write into the current cat's entry and broadcast the list with a set-cat-data
 * event. Switching cats saves the outgoing entry, waits 0.1 s, then reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// Singleton that owns the per-cat progress state; the rest of the game reads and saves that state
/// through the events it queues.
/// </summary>
public class CGameMode : CSingleton<CGameMode> {
    #region YourOwnVariables
    public HeartSpawner m_HeartSpawner;

    public GameObject m_RoomModel1;
    public GameObject m_RoomModel2;
    public GameObject m_RoomModel3;

    public GameObject m_RoomImage1;
    public GameObject m_RoomImage2;
    public GameObject m_RoomImage3;

    private bool m_IsGameStarted = false;
    private bool m_IsChangingCat = false;

    public Text m_TimerText;
    public Text m_LevelText;
    public Text m_CoinText;
    public Text m_CatNameText;
    public Image m_APBarImage;
    public Image m_EXPBarImage;

    public AudioSource m_CatPurrAudio;

    /// <summary>
    /// Seconds since the last brush; Update stops the purr sound once this passes 2 while a prop is
    /// held.
    /// </summary>
    private float m_CatPurrTimer;

    public GameObject m_HeartSpawnEndPoint;

    public ParticleSystem m_LevelUpParticle;

    public GameObject m_TopUIGrp;
    public GameObject m_SwipeToStartImage;
    public GameObject m_TimerBGImage;
    public GameObject m_EmptyLoveIconGrp;
    public GameObject m_LoveIconGrp;

    public List<GameObject> m_EmoticonList;

    private int m_CurrentCatIndex;

    /// <summary>
    /// Copied into m_GameTimer by ResetGame.
    /// </summary>
    private float m_DefaultTime = 120f;
    private float m_BrushTime = 0.0f;
    private bool m_IsBrushingCat;
    private float m_BrushingCatTimer;
    private float m_GameTimer;
    /// <summary>
    /// m_APTotal is all AP the cat has earned. m_APCurrent is only the progress inside the current
    /// AP level, and is what gets compared with m_APLevelNext.
    /// </summary>
    private float m_APTotal;
    private float m_APCurrent;
    private float m_APLevelNext;
    /// <summary>
    /// Same split as for AP: m_EXPTotal is cumulative, and m_CurrentExp is progress toward
    /// m_EXPLevelNext.
    /// </summary>
    private int m_EXPTotal;
    private int m_CurrentExp;
    private int m_EXPLevelNext;
    private string m_CurrentCatName;

    /// <summary>
    /// Fractional EXP carried between brushes or touches; only whole points are granted, once it
    /// exceeds 1.
    /// </summary>
    private float m_ExpAmount;
    /// <summary>
    /// Overwritten by EvaluateHeartSlotAmount with the heart slot count, so the AP cap grows with
    /// the cat's level.
    /// </summary>
    private int m_MaxAPLevel = 10;
    private int m_MaxLevel = 99;
    private int m_ExpNeededPerLevel = 30;
    /// <summary>
    /// Re-rolled at random each time EvaluateTimePassLevelReduce runs.
    /// </summary>
    private float m_TimePassRequiredToReduceAPLevel = 600;
    /// <summary>
    /// Nine slots after CheckCatListAmountIsValid. A slot holds a cat only when its m_IsCatExists
    /// is true.
    /// </summary>
    public List<CatData> m_CatDataList = new List<CatData>();
    /// <summary>
    /// Scene objects by cat index. Elements are assigned by index, so the list must already hold an
    /// element at every index SpawnCat writes.
    /// </summary>
    public List<GameObject> m_CatObjectGrp = new List<GameObject>();
    /// <summary>
    /// AP needed to leave each AP level. Index k is read for AP level k, so the list needs an entry
    /// for every AP level up to the cap.
    /// </summary>
    public List<float> m_APLevelNextList = new List<float>();
    /// <summary>
    /// Rebuilt by SetExpTableList with m_MaxLevel entries; index k is the EXP needed to leave level
    /// k.
    /// </summary>
    public List<int> m_EXPLevelNextList = new List<int>();

    private float m_APAdd = 1.0f;
    private float m_APLevelNextDefault = 500;

    private int m_APLevel;
    private int m_Level;

    private int m_HeartSlotAmount = 1;

    private float m_CurrentPropPower;
    private float m_CurrentPropValueMultiplier;
    private CProp m_CurrentCProp;
    #endregion

    protected CGameMode() { }

    /// <summary>
    /// Runs before Start, so the swipe prompt and timer are reset before the delayed data load.
    /// </summary>
    void Awake() {
        ResetGame();
    }

    void Start() {
        StartCoroutine(DelayLoadData());
    }

    void Update() {
        if (m_IsGameStarted == true) {
            EvaluateCurrentPropValueMultiplier();
            // Keeps the held prop's multiplier current each frame, so brush gains use its latest
            // value.
            EvaluateCatPurrTimerStop();
        }
    }

    void EvaluateCatPurrTimerStop() {
        if (m_CurrentCProp != null) {
            m_CatPurrTimer += Time.deltaTime;
            // m_CatPurrTimer is zeroed on every brush, so the purr stops only after more than 2
            // seconds without one.
            if (m_CatPurrTimer > 2) {
                m_CatPurrTimer = 0f;
                m_CatPurrAudio.Stop();
            }
        }
    }

    #region FBM

    /// <summary>
    /// Idempotent: only the first call queues the game-started event and hides the swipe prompt.
    /// </summary>
    public void StartGame() {
        if (m_IsGameStarted == false) {
            m_IsGameStarted = true;
            CEventManager.QueueEvent(new CEventPlayer_PlayerGameStarted());
            m_SwipeToStartImage.SetActive(false);
        }
    }

    /// <summary>
    /// Only queues the change event. The current index and loaded stats stay as they are, unlike
    /// ChangeCatData.
    /// </summary>
    public void ChangeCat(int CatIndex) {
        CEventManager.QueueEvent(new CEventPlayer_ChangeCat(m_CatObjectGrp[m_CurrentCatIndex], m_CatObjectGrp[CatIndex]));
    }

    #endregion

    #region CatData

    /// <summary>
    /// The entry at CatIndex is replaced by an empty one, and this is refused when only one entry
    /// remains.
    /// </summary>
    public void DeleteCatData(int CatIndex) {
        if (m_CatDataList.Count > 1) {
            print("Delete Cat Data: " + CatIndex);
            // The slot is emptied in place, so every other cat keeps its index and room slot.
            m_CatDataList[CatIndex] = new CatData();
            // Falls back to slot 0. ChangeCatData ignores this when slot 0 is already current or
            // empty.
            ChangeCatData(0);
        }
    }

    public void ChangeCatDataButton(int CatIndex) {
        // The button passes a slot within the room; for example room 2, slot 1 gives index 7.
        int index = ((CPlayerData.CurrentRoomIndex * 3) + CatIndex);
        ChangeCatData(index);
        // The sound plays even if ChangeCatData rejects the index.
        MusicPlayer.SFX_ChangeCat();
    }

    public void ChangeCatData(int CatIndex) {
        // Three guards: same cat, an empty slot, or a switch still pending all make the call do
        // nothing.
        if (CatIndex == m_CurrentCatIndex) {
            return;
        }

        if (m_CatDataList[CatIndex].m_IsCatExists == false) {
            return;
        }

        if (m_IsChangingCat == false) {
            m_IsChangingCat = true;
            StartCoroutine(DelayChangeCatData(CatIndex));

            // The event and CPlayerData.m_CurrentCatObject switch at once, but m_CurrentCatIndex
            // only changes when the coroutine resumes.
            CEventManager.QueueEvent(new CEventPlayer_ChangeCat(m_CatObjectGrp[m_CurrentCatIndex], m_CatObjectGrp[CatIndex]));
            CPlayerData.m_CurrentCatObject = m_CatObjectGrp[CatIndex];
        }
    }

    IEnumerator DelayChangeCatData(int CatIndex) {
        //CatDataList Amount less than expected
        if (m_CatDataList.Count < CatIndex + 1) {
            print("Add cat data because the index is null");
            CatData data = new CatData();
            m_CatDataList.Add(data);
        }

        // Queued while m_CurrentCatIndex still names the outgoing cat, so that cat's entry is
        // saved before the switch.
        CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, m_CurrentCatIndex));
        yield return new WaitForSeconds(0.1f);
        m_CurrentCatIndex = CatIndex;
        // m_IsChangingCat is still true here, so LoadCatData skips the time-pass AP reduction; it
        // is cleared only after loading.
        LoadCatData(false);
        m_IsChangingCat = false;
    }

    #endregion

    #region LoadData

    /// <summary>
    /// The short wait lets player data load first; the steps then run in order, because SpawnCat
    /// relies on the list and index that LoadCatData sets.
    /// </summary>
    IEnumerator DelayLoadData() {
        yield return new WaitForSeconds(0.15f);
        LoadCatData(true);
        SpawnCat();
        EvaluateTutorialComplete();
        EvaluateRoomModel();
    }

    /// <summary>
    /// Shows the model and image for room 0, 1 or 2; any other room index leaves them as they are.
    /// </summary>
    void EvaluateRoomModel() {
        if (CPlayerData.CurrentRoomIndex == 0) {
            m_RoomModel1.SetActive(true);
            m_RoomModel2.SetActive(false);
            m_RoomModel3.SetActive(false);
            m_RoomImage1.SetActive(true);
            m_RoomImage2.SetActive(false);
            m_RoomImage3.SetActive(false);
        }
        else if (CPlayerData.CurrentRoomIndex == 1) {
            m_RoomModel1.SetActive(false);
            m_RoomModel2.SetActive(true);
            m_RoomModel3.SetActive(false);
            m_RoomImage1.SetActive(false);
            m_RoomImage2.SetActive(true);
            m_RoomImage3.SetActive(false);
        }
        else if (CPlayerData.CurrentRoomIndex == 2) {
            m_RoomModel1.SetActive(false);
            m_RoomModel2.SetActive(false);
            m_RoomModel3.SetActive(true);
            m_RoomImage1.SetActive(false);
            m_RoomImage2.SetActive(false);
            m_RoomImage3.SetActive(true);
        }
    }

    void EvaluateTutorialComplete() {
        if (CPlayerData.m_HasFinishedTutorial == true) {
            // The swipe prompt appears only once the tutorial is finished.
            m_SwipeToStartImage.SetActive(true);
        }
        else {
            m_SwipeToStartImage.SetActive(false);
        }
    }

    private void LoadCatData(bool initLoad) {
        // The working list is taken from CPlayerData, then padded to nine entries.
        m_CatDataList = CPlayerData.CatDataList;
        CheckCatListAmountIsValid();

        if (initLoad == true) {
            // On the first load the current cat starts at the room's first slot; SpawnCat may move
            // it to the first slot that holds a cat.
            m_CurrentCatIndex = (CPlayerData.CurrentRoomIndex * 3);
        }

        //Player Not Yet Have CatData
        if (m_CatDataList == null || m_CatDataList.Count < m_CurrentCatIndex + 1 || m_CatDataList.Count == 0) {
            print("Reset data");

            //Player Does not have the cat data list
            if (m_CatDataList == null) {
                m_CatDataList = new List<CatData>();
            }

            // Fresh-data path: appends a blank entry and zeroes level, AP and EXP. SetLevel here
            // may find the EXP table empty and fall back to 50.
            CatData data = new CatData();
            m_CatDataList.Add(data);

            SetLevel(0);
            SetAP(0);
            SetEXP(0);
            SetName("Macho");
            CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, m_CurrentCatIndex));
        }
        else {
            // Copies the stored stats into the working fields before anything derives from them.
            m_APTotal = m_CatDataList[m_CurrentCatIndex].m_TotalAP;
            m_EXPTotal = m_CatDataList[m_CurrentCatIndex].m_Exp;
            m_Level = m_CatDataList[m_CurrentCatIndex].m_Level;
            m_APLevel = m_CatDataList[m_CurrentCatIndex].m_APLevel;
            m_CurrentCatName = m_CatDataList[m_CurrentCatIndex].m_Name;
            m_APCurrent = m_CatDataList[m_CurrentCatIndex].m_CurrentAP;

            //evaluate Time Pass Level Reduce
            if (m_IsChangingCat == false) {
                // Only the first load ages AP levels by elapsed time; cat switches keep
                // m_IsChangingCat true and skip it.
                EvaluateTimePassLevelReduce();
            }


            // The table must be built before indexing it with m_Level on the next lines.
            SetExpTableList();

            m_APLevelNext = m_APLevelNextList[m_APLevel];
            m_EXPLevelNext = m_EXPLevelNextList[m_Level];

            // Must run before EvaluateLevelUp, which compares against the m_MaxAPLevel set here.
            EvaluateHeartSlotAmount();
            EvaluateLevelUp();
            //Set Name
            if (m_CurrentCatName == null || m_CurrentCatName == string.Empty) {
                SetName("Macho");
            }
            else {
                SetName(m_CurrentCatName);
            }

            //Setup UI member
            SetLevel(m_Level);
            SetAPLevel(m_APLevel);
            SetAP(m_APTotal);
            SetEXP(m_EXPTotal);
        }
    }

    void CheckCatListAmountIsValid() {
        // Tops the list up to nine slots (three rooms × three cats) and broadcasts only when
        // something was added.
        if (m_CatDataList.Count < 9) {
            int amount = 9 - m_CatDataList.Count;
            for (int i = 0; i < amount; i++) {
                CatData data = new CatData();
                m_CatDataList.Add(data);
            }
            CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, m_CurrentCatIndex));
        }
    }

    /// <summary>
    /// If no slot holds a cat, slot 0 is marked as existing so at least one entry counts as a cat.
    /// </summary>
    void CheckIfCatEmpty() {
        print("Checking if cat is available");
        for (int i = 0; i < m_CatDataList.Count; i++) {
            if (m_CatDataList[i].m_IsCatExists == true) {
                return;
            }
        }

        print("Reset data because there's no available cat");
        m_CatDataList[0].m_IsCatExists = true;
    }

    #region Spawning Cat
    void SpawnCat() {
        CheckIfCatEmpty();
        print("Spawn Cat here");
        // The room's three slots; for room 1 that is indices 3, 4 and 5.
        int startIndex = (CPlayerData.CurrentRoomIndex * 3);
        int endLength = (startIndex + 3);

        List<float> posX = new List<float>();

        // X offsets by slot within the room: slot 0 in the centre, slot 1 at −1, slot 2 at +1.
        posX.Add(0f);
        posX.Add(-1f);
        posX.Add(1f);

        bool changedData = false;

        m_TopUIGrp.SetActive(false);
        for (int i = startIndex; i < endLength; i++) {
            // Stops early when the list is shorter than the room's range.
            if (i >= m_CatDataList.Count) {
                break;
            }

            if (m_CatDataList[i].m_IsCatExists == true) {
                GameObject cat;

                cat = Instantiate(Resources.Load("Cat_PuppetMaster")) as GameObject;

                cat.transform.position = new Vector3(posX[i % 3], 0.1f, 0.303f);
                cat.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));

                // Only the first existing cat in the room is flagged as current.
                if (changedData == false) {
                    cat.GetComponent<CatEnterExitMovement>().m_IsCurrentCat = true;
                }

                cat.GetComponent<CatCosmeticSpawner>().m_CatIndex = i;

                m_CatObjectGrp[i] = cat;

                if (changedData == false) {
                    changedData = true;
                    // If this is the room's first slot, ChangeCatData returns at once because it
                    // already equals m_CurrentCatIndex; the index is then set directly below.
                    ChangeCatData(i);
                    m_CurrentCatIndex = i;
                    // The top UI stays hidden when the room spawns no cat.
                    m_TopUIGrp.SetActive(true);
                }
            }
        }

        // The first cat spawned in the room is the current one. With no cat spawned this is
        // whatever m_CatObjectGrp already held at startIndex.
        CPlayerData.m_CurrentCatObject = m_CatObjectGrp[m_CurrentCatIndex];
    }
    #endregion

    void EvaluateTimePassLevelReduce() {
        // The period grows with the number of entries; with 9 entries, extraTime is 1350 and the
        // period is rolled between 1550 and 1650 seconds.
        float extraTime = CPlayerData.CatDataList.Count * 150;
        m_TimePassRequiredToReduceAPLevel = Random.Range(200 + extraTime, 300 + extraTime);
        float periodsPassed = (float)(CGameManager.TotalTimePassed / m_TimePassRequiredToReduceAPLevel);
        // For example, 4000 s elapsed with a 1600 s period gives 2.5, so 2 AP levels are lost and
        // 3200 s is subtracted, leaving 800 s toward the next loss.
        int levelsLost = Mathf.FloorToInt(periodsPassed);
        print("Reduce : " + levelsLost);
        if (levelsLost > 0) {
            CGameManager.TotalTimePassed -= (m_TimePassRequiredToReduceAPLevel * levelsLost);

            for (int i = 0; i < m_CatDataList.Count; i++) {
                // Every cat loses the same number of levels, clamped to 0–10.
                int newAPLevel = Mathf.Clamp(m_CatDataList[i].m_APLevel - levelsLost, 0, 10);
                m_CatDataList[i].m_APLevel = newAPLevel;
                m_CatDataList[i].SetAPLevel(newAPLevel);
                float addAP = 0;

                // Total AP is rebuilt as the sum of the thresholds of the levels kept, capped at
                // 100000, so any progress inside the level is dropped.
                for (int j = 0; j < newAPLevel; j++) {
                    addAP = Mathf.Clamp(addAP + m_APLevelNextList[j], 0, 100000);
                }

                m_CatDataList[i].SetTotalAP(addAP);
                CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, i));
                print("Reduced To Level: " + m_CatDataList[i].m_APLevel);
                print("Reduced To AP Total: " + m_CatDataList[i].m_TotalAP);
            }
            // Copies the current cat's reduced values back into the working fields used by the
            // rest of LoadCatData.
            m_APLevel = m_CatDataList[m_CurrentCatIndex].m_APLevel;
            m_APTotal = m_CatDataList[m_CurrentCatIndex].m_TotalAP;
        }
    }

    void SetExpTableList() {
        int magnitude = 0;
               
        m_EXPLevelNextList.Clear();
        for (int i = 0; i < m_MaxLevel; i++) {
            int level = i + 1;
            // magnitude is the digit count of level² × 30, rounded up. For level 1: log10(30) ≈
            // 1.48 gives 2, so the entry is 1 × (30 + 4) = 34.
            magnitude = Mathf.CeilToInt(Mathf.Log(level * level * m_ExpNeededPerLevel, 10f));
            // Further examples: level 2 → 2 × (30 + 9) = 78; level 10 → 10 × (30 + 16) = 460;
            // level 99 → 99 × (30 + 36) = 6534.
            m_EXPLevelNextList.Add(level * (m_ExpNeededPerLevel + magnitude * magnitude));
        }
    }
    #endregion

    /// <summary>
    /// Waits 1.5 seconds, then saves the game data.
    /// </summary>
    IEnumerator RestartSceneDelay() {
        yield return new WaitForSeconds(1.5f);
        CGameData.instance.SaveGameData();
    }

    #region Level_Up
    /// <summary>
    /// EvaluateLevelUp runs first to get the new AP level and leftover progress, because the EXP
    /// bonus and heart count below scale with m_APLevel.
    /// </summary>
    void OnPlayerAPLevelUp() {
        EvaluateLevelUp();
        AddEXP();
        AddCoinAPLevelUp();
        m_LevelUpParticle.Play();

        SoundManager.PlayAudio("SFX_PresentOpen", 1.0f, 1.0f);
        MusicPlayer.SFX_CatMeowRandom();
    }

    /// <summary>
    /// Heart slots are re-evaluated after the level changes, which can raise the AP cap.
    /// </summary>
    void OnPlayerLevelUp() {
        EvaluateLevelUp();
        EvaluateHeartSlotAmount();

        AddCoinLevelUp();
        m_LevelUpParticle.Play();

        SoundManager.PlayAudio("SFX_LevelUp", 1.0f, 1.0f);
        MusicPlayer.SFX_CatMeowRandom();

        if (CPlayerData.m_HasFinishedTutorial == false)
        {
            // The level-up event is queued only while the tutorial is unfinished.
            CEventManager.QueueEvent(new CEventPlayer_LevelUp());
        }
    }

    void AddCoinAPLevelUp() {
        // For example, AP level 3 gives 3 × 5 + 10 = 25 hearts.
        m_HeartSpawner.SpawnHeart((m_APLevel * 5) + 10);
        EvaluateDropGem();
    }

    void AddCoinLevelUp() {
        // Level-ups drop level + 30 hearts and always one gem.
        m_HeartSpawner.SpawnHeart(m_Level + 30);
        SpawnGemFunction();
    }

    void EvaluateDropGem() {
        int randomizer = 0;

        // A gem drops when a roll below the bound is less than the AP level. At the cap the bound
        // is 30; at half the cap (integer division, so 5 gives 2) it is 50; otherwise 75.
        if (m_APLevel >= m_MaxAPLevel) {
            randomizer = Random.Range(0, 30);
        }
        else if (m_APLevel == m_MaxAPLevel/2) {
            randomizer = Random.Range(0, 50);
        }
        else {
            randomizer = Random.Range(0, 75);
        }

        // For example, AP level 3 with a cap of 6 is exactly half, so the chance is 3 in 50.
        if (randomizer < m_APLevel) {
            SpawnGemFunction();
        }
    }

    void EvaluateHeartSlotAmount() {
        // Levels 0–1 give 2 slots and 40 or more give 10. The result also becomes m_MaxAPLevel.
        if (m_Level >= 50) {
            m_HeartSlotAmount = 10;
        } else if (m_Level >= 40) {
            m_HeartSlotAmount = 10;
        }
        else if (m_Level >= 30) {
            m_HeartSlotAmount = 9;
        }
        else if (m_Level >= 20) {
            m_HeartSlotAmount = 8;
        }
        else if (m_Level >= 15) {
            m_HeartSlotAmount = 7;
        }
        else if (m_Level >= 10) {
            m_HeartSlotAmount = 6;
        }
        else if (m_Level >= 7) {
            m_HeartSlotAmount = 5;
        }
        else if (m_Level >= 4) {
            m_HeartSlotAmount = 4;
        }
        else if (m_Level >= 2) {
            m_HeartSlotAmount = 3;
        }
        else {
            m_HeartSlotAmount = 2;
        }
        m_MaxAPLevel = m_HeartSlotAmount;

        // Empty heart icons are shown for child indices below the slot count.
        for (int i = 0; i < m_EmptyLoveIconGrp.transform.childCount; i++) {
            if (m_HeartSlotAmount <= i) {
                m_EmptyLoveIconGrp.transform.GetChild(i).gameObject.SetActive(false);
            }
            else {
                m_EmptyLoveIconGrp.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
    #endregion

    #region NonFBM

    void EvaluateCurrentPropValueMultiplier() {
        if (m_CurrentCProp) {
            m_CurrentPropValueMultiplier = m_CurrentCProp.GetPropValueMultiplier();
        }
    }

    bool IsMaxLevel() {
        if (m_Level >= m_MaxLevel) {
            return true;
        }
        return false;
    }

    bool IsMaxAPLevel() {
        if (m_APLevel >= m_MaxAPLevel) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Both loops walk the threshold lists from level 0, subtracting each requirement met. The
    /// first one not met becomes the level, and what is left becomes the bar progress.
    /// </summary>
    void EvaluateLevelUp() {
        // AP Member
        float remainingAP = m_APTotal;
        int remainingEXP = m_EXPTotal;
        
        if (IsMaxAPLevel() == false) {
            // For example, if the list starts 500, 600 and the total is 700: 700 − 500 leaves 200,
            // which is below 600, so the AP level is 1 with 200 progress.
            for (int i = 0; i < m_APLevelNextList.Count; i++) {
                if (remainingAP >= m_APLevelNextList[i]) {
                    remainingAP -= m_APLevelNextList[i];
                }
                else {
                    SetAPLevel(i);
                    m_APCurrent = remainingAP;
                    EvaluateAPBarScale();
                    break;
                }
            }
        }
        else {
            m_APLevel = m_MaxAPLevel;
            SetAPLevel(m_MaxAPLevel);
        }

        if (IsMaxLevel() == false) {
            for (int i = 0; i < m_EXPLevelNextList.Count; i++) {
                if (remainingEXP >= m_EXPLevelNextList[i]) {
                    remainingEXP -= m_EXPLevelNextList[i];


                    // On the last entry the leftover is clamped to that entry. If every threshold
                    // is met, no level is set in the loop.
                    if (i == (m_EXPLevelNextList.Count - 1)) {
                        remainingEXP = Mathf.Clamp(remainingEXP, 0, m_EXPLevelNextList[i]);
                        print("Max Level");
                    }
                }
                else {
                    SetLevel(i);
                    m_CurrentExp = remainingEXP;
                    EvaluateEXPBarScale();
                    break;
                }
            }
        }
        else {
            m_Level = m_MaxLevel;
            SetLevel(m_MaxLevel);
        }
    }

    #region Evaluate Event
    void OnEnable() {
        // Listeners are registered only while playing or on mobile; OnDisable uses the same
        // condition and handlers so they are removed symmetrically.
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.AddListener<CEventPlayer_SwipedDown>(CPlayer_OnSwipedDown);
            CEventManager.AddListener<CEventPlayer_CatBrushed>(CPlayer_OnCatBrushed);
            CEventManager.AddListener<CEventPlayer_HoldingProp>(CPlayer_OnHoldingProp);
            CEventManager.AddListener<CEventPlayer_ReleaseProp>(CPlayer_OnReleaseProp);
            CEventManager.AddListener<CEventPlayer_CatTouchedByItem>(CPlayer_OnCatTouchedByItem);

            CEventManager.AddListener<CEventPlayer_ActivatePlaceCatButton>(CPlayer_OnActivatePlaceCatButton);
            CEventManager.AddListener<CEventPlayer_ChangeCatName>(CPlayer_OnChangeCatName);
        }
    }

    void OnDisable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.RemoveListener<CEventPlayer_SwipedDown>(CPlayer_OnSwipedDown);
            CEventManager.RemoveListener<CEventPlayer_CatBrushed>(CPlayer_OnCatBrushed);
            CEventManager.RemoveListener<CEventPlayer_HoldingProp>(CPlayer_OnHoldingProp);
            CEventManager.RemoveListener<CEventPlayer_ReleaseProp>(CPlayer_OnReleaseProp);
            CEventManager.RemoveListener<CEventPlayer_CatTouchedByItem>(CPlayer_OnCatTouchedByItem);

            CEventManager.RemoveListener<CEventPlayer_ActivatePlaceCatButton>(CPlayer_OnActivatePlaceCatButton);
            CEventManager.RemoveListener<CEventPlayer_ChangeCatName>(CPlayer_OnChangeCatName);
        }
    }

    void CPlayer_OnSwipedDown(CEventPlayer_SwipedDown evt) {
        StartGame();
    }

    private void CPlayer_OnCatBrushed(CEventPlayer_CatBrushed evt) {
        // Brushing counts only after the game starts and while a prop is held.
        if (m_IsGameStarted == false) {
            return;
        }

        if (m_CurrentCProp == null) {
            return;
        }

        m_CurrentCProp.ResetBrushingTimer();

        SoundManager.PlayAudioForceChannel("SFX_Rub6", 1.0f, 0.8f, 5);
        // Resets the purr timeout on every brush.
        m_CatPurrTimer = 0f;

        if (IsMaxAPLevel()) {
            // At the AP cap only EXP grows, by power × multiplier per brush. Power 1 with
            // multiplier 0.3 needs four brushes to pass 1 (1.2), which grants 1, and the 0.2 left
            // over is discarded.
            m_ExpAmount += m_CurrentPropPower * m_CurrentPropValueMultiplier * 1;
            if (m_ExpAmount > 1f) {
                if (CPlayerData.m_SoundVolumeDecrease == 0f) {
                    // The purr loop plays only when m_SoundVolumeDecrease is zero; the rub sound
                    // below plays either way.
                    m_CatPurrAudio.Play();
                }
                SoundManager.PlayAudio("SFX_Rub6", 1.0f, 0.8f);
                m_BrushTime++;
                AddEXPAmount(Mathf.FloorToInt(m_ExpAmount));
                m_ExpAmount = 0f;
                // The chances are out of 1000: 23% for a heart and 0.3% for a gem at the cap.
                EvaluateSpawnCoin(230);
                EvaluateSpawnGem(3);
            }
        }
        else {
            // Below the cap: power 2 with multiplier 1.5 adds 1 + 12 = 13 AP and 12 EXP per brush.
            // SetAP may level up AP before the EXP is granted.
            float APAdd = m_APAdd + m_CurrentPropPower * m_CurrentPropValueMultiplier * 4;
            m_APTotal += APAdd;
            m_APCurrent += APAdd;
            SetAP(m_APTotal);

            m_ExpAmount += m_CurrentPropPower * m_CurrentPropValueMultiplier * 4;
            if (m_ExpAmount > 1f) {
                if (CPlayerData.m_SoundVolumeDecrease == 0f) {
                    m_CatPurrAudio.Play();
                }
                SoundManager.PlayAudio("SFX_Rub6", 1.0f, 0.8f);
                m_BrushTime++;
                AddEXPAmount(Mathf.FloorToInt(m_ExpAmount));
                m_ExpAmount = 0f;
                // 35% heart and 0.7% gem chance per EXP grant below the cap.
                EvaluateSpawnCoin(350);
                EvaluateSpawnGem(7);
            }
        }
    }

    void EvaluateSpawnCoin(int chance) {
        // Random.Range over ints excludes 1000, so chance is the number of hits out of 1000.
        int number = Random.Range(0, 1000);
        if (number < chance) {
            m_HeartSpawner.SpawnHeart(1);
        }
    }

    void EvaluateSpawnGem(int chance) {
        int number = Random.Range(0, 1000);
        if (number < chance) {
            SpawnGemFunction();
        }
    }

    void SpawnGemFunction() {
        if (m_CurrentCProp != null) {
            // A gem appears at the held prop, or at a fixed point when no prop is held.
            PoolingManager.ActivateObject(PoolObjectType.gem, m_CurrentCProp.transform.position, Quaternion.identity);
        }
        else {
            PoolingManager.ActivateObject(PoolObjectType.gem, new Vector3(0f, 1.3f, 1.5f), Quaternion.identity);
        }
    }

    /// <summary>
    /// Unlike brushing, this needs no held prop. It uses the event's power with the last stored
    /// multiplier, which is not cleared on release.
    /// </summary>
    void CPlayer_OnCatTouchedByItem(CEventPlayer_CatTouchedByItem evt) {
        if (m_IsGameStarted == false) {
            return;
        }
        SoundManager.PlayAudioForceChannel("SFX_Rub6", 1.0f, 0.8f, 6);
        if (IsMaxAPLevel()) {
            // m_APAdd puts at least 1 into the carry for non-negative power; a sum of exactly 1 is
            // not above 1, so it waits for the next touch (for example, 2 then grants 2).
            m_ExpAmount += m_APAdd + (evt.m_PropPower * m_CurrentPropValueMultiplier * 5);
            if (m_ExpAmount > 1f) {
                AddEXPAmount(Mathf.FloorToInt(m_ExpAmount));
                m_ExpAmount = 0f;
                EvaluateSpawnCoin(200);
                EvaluateSpawnGem(2);
            }
        }
        else {
            // Touches weigh power more heavily than brushes: 15× for AP and 5× for EXP, against 4×
            // and 4×.
            float APAdd = m_APAdd + evt.m_PropPower * m_CurrentPropValueMultiplier * 15;
            m_APTotal += APAdd;
            m_APCurrent += APAdd;
            SetAP(m_APTotal);

            m_ExpAmount += m_APAdd + evt.m_PropPower * m_CurrentPropValueMultiplier * 5;
            if (m_ExpAmount > 1f) {
                AddEXPAmount(Mathf.FloorToInt(m_ExpAmount));
                m_ExpAmount = 0f;
                // 50% heart and 0.3% gem chance below the cap, against 20% and 0.2% at the cap.
                EvaluateSpawnCoin(500);
                EvaluateSpawnGem(3);
            }
        }
    }

    private void CPlayer_OnHoldingProp(CEventPlayer_HoldingProp evt) {
        m_CurrentPropPower = evt.m_PropPower;
        // A prop power of zero or less is raised to 1, so brushes always gain something.
        if (m_CurrentPropPower <= 0) {
            m_CurrentPropPower = 1;
        }

        m_CurrentCProp = evt.m_CurrentProp;
        m_CurrentPropValueMultiplier = m_CurrentCProp.GetPropValueMultiplier();
    }

    private void CPlayer_OnReleaseProp(CEventPlayer_ReleaseProp evt) {
        // The meow tier depends on how many EXP grants happened during the hold. Each tier starts
        // at its boundary: 5, 10, 15 and 20 begin the next tier.
        if (m_BrushTime > 1 && m_BrushTime < 5) {
            MusicPlayer.SFX_CatMeow(1);
        } else if (m_BrushTime >= 5 && m_BrushTime < 10) {
            MusicPlayer.SFX_CatMeow(2);
        } else if (m_BrushTime >= 10 && m_BrushTime < 15) {
            MusicPlayer.SFX_CatMeow(3);
        } else if (m_BrushTime >= 15 && m_BrushTime < 20) {
            MusicPlayer.SFX_CatMeow(4);
        } else if (m_BrushTime >= 20) {
            MusicPlayer.SFX_CatMeowRandom();
        }
        // Clearing the prop makes later brushes do nothing and stops Update's purr timeout, until
        // another prop is held.
        m_BrushTime = 0f;
        m_CurrentPropPower = 0;
        m_CurrentCProp = null;
        m_CatPurrAudio.Stop();
    }
    #endregion

    void ResetGame() {
        m_GameTimer = m_DefaultTime;
        m_IsGameStarted = false;
        m_SwipeToStartImage.SetActive(true);
    }

    #region SET
    void EvaluateAPBarScale() {
        if (IsMaxAPLevel()) {
            m_APBarImage.rectTransform.localScale = new Vector3(1, 1, 1);
        }
        else {
            // Progress inside the current AP level; for example, 200 of 600 gives a bar scale of
            // about 0.33. At the cap the bar is drawn full.
            float scale = m_APCurrent / (m_APLevelNext * 1.0f);
            m_APBarImage.rectTransform.localScale = new Vector3(scale, 1, 1);
        }
    }

    void EvaluateEXPBarScale() {
        if (IsMaxLevel()) {
            m_EXPBarImage.rectTransform.localScale = new Vector3(1, 1, 1);
        }
        else {
            // Same ratio for EXP, drawn full at the maximum level.
            float scale = m_CurrentExp / (m_EXPLevelNext * 1.0f);
            m_EXPBarImage.rectTransform.localScale = new Vector3(scale, 1, 1);
        }
    }

    void SetEXP(int amount) {
        m_EXPTotal = amount;
        m_CatDataList[m_CurrentCatIndex].SetTotalEXP(m_EXPTotal);
        CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, m_CurrentCatIndex));

        // The check uses m_CurrentExp (progress in the level), not the total. The level-up path
        // re-evaluates levels and resets that progress.
        if (m_CurrentExp >= m_EXPLevelNext) {

            OnPlayerLevelUp();
        }
        EvaluateEXPBarScale();
    }

    void SetAP(float amount) {
        m_APTotal = amount;
        m_CatDataList[m_CurrentCatIndex].SetTotalAP(m_APTotal);

        // When AP progress reaches the next threshold the level-up path runs. Otherwise the
        // current AP is saved and the list broadcast.
        if (m_APCurrent >= m_APLevelNext) {

            OnPlayerAPLevelUp();
        }
        else {
            m_CatDataList[m_CurrentCatIndex].SetCurrentAP(m_APCurrent);
            CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, m_CurrentCatIndex));
        }
        EvaluateAPBarScale();
    }

    void AddEXP() {
        if (IsMaxLevel() == false) {
            // Bonus EXP per AP level-up: AP level 3 gives (9 + 1) × 10 + 10 = 110.
            int add = ((m_APLevel * m_APLevel) + 1) * 10 + 10;
            m_EXPTotal += add;
            m_CurrentExp += add;
            SetEXP(m_EXPTotal);
        }
    }

    /// <summary>
    /// Grants nothing at the maximum level.
    /// </summary>
    void AddEXPAmount(int expAdd) {
        if (IsMaxLevel() == false) {
            m_EXPTotal += expAdd;
            m_CurrentExp += expAdd;
            SetEXP(m_EXPTotal);
        }
    }

    /// <summary>
    /// Saves the name, updates the label and broadcasts the list.
    /// </summary>
    void SetName(string name) {
        m_CatDataList[m_CurrentCatIndex].SetName(name);
        m_CatNameText.text = name;
        CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, m_CurrentCatIndex));
    }

    void SetLevel(int level) {
        m_CatDataList[m_CurrentCatIndex].SetLevel(level);
        m_Level = level;
        LocalizedString locS = "Level";
        // The "Level" word goes through the localization system before the number is appended.
        m_LevelText.text = locS + " " + level;
        CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, m_CurrentCatIndex));

        // With an empty EXP table the next threshold falls back to 50; otherwise m_Level indexes
        // the table directly.
        if (m_EXPLevelNextList.Count > 0) {
            m_EXPLevelNext = m_EXPLevelNextList[m_Level];
        }
        else {
            m_EXPLevelNext = 50;
            print("Exp next not found");
        }
    }

    void SetAPLevel(int apLevel) {
        m_CatDataList[m_CurrentCatIndex].SetAPLevel(apLevel);
        m_APLevel = apLevel;
        CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, m_CurrentCatIndex));

        for (int i = 0; i < m_LoveIconGrp.transform.childCount; i++) {
            // Filled heart icons are shown for child indices below the AP level.
            if (m_APLevel <= i) {
                m_LoveIconGrp.transform.GetChild(i).gameObject.SetActive(false);
            }
            else {
                m_LoveIconGrp.transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        // Reads the threshold at apLevel, so m_APLevelNextList must hold that index.
        m_APLevelNext = m_APLevelNextList[apLevel];
    }
    #endregion
    #endregion

    private void CPlayer_OnActivatePlaceCatButton(CEventPlayer_ActivatePlaceCatButton evt)
    {
        // Swaps the scene objects at the stored swap index and the event's index. The cat data
        // entries are not swapped here.
        GameObject stored = m_CatObjectGrp[CPlayerData.m_SwapCatStoredIndex];
        GameObject replaced = m_CatObjectGrp[evt.m_CatIndex];

        m_CatObjectGrp[CPlayerData.m_SwapCatStoredIndex] = replaced;
        m_CatObjectGrp[evt.m_CatIndex] = stored;
    }

    private void CPlayer_OnChangeCatName(CEventPlayer_ChangeCatName evt)
    {
        // Renames the current cat, not necessarily the cat the player is looking at, if a switch
        // is still pending.
        SetName(evt.m_CatName);
    }
}
