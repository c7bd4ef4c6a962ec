/*
 * Loads the saved cat roster, spawns the player's current cat, and starts the game on the first
 * swipe down. Start waits 0.15 s. Then LoadCatData(true) pads the saved list to nine entries and
 * copies the current cat's stats into fields. SpawnCat then instantiates that cat and stores it in
 * m_CatObjectGrp. Switching cats goes through ChangeCatData, which queues a change event at once;
 * 0.1 s later DelayChangeCatData swaps m_CurrentCatIndex and reloads the stats, with
 * m_IsChangingCat blocking a second switch in between. The roster is passed on by queuing
 * CEventPlayer_SetCatData with the list and an index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CGameMode_Balancing : CSingleton<CGameMode_Balancing>
{
	public HeartSpawner		m_HeartSpawner;
	private bool			m_IsGameStarted;

	private bool			m_IsChangingCat;
	/// <summary>
	/// Replaced by CPlayerData.CatDataList on every load, then padded to at least nine entries, so
	/// indices 0 to 8 are readable afterwards.
	/// </summary>
	public List<CatData>	m_CatDataList = new List<CatData>();
	/// <summary>
	/// Indexed by the same cat index as m_CatDataList. SpawnCat assigns into an existing slot, so
	/// the list must already hold a slot at that index.
	/// </summary>
	public List<GameObject> m_CatObjectGrp = new List<GameObject>();

	public Text				m_TimerText;
	public Text				m_LevelText;
	public Text				m_CoinText;
	public Text				m_CatNameText;

	public Image			m_APBarImage;
	public Image			m_EXPBarImage;

	public AudioSource		m_CatPurrAudio;
	private float			m_CatPurrTimer;

	public GameObject		m_HeartSpawnEndPoint;
	public ParticleSystem	m_LevelUpParticle;

	public GameObject		m_TopUIGrp;
	public GameObject		m_SwipeToStartImage;
	public GameObject		m_TimerBGImage;

	public	GameObject		m_EmptyLoveIconGrp;
	public	GameObject		m_LoveIconGrp;

	public	List<GameObject>		m_EmoticonList;

	private int				m_CurrentCatIndex;

	private float			m_DefaultTime = 120.0f;
	private int				m_MaxAPLevel = 10;
	private int				m_MaxLevel = 99;
	private int				m_ExpNeededPerLevel = 30;
	private float			m_TimePassRequiredToReduceAPLevel = 600.0f;
	public List<float>		m_APLevelNextList = new List<float>();
    public List<int>		m_EXPLevelNextList = new List<int>();

	private float			m_BrushTime;
	private bool			m_IsBrushingCat;
	private float			m_BrushingCatTimer;

	private float			m_GameTimer;
	private float			m_APTotal;
	private float			m_APCurrent;
	private float			m_APLevelNext;
	private int				m_EXPTotal;
	private int				m_CurrentExp;
	private int				m_EXPLevelNext;
	private string			m_CurrentCatName;
	private float			m_ExpAmount;
	private int				m_APLevel;
	private int				m_Level;
	private float			m_APAdd = 1.0f;
	private float			m_APLevelNextDefault = 500.0f;
	private int				m_HeartSlotAmount = 1;

	private float			m_CurrentPropPower;
	private float			m_CurrentPropValueMultiplier;

	private CProp			m_CurrentCProp;

	protected CGameMode_Balancing() { }

	private void Awake()
	{
		ResetGame();
	}

	void Start ()
	{
		StartCoroutine(DelayLoadData());
	}

	public void StartGame()
	{
		// Queues the game-started event once per game; only ResetGame clears the flag.
		if(!m_IsGameStarted)
		{
			m_IsGameStarted = true;
			CEventManager.QueueEvent(new CEventPlayer_PlayerGameStarted());
		}
	}

	public void ChangeCat(int CatIndex)
	{
		// Queues only the visual swap; the index and loaded stats stay as they are.
		CEventManager.QueueEvent(new CEventPlayer_ChangeCat(m_CatObjectGrp[m_CurrentCatIndex], m_CatObjectGrp[CatIndex]));
	}

	public void ChangeCatDataButton(int CatIndex)
	{
		// Three cats per room, as in the floor table below: room 2, button 1 gives 2 * 3 + 1 = 7.
		int convertedIndex = CPlayerData.CurrentRoomIndex * 3 + CatIndex;

		ChangeCatData(convertedIndex);

		MusicPlayer.SFX_ChangeCat();
	}

	public void ChangeCatData(int CatIndex)
	{
		// Selecting the current cat, or a slot with no cat, does nothing.
		if (CatIndex == m_CurrentCatIndex)
			return;

		if (m_CatDataList[CatIndex].m_IsCatExists == false)
			return;

		if (m_IsChangingCat == false)
		{
			m_IsChangingCat = true;

			// StartCoroutine runs the coroutine up to its first yield, so its set-data event is
			// queued before the change event below.
			StartCoroutine(DelayChangeCatData(CatIndex));

			CEventManager.QueueEvent(new CEventPlayer_ChangeCat(m_CatObjectGrp[m_CurrentCatIndex], m_CatObjectGrp[CatIndex]));
			// Updated immediately, while m_CurrentCatIndex only changes after the 0.1 s wait.
			CPlayerData.m_CurrentCatObject = m_CatObjectGrp[CatIndex];
		}
	}

	IEnumerator DelayChangeCatData(int CatIndex)
	{
		// Appends a single entry, which covers only an index equal to Count: Count 9 and index 9
		// adds one.
		if (m_CatDataList.Count < CatIndex + 1)
		{
			print("Add cat data because the index is null");

			CatData newCatData = new CatData();
			m_CatDataList.Add(newCatData);
		}

		// Still carries the outgoing cat's index, because the swap happens after the wait.
		CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, m_CurrentCatIndex));

		yield return new WaitForSeconds(0.1f);

		m_CurrentCatIndex = CatIndex;

		LoadCatData(false);
		// Cleared only after the new stats are loaded, so the next switch reads a settled index.
		m_IsChangingCat = false;
	}

	IEnumerator DelayLoadData()
	{
		yield return new WaitForSeconds(0.15f);
		// Must run before SpawnCat: the padding it does keeps m_CatDataList[0] valid for
		// CheckIfCatEmpty.
		LoadCatData(true);
		SpawnCat();
	}

	void LoadCatData(bool initLoad)
	{
		m_CatDataList = CPlayerData.CatDataList;

		CheckCatListAmountIsValid();

//Floor : 1,			Index : 0,
//Floor : 1,			Index : 1,
//Floor : 1,			Index : 2,
//Floor : 2,			Index : 3,
//Floor : 2,			Index : 4,
//Floor : 2,			Index : 5,
//Floor : 3,			Index : 6,
//Floor : 3,			Index : 7,
//Floor : 3,			Index : 8,

		// The saved current cat is the one SpawnCat spawns, so its data is the one loaded.
		if (initLoad == true)
			m_CurrentCatIndex = CPlayerData.CurrentCatIndex;

		m_APTotal = m_CatDataList[m_CurrentCatIndex].m_TotalAP;
		m_EXPTotal = m_CatDataList[m_CurrentCatIndex].m_Exp;
		m_Level = m_CatDataList[m_CurrentCatIndex].m_Level;
		m_APLevel = m_CatDataList[m_CurrentCatIndex].m_APLevel;
		m_CurrentCatName = m_CatDataList[m_CurrentCatIndex].m_Name;

		m_APCurrent = m_CatDataList[m_CurrentCatIndex].m_CurrentAP;
	}

	void CheckCatListAmountIsValid()
	{
		// Pads up to exactly nine: 6 saved entries get 3 new ones. Longer lists are left alone,
		// and the event is queued only when padding happened.
		if (m_CatDataList.Count < 9)
		{
			int iteration = 9 - m_CatDataList.Count;

			for (int i = 0; i < iteration; i++)
			{
				CatData catdata = new CatData();
				m_CatDataList.Add(catdata);
			}

			CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, m_CurrentCatIndex));
		}
	}

	void CheckIfCatEmpty()
	{
		print("Checking if cat is available");

		// If no slot has a cat, slot 0 is marked as existing, so the spawn below has a cat to
		// show.
		for(int i = 0; i < m_CatDataList.Count; i ++)		
		{
			if(m_CatDataList[i].m_IsCatExists)
			{
				return;
			}
		}

		print("Reset data because there's no available cat");
		m_CatDataList[0].m_IsCatExists = true;
	}

	void SpawnCat()
	{
		CheckIfCatEmpty();

		print("Spawn Cat here");

		bool hasSetCatIndex = false;

		int catIndex = CPlayerData.CurrentCatIndex;

		// A saved index past the list spawns nothing and leaves m_CurrentCatIndex as LoadCatData
		// set it.
		if (catIndex >= m_CatDataList.Count)
			return;
	
		if(m_CatDataList[catIndex].m_IsCatExists)
		{
			GameObject cat = Instantiate(Resources.Load("Cat_PuppetMaster_Balancing")) as GameObject;
			cat.transform.position = new Vector3(0.0f, 0.1f, 0.303f);
			cat.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
			cat.GetComponent<CatEnterExitMovement>().m_IsCurrentCat = true;

			CatCosmeticSpawner catCosmeticSpawner = cat.GetComponent<CatCosmeticSpawner>();
			catCosmeticSpawner.m_CatIndex = catIndex;

			m_CatObjectGrp[catIndex] = cat;

			if(!hasSetCatIndex)
			{
				hasSetCatIndex = true;
				m_CurrentCatIndex = catIndex;
			}
		}

	}

	IEnumerator RestartSceneDelay()
	{
		yield return new WaitForSeconds(1.5f);
		// Saves game data after a 1.5 s wait.
		CGameData.instance.SaveGameData();
	}

	#region Function

	#endregion

	#region Accessor
	#endregion
	 
	#region Event Delegate
	
	void OnEnable()
	{
		// OnDisable uses the same condition, so every add is paired with a remove.
		if (Application.isPlaying == true || Application.isMobilePlatform == true)
		{
			CEventManager.AddListener<CEventPlayer_SwipedDown>(CPlayer_OnSwipedDown);
		}
	}
	void OnDisable()
	{
		if (Application.isPlaying == true || Application.isMobilePlatform == true)
		{
			CEventManager.RemoveListener<CEventPlayer_SwipedDown>(CPlayer_OnSwipedDown);
		}
	}

	void CPlayer_OnSwipedDown(CEventPlayer_SwipedDown evt)
	{
		StartGame();
	}

	#endregion

	private void ResetGame()
	{
		m_IsGameStarted = false;
	}
}
