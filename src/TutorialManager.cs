/*
 * Runs a step-by-step tutorial. The current step is m_TutorialIndex, mirrored in
 * CPlayerData.m_TutorialIndex, and each step's screen is the child of m_ListGrp at that index.
 * Shortly after start it resumes from the saved step, snapped to a checkpoint, or hides itself
 * once step 21 is reached. Game events advance the step only when it equals a specific index.
 * Every advance goes through EvaluateTutorialIndex, which hides all screens, increments and saves
 * the step, shows the next screen and runs any step action. EvaluateContinueTutorial redirects
 * scene-bound steps according to the active scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour {
    public GameObject m_ScreenGrp;
    public GameObject m_ListGrp;
    public HeartSpawner m_HeartSpawner;
    public ButtonManager m_ButtonManager;
    public GameObject m_SwipeToStartImage;
    public GameObject m_TutorialItemGrp;
    public GameObject m_TapIndicator;
    public GameObject m_SwipeIndicator;

    /// <summary>
    /// Public, but overwritten from CPlayerData when loading.
    /// </summary>
    public int m_TutorialIndex;

    /// <summary>
    /// Counts dropped-item events at steps 13 and 16. It is reset when step 13 reaches three drops,
    /// and by DelayEvaluateNextTutorial.
    /// </summary>
    private int m_DroppedItemAmount;
    private int m_BrushCount;
    /// <summary>
    /// Becomes nonzero after the first gem at step 7 and is never reset, so gems start at most one
    /// delayed advance.
    /// </summary>
    private int m_GemCount;

    /// <summary>
    /// Lets the step-16 delayed check advance only once.
    /// </summary>
    private bool m_HasAddedItem;

    /// <summary>
    /// Indexed by step number, so child order under m_ListGrp must match step order. Screens 9, 12,
    /// 17 and 18 are read without a count check, so at least 19 children are needed.
    /// </summary>
    private List<GameObject> m_TutorialList = new List<GameObject>();
    /// <summary>
    /// Reaching this step marks the tutorial finished, so the screens in use are steps 0 to 20.
    /// </summary>
    private int m_EndTutorialIndex = 21;

    void Awake() {
        // Built in Awake, so the list is ready before the delayed load started in Start.
        for (int i = 0; i < m_ListGrp.transform.childCount; i++) {
            m_TutorialList.Add(m_ListGrp.transform.GetChild(i).gameObject);
        }

        HideAllTutorialGrp();
    }

    // Use this for initialization
    void Start() {
        StartCoroutine(DelayLoadData());
    }

    IEnumerator DelayLoadData() {
        yield return new WaitForSeconds(0.02f);

        m_TutorialIndex = CPlayerData.m_TutorialIndex;

        // Checkpoints: a saved step below 9 restarts at 0, and steps 14 to 16 restart at 13. For
        // example, saved 15 resumes at 13 and saved 10 stays at 10. Only the local index changes
        // here, not the save.
        if (m_TutorialIndex < 9) {
            m_TutorialIndex = 0;
        }
        else if (m_TutorialIndex > 13 && m_TutorialIndex < 17) {
            m_TutorialIndex = 13;
        }

        // The finished check reads the saved step, not the snapped local one.
        if (CPlayerData.m_TutorialIndex < m_EndTutorialIndex) {
            print("Tutorial Not Finished");

            if (m_TutorialList.Count > m_TutorialIndex) {
                m_TutorialList[m_TutorialIndex].SetActive(true);
            }

            // EvaluateContinueTutorial also works from the saved step, so it may replace the
            // screen shown just above.
            EvaluateContinueTutorial();
            Reset();
        }
        else {
            print("Tutorial Finished");
            CPlayerData.m_HasFinishedTutorial = true;
            // Deactivating the object runs OnDisable, which removes every event listener.
            MoveToOffScreen();
            m_ScreenGrp.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }

    void EvaluateContinueTutorial() {
        if (CPlayerData.m_HasFinishedTutorial) {
            return;
        }

        print(CPlayerData.m_TutorialIndex);

        // Saved steps 12 to 16 show the tutorial item group in any scene.
        if (CPlayerData.m_TutorialIndex <= 16 && CPlayerData.m_TutorialIndex >= 12) {
            if (m_TutorialItemGrp != null) {
                m_TutorialItemGrp.SetActive(true);
            }
        }

        // Steps 9 to 11 belong to the cat_slot scene. In any other scene only screen 9 is shown,
        // and the local step is left unchanged. For example, saved 10 keeps step 10 but shows
        // screen 9.
        if (CPlayerData.m_TutorialIndex >= 9 && CPlayerData.m_TutorialIndex < 12) {
            string _name = "cat_slot";
            if (SceneManager.GetActiveScene().name == _name) {
                print("SAME" + CPlayerData.m_TutorialIndex.ToString());
            }
            else {
                print("NOT SAME");
                HideAllTutorialGrp();

                m_TutorialList[9].SetActive(true);
            }
        }
        else if (CPlayerData.m_TutorialIndex >= 12 && CPlayerData.m_TutorialIndex < 17) {
            string _name = "inventoryTest";
            if (SceneManager.GetActiveScene().name == _name) {
                print("SAME" + CPlayerData.m_TutorialIndex.ToString());
            }
            else {
                print("NOT SAME");
                HideAllTutorialGrp();

                m_TutorialList[12].SetActive(true);
            }
        }
        else if (CPlayerData.m_TutorialIndex >= 17 && CPlayerData.m_TutorialIndex < 25) {
            string _name = "cat";
            if (SceneManager.GetActiveScene().name == _name) {

                // Arriving in the cat scene from step 17 or later always resumes at step 18, in
                // the manager and the save.
                SetTutorialIndex(18);

                HideAllTutorialGrp();

                m_TutorialList[18].SetActive(true);
                print("SAME" + CPlayerData.m_TutorialIndex.ToString());

                EvaluateSpecialTutorialCondition();
            }
            else {
                print("NOT SAME");
                HideAllTutorialGrp();

                m_TutorialList[17].SetActive(true);
            }
        }
    }

    void HideAllTutorialGrp() {
        for (int i = 0; i < m_TutorialList.Count; i++) {
            m_TutorialList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Places the manager at its local origin; MoveToOffScreen is used instead once the tutorial is
    /// finished.
    /// </summary>
    void Reset() {
        transform.localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Advances exactly one step, whatever the current step is.
    /// </summary>
    public void CloseScreen() {
        MusicPlayer.SFX_UIClose();
        EvaluateTutorialIndex();
    }

    /// <summary>
    /// Screens are hidden even when no advance happens. At step 20 the step becomes 21, is saved,
    /// and the tutorial is marked finished with no screen shown. At 21 or above, nothing else
    /// happens.
    /// </summary>
    void EvaluateTutorialIndex() {
        HideAllTutorialGrp();

        if (m_TutorialIndex < m_EndTutorialIndex) {
            m_TutorialIndex++;
            SetTutorialIndex(m_TutorialIndex);

            print(m_TutorialIndex);
            if (m_TutorialIndex >= m_EndTutorialIndex) {
                m_TutorialIndex = m_EndTutorialIndex;

                CPlayerData.m_HasFinishedTutorial = true;
                print("Tutorial Complete");
            }
            else {
                // A step with no screen child is still saved, but it shows nothing and runs no
                // step action.
                if (m_TutorialList.Count > m_TutorialIndex) {
                    m_TutorialList[m_TutorialIndex].SetActive(true);

                    EvaluateSpecialTutorialCondition();
                }
            }
        }
    }

    /// <summary>
    /// Runs after the step's screen is shown. When the tutorial resumes from the save,
    /// DelayLoadData triggers this only for step 18, so resuming at step 9 does not repeat the 100
    /// hearts and 900 coins.
    /// </summary>
    void EvaluateSpecialTutorialCondition() {
        if (m_TutorialIndex == 1) {
            m_SwipeToStartImage.SetActive(true);
        }
        else if (m_TutorialIndex == 9) {
            m_HeartSpawner.SpawnHeart(100);
            CEventManager.QueueEvent(new CEventPlayer_AddCoin(900));
        }
        else if (m_TutorialIndex == 18) {
            StartCoroutine(DelayActivateSwipeStartImage());
        }
    }

    IEnumerator DelayActivateSwipeStartImage() {
        yield return new WaitForSeconds(0.2f);

        if (m_SwipeToStartImage != null) {
            m_SwipeToStartImage.SetActive(true);
        }
    }

    void MoveToOffScreen() {
        transform.position = new Vector3(110f, 0.88f, -1.5f);
    }

    /// <summary>
    /// Keeps the manager's step and the saved step equal. Direct writes to m_TutorialIndex, as in
    /// DelayLoadData, leave the save untouched.
    /// </summary>
    void SetTutorialIndex(int index) {
        m_TutorialIndex = index;
        CPlayerData.m_TutorialIndex = index;
    }

    /// <summary>
    /// Step logic runs only while enabled, so a finished tutorial, whose object is deactivated,
    /// handles no events.
    /// </summary>
    void OnEnable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.AddListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnPlayerGameStarted);
            CEventManager.AddListener<CEventPlayer_CatBrushed>(CPlayer_OnCatBrushed);
            CEventManager.AddListener<CEventPlayer_LevelUp>(CPlayer_OnLevelUp);
            CEventManager.AddListener<CEventPlayer_AddGem>(CPlayer_OnAddGem);
            CEventManager.AddListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
            CEventManager.AddListener<CEventPlayer_RollSlotMachine>(CPlayer_OnRollSlotMachine);
            CEventManager.AddListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
            CEventManager.AddListener<CEventPlayer_AcceleratorShakePhone>(CPlayer_OnAcceleratorShakePhone);
            CEventManager.AddListener<CEventPlayer_SetBoxItemPhysicsData>(CPlayer_OnSetBoxItemPhysicsData);
            CEventManager.AddListener<CEventPlayer_InventoryScrollAtItem>(CPlayer_OnInventoryScrollAtItem);
            CEventManager.AddListener<CEventPlayer_DroppedItem>(CPlayer_OnDroppedItem);
        }
    }

    void OnDisable() {
        if (Application.isPlaying || Application.isMobilePlatform) {
            CEventManager.RemoveListener<CEventPlayer_PlayerGameStarted>(CPlayer_OnPlayerGameStarted);
            CEventManager.RemoveListener<CEventPlayer_CatBrushed>(CPlayer_OnCatBrushed);
            CEventManager.RemoveListener<CEventPlayer_LevelUp>(CPlayer_OnLevelUp);
            CEventManager.RemoveListener<CEventPlayer_AddGem>(CPlayer_OnAddGem);
            CEventManager.RemoveListener<CEventPlayer_ChangeScene>(CPlayer_OnChangeScene);
            CEventManager.RemoveListener<CEventPlayer_RollSlotMachine>(CPlayer_OnRollSlotMachine);
            CEventManager.RemoveListener<CEventPlayer_StopSlotMachine>(CPlayer_OnStopSlotMachine);
            CEventManager.RemoveListener<CEventPlayer_AcceleratorShakePhone>(CPlayer_OnAcceleratorShakePhone);
            CEventManager.RemoveListener<CEventPlayer_SetBoxItemPhysicsData>(CPlayer_OnSetBoxItemPhysicsData);
            CEventManager.RemoveListener<CEventPlayer_InventoryScrollAtItem>(CPlayer_OnInventoryScrollAtItem);
            CEventManager.RemoveListener<CEventPlayer_DroppedItem>(CPlayer_OnDroppedItem);
        }
    }

    /// <summary>
    /// Game start advances from step 1 and from any step of 18 or more. Three starts from step 18
    /// reach 21 and finish the tutorial.
    /// </summary>
    void CPlayer_OnPlayerGameStarted(CEventPlayer_PlayerGameStarted evt) {
        print(m_TutorialIndex);

        if (m_TutorialIndex == 1 || m_TutorialIndex >= 18) {
            EvaluateTutorialIndex();
        }
    }

    void CPlayer_OnCatBrushed(CEventPlayer_CatBrushed evt) {
        // Step 2 advances on the sixth brush event, when the count passes 5.
        if (m_TutorialIndex == 2) {
            m_BrushCount++;

            if (m_BrushCount > 5) {
                EvaluateTutorialIndex();
                CEventManager.QueueEvent(new CEventPlayer_ReleaseProp());
            }
        }
    }

    /// <summary>
    /// Checked on every level-up, but step 4 advances only once the first cat in
    /// CPlayerData.CatDataList is above level 2.
    /// </summary>
    void CPlayer_OnLevelUp(CEventPlayer_LevelUp evt) {
        if (m_TutorialIndex == 4) {
            if (CPlayerData.CatDataList[0].m_Level > 2) {
                EvaluateTutorialIndex();
                CEventManager.QueueEvent(new CEventPlayer_ReleaseProp());
            }
        }
    }

    void CPlayer_OnAddGem(CEventPlayer_AddGem evt) {
        if (m_TutorialIndex == 7) {
            StartCoroutine(DelayGoNextTutorial());
        }
    }

    /// <summary>
    /// The advance happens 3 seconds later whatever the step is by then.
    /// </summary>
    IEnumerator DelayGoNextTutorial() {
        if (m_GemCount > 0) {
            yield break;
        }

        m_GemCount++;

        yield return new WaitForSeconds(3f);

        EvaluateTutorialIndex();
    }

    /// <summary>
    /// A scene change at step 9, 12 or 17 advances one step and then hides every screen, including
    /// the one just shown.
    /// </summary>
    void CPlayer_OnChangeScene(CEventPlayer_ChangeScene evt) {
        if (m_TutorialIndex == 9) {
            EvaluateTutorialIndex();
            HideAllTutorialGrp();
            print("go to shop scene at index 9");
        }
        else if (m_TutorialIndex == 12) {
            EvaluateTutorialIndex();
            HideAllTutorialGrp();
            print("go to inventory scene at index 12");
        }
        else if (m_TutorialIndex == 17) {
            EvaluateTutorialIndex();
            HideAllTutorialGrp();
            print("go to cat scene at index 17");
        }
    }

    /// <summary>
    /// Steps 10 and 11 advance on rolling, then stopping, the slot machine.
    /// </summary>
    void CPlayer_OnRollSlotMachine(CEventPlayer_RollSlotMachine evt) {
        if (m_TutorialIndex == 10) {
            EvaluateTutorialIndex();
        }
    }

    void CPlayer_OnStopSlotMachine(CEventPlayer_StopSlotMachine evt) {
        if (m_TutorialIndex == 11) {
            EvaluateTutorialIndex();
        }
    }

    void CPlayer_OnAcceleratorShakePhone(CEventPlayer_AcceleratorShakePhone evt) {
    }

    void CPlayer_OnDroppedItem(CEventPlayer_DroppedItem evt) {
        if (m_TutorialIndex == 13) {
            m_DroppedItemAmount++;

            // Step 13 needs three dropped items; the count then starts again for step 16. Drops at
            // step 16 are only counted, which cancels the pending check in DelayEvaluateNextTutorial.
            if (m_DroppedItemAmount >= 3) {
                m_DroppedItemAmount = 0;
                EvaluateTutorialIndex();
            }
        }
        else if (m_TutorialIndex == 16) {
            m_DroppedItemAmount++;
        }
    }

    /// <summary>
    /// Index 0 advances only at step 15, where it swaps the tap hint for the swipe hint. Any other
    /// index shows the tap hint again at every step.
    /// </summary>
    void CPlayer_OnInventoryScrollAtItem(CEventPlayer_InventoryScrollAtItem evt) {
        if (evt.m_Index == 0) {
            if (m_TutorialIndex == 15) {
                EvaluateTutorialIndex();
                m_TapIndicator.SetActive(false);
                m_SwipeIndicator.SetActive(true);
            }
        }
        else {
            m_TapIndicator.SetActive(true);
            m_SwipeIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Each box-physics event at step 16 starts its own run. With several runs pending, the first
    /// to wake clears the drop count, so a later run can still advance. For example, events at 0 s
    /// and 1 s with a drop at 0.5 s: the first run resets the count at 2.5 s, and the second
    /// advances at 4 s.
    /// </summary>
    IEnumerator DelayEvaluateNextTutorial() {
        yield return new WaitForSeconds(2.5f);

        if (m_DroppedItemAmount != 0) {
            m_DroppedItemAmount = 0;
            yield break;
        }

        if (m_HasAddedItem) {
            yield break;
        }

        m_HasAddedItem = true;

        yield return new WaitForSeconds(0.5f);

        EvaluateTutorialIndex();
    }

    /// <summary>
    /// Runs already started are not stopped when the step changes.
    /// </summary>
    void CPlayer_OnSetBoxItemPhysicsData(CEventPlayer_SetBoxItemPhysicsData evt) {
        if (m_TutorialIndex == 16) {
            StartCoroutine(DelayEvaluateNextTutorial());
        }
    }
}
