/*
 * Tracks per-level objectives: achievements sit in one list in sets of three per level, and the
 * current level picks which set is worked on. Start builds the achievement list and a parallel
 * list of unlocked flags. EvaluateObjectiveClear marks newly met achievements, and
 * CheckCurrentObjectives reports the whole current set through queued
 * CEventPlayer_ObjectiveUnlocked events. Three static slot flags record which objective of the set
 * was cleared, and LoadObjectiveCleared applies them back onto the achievements before each
 * report.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ObjectiveManager : CSingleton<ObjectiveManager>
{

    /// <summary>
    /// Upper bound on the level; at or above it, no set is evaluated, reported or counted.
    /// </summary>
    int m_MaxLevel = 50;
    /// <summary>
    /// Achievements per level: level L owns list indices L*3 to L*3+2, and Index % 3 gives its slot
    /// 0, 1 or 2.
    /// </summary>
    int m_SetPerLevel = 3;

    private bool m_PlayerLevelUp;
    private static int m_Level;

    /// <summary>
    /// Static, so the slot flags are shared across instances; EvaluateObjectiveClear sets them and
    /// LoadObjectiveCleared reads them.
    /// </summary>
    private static bool m_ObjectiveCleared1;
    private static bool m_ObjectiveCleared2;
    private static bool m_ObjectiveCleared3;

    protected ObjectiveManager()
    {
      
    }

    void Start()
    {
        // Both lists must exist before any DefineAchievement call, since that method appends to
        // m_UnlockedAchivementSet.
        m_AchievementList = new List<Achievement>();
        m_UnlockedAchivementSet = new List<bool>();

        //  Define a property
        p_EnemyKilled = DefineProperty("EnemyKilled", 0);

        //	Define achievements
        m_AchievementList.Add(DefineAchievement(
            "Slash an enemy",
            p_EnemyKilled, 1));
    }

    /// <summary>
    /// A newly met achievement of the current set sets its slot flag, queues an event with
    /// isCleared true and text index -1, is marked unlocked, and then the whole set is reported
    /// again.
    /// </summary>
    void EvaluateObjectiveClear()
    {
        if (m_Level < m_MaxLevel)
        {
            int firstIndex = m_Level * m_SetPerLevel;
            for (int Index = firstIndex; Index < (firstIndex + m_SetPerLevel); Index++)
            {
                if (m_UnlockedAchivementSet[Index] != true)
                {
                    bool isCleared = m_AchievementList[Index].EvaluateUnlocked();
                    if (isCleared)
                    {
                        // Example: level 2 covers indices 6, 7 and 8; index 7 gives 7 % 3 = 1, so
                        // m_ObjectiveCleared2 is set.
                        switch (Index % m_SetPerLevel)
                        {
                            case 0:
                                m_ObjectiveCleared1 = true;
                                break;
                            case 1:
                                m_ObjectiveCleared2 = true;
                                break;
                            case 2:
                                m_ObjectiveCleared3 = true;
                                break;
                        }
                        CEventManager.QueueEvent(new CEventPlayer_ObjectiveUnlocked(m_AchievementList[Index].GetName(),
                                                                                    m_AchievementList[Index].GetPercentage(),
                                                                                    true,
                                                                                    -1,
                                                                                    m_Level,
                                                                                    m_AchievementList[Index].GetActivationValue()));
                        // Marking the index keeps later passes from queuing the same unlock event
                        // again.
                        m_UnlockedAchivementSet[Index] = true;
                        CheckCurrentObjectives();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Static entry point that lets other code refresh the objective report through the singleton
    /// instance.
    /// </summary>
    static public void CheckCurrentObjectiveGlobal()
    {
        CSingleton<ObjectiveManager>.Instance.CheckCurrentObjectives();
    }

    void CheckCurrentObjectives()
    {
        if (m_Level < m_MaxLevel)
        {
            // Same index range as EvaluateObjectiveClear, cut short at the end of the list when
            // fewer achievements are defined.
            int firstIndex = m_Level * m_SetPerLevel;
            for (int Index = firstIndex; Index < (firstIndex + m_SetPerLevel) && Index < m_AchievementList.Count; Index++)
            {
                //  Load objective cleared status
                LoadObjectiveCleared(Index);

                // Evaluated after LoadObjectiveCleared has had its chance to call SetCleared on
                // this achievement.
                bool isCleared = m_AchievementList[Index].EvaluateUnlocked();
                string objectiveName = m_AchievementList[Index].GetName();

                // Unlike the unlock event, this one carries the slot index 0 to 2 so the receiver
                // can tell which of the three objectives it describes.
                CEventManager.QueueEvent(new CEventPlayer_ObjectiveUnlocked(objectiveName, 
                                                                                    m_AchievementList[Index].GetPercentage(),
                                                                                    isCleared,
                                                                                    Index % m_SetPerLevel,//  Index Cleared
                                                                                    m_Level,
                                                                                    m_AchievementList[Index].GetActivationValue()));
            }
        }
    }

    /// <summary>
    /// Only the branch matching i % 3 can run; when that slot is flagged and the index is not yet
    /// unlocked, SetCleared is called and the index marked, so each achievement is set cleared at
    /// most once.
    /// </summary>
    void LoadObjectiveCleared(int i)
    {
        if (i % m_SetPerLevel == 0 && m_ObjectiveCleared1)
        {
            if (m_UnlockedAchivementSet[i] != true)
            {
                m_AchievementList[i].SetCleared();
                m_UnlockedAchivementSet[i] = true;
            }
        }
        if (i % m_SetPerLevel == 1 && m_ObjectiveCleared2)
        {
            if (m_UnlockedAchivementSet[i] != true)
            {
                m_AchievementList[i].SetCleared();
                m_UnlockedAchivementSet[i] = true;
            }
        }
        if (i % m_SetPerLevel == 2 && m_ObjectiveCleared3)
        {
            if (m_UnlockedAchivementSet[i] != true)
            {
                m_AchievementList[i].SetCleared();
                m_UnlockedAchivementSet[i] = true;
            }
        }
    }

    /// <summary>
    /// Counts met achievements in the current set, giving 0 to 3, and 0 once the level reaches
    /// m_MaxLevel.
    /// </summary>
    int CheckClearedObjectiveAmount()
    {
        int ObjectClearCounter = 0;
        if (m_Level < m_MaxLevel)
        {
            int firstIndex = m_Level * m_SetPerLevel;
            for (int Index = firstIndex; Index < (firstIndex + m_SetPerLevel); Index++)
            {
                bool isCleared = m_AchievementList[Index].EvaluateUnlocked();
                if (isCleared)
                {
                    ObjectClearCounter++;
                }
            }
        }
        return ObjectClearCounter;
    }

    //=====================
    // A property is a named container that stores a value of any type
    //=====================
    public Property DefineProperty(string theName, int theInitialValue)
    {
        return new Property(theName, theInitialValue);
    }


    //=====================
    // An achievement is a condition that must be met to unlock the achievement
    //=====================
    public Achievement DefineAchievement(string theId,
                                                Property property,
                                                int activationValue)
    {
        // Appending false keeps m_UnlockedAchivementSet in the same index order as
        // m_AchievementList, as long as each returned achievement is added to that list in turn.
        Achievement achievement = new Achievement(theId, property, activationValue);
        m_UnlockedAchivementSet.Add(false);
        return achievement;
    }

    /// <summary>
    /// Listeners are added and removed under the same condition, so each registration here is
    /// matched in OnDisable.
    /// </summary>
    void OnEnable()
    {
        if(Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_SetGamePaused>(CPlayer_OnGamePaused);
            CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnPlayerGameStart);
        }
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_SetGamePaused>(CPlayer_OnGamePaused);
            CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnPlayerGameStart);
        }
    }

    /// <summary>
    /// A pause or resume re-sends the current set's objective events.
    /// </summary>
    private void CPlayer_OnGamePaused(CEventPlayer_SetGamePaused evt)
    {
        CheckCurrentObjectives();
    }

    private void CPlayer_OnPlayerGameStart(CEventPlayer_PlayerGameStarted evt)
    {
    }

    static private Property p_EnemyKilled;
    private List<Achievement> m_AchievementList;
    static int m_AchievementUnlockedInCurrentSet;
    List<bool> m_UnlockedAchivementSet;
}
