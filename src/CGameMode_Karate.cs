/*
 * Runs a timed board-breaking round. The first swipe down or touch starts a timer shown to tenths
 * of a second. Each break event swaps one board icon for its broken icon, and the tenth break ends
 * the round. Breaks one to four each spawn one board a second later; the fifth spawns one plus a
 * stack of four. At the end, the time replaces CPlayerData.m_KarateBestTime when it is lower or no
 * best exists, and a go-to-cat-scene event follows 2.5 s later. Saved cat data is loaded and the
 * current cat spawned 0.15 s after Start; switching cats swaps index and stats 0.1 s after the
 * change event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CGameMode_Karate : CSingleton<CGameMode_Karate>
{
	private bool			m_IsGameStarted;
	private float			m_Timer;
	public GameObject		m_BoardIconGrp;
	public GameObject		m_BoardBreakIconGrp;
	/// <summary>
	/// Break n reads icon slot n - 1, so both icon lists need an entry for every break event that
	/// arrives.
	/// </summary>
	private int				m_BoardBreakCount;
	private List<GameObject>m_BoardIcon = new List<GameObject>();
	private List<GameObject>m_BoardBreakIcon = new List<GameObject>();
	/// <summary>
	/// Set once by the tenth break. It freezes the timer, makes later best-time checks skip, and
	/// stops pending board spawns.
	/// </summary>
	private bool			m_IsGameEnd;
	/// <summary>
	/// Set on the fifth break; single-board spawns stop after that break.
	/// </summary>
	private bool			m_HasSpawnedAllBoard;
	public Text				m_BestTimeText;


	private	bool			m_IsChangingCat;
	public List<CatData>	m_CatDataList = new List<CatData>();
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

	protected CGameMode_Karate() { }

	private void Awake()
	{
		ResetGame();
	}

	void Start ()
	{
		StartCoroutine(DelayLoadData());

		// The break-icon group must have at least as many children as the board-icon group, since
		// both are read at the same index.
		for (int iconCount = m_BoardIconGrp.transform.childCount, i = 0; i < iconCount; i++)
		{
			// Kept in child order, so break n hides board child n - 1 and shows break child n - 1.
			m_BoardIcon.Add(m_BoardIconGrp.transform.GetChild(i).gameObject);
			m_BoardBreakIcon.Add(m_BoardBreakIconGrp.transform.GetChild(i).gameObject);
		}
	}

	public void StartGame()
	{
		if(!m_IsGameStarted)
		{
			m_IsGameStarted = true;
			CEventManager.QueueEvent(new CEventPlayer_PlayerGameStarted());
		}
	}

	void Update()
	{
		// Once the round ends, the timer and its text stay at the final value.
		if(m_IsGameEnd)
			return;

		if(!m_IsGameStarted)
			return;

		m_Timer += Time.deltaTime;
		// Rounds to one decimal before display: 7.26 shows "7.3s", and an exact 7.0 shows "7s".
		double t = System.Math.Round(m_Timer, 1);
		m_TimerText.text = t.ToString() + "s";
	}

	public void ChangeCat(int CatIndex)
	{
		CEventManager.QueueEvent(new CEventPlayer_ChangeCat(m_CatObjectGrp[m_CurrentCatIndex], m_CatObjectGrp[CatIndex]));
	}

	public void ChangeCatDataButton(int CatIndex)
	{
		// Three cats per room: room 1, button 2 gives 1 * 3 + 2 = 5.
		int convertedIndex = CPlayerData.CurrentRoomIndex * 3 + CatIndex;

		ChangeCatData(convertedIndex);

		MusicPlayer.SFX_ChangeCat();
	}

	public void ChangeCatData(int CatIndex)
	{
		// Ignores the current cat, a missing cat, and any request while a switch is pending.
		if (CatIndex == m_CurrentCatIndex)
			return;

		if (m_CatDataList[CatIndex].m_IsCatExists == false)
			return;

		if (m_IsChangingCat == false)
		{
			m_IsChangingCat = true;

			// The coroutine runs to its first yield here, so its set-data event, carrying the old
			// index, is queued before the change event.
			StartCoroutine(DelayChangeCatData(CatIndex));

			CEventManager.QueueEvent(new CEventPlayer_ChangeCat(m_CatObjectGrp[m_CurrentCatIndex], m_CatObjectGrp[CatIndex]));
			CPlayerData.m_CurrentCatObject = m_CatObjectGrp[CatIndex];
		}
	}

	IEnumerator DelayChangeCatData(int CatIndex)
	{
		// Appends one entry, which only covers an index equal to Count.
		if (m_CatDataList.Count < CatIndex + 1)
		{
			print("Add cat data because the index is null");

			CatData newCatData = new CatData();
			m_CatDataList.Add(newCatData);
		}

		CEventManager.QueueEvent(new CEventPlayer_SetCatData(m_CatDataList, m_CurrentCatIndex));

		yield return new WaitForSeconds(0.1f);

		m_CurrentCatIndex = CatIndex;

		LoadCatData(false);
		m_IsChangingCat = false;
	}

	IEnumerator DelayLoadData()
	{
		yield return new WaitForSeconds(0.15f);
		LoadCatData(true);
		SpawnCat();

		// A best time of zero or less means none is recorded, shown as "-".
		if (CPlayerData.m_KarateBestTime <= 0)
		{
			m_BestTimeText.text = "-";
		}
		else
		{
			double t = System.Math.Round(CPlayerData.m_KarateBestTime, 1);

			m_BestTimeText.text = t.ToString() + "s";
		}
	}

	void LoadCatData(bool initLoad)
	{
		m_CatDataList = CPlayerData.CatDataList;

		// Pads the shared list to nine entries before any index below is read.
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
		// Example: 4 saved entries get 5 new ones; the event is queued only when padding happened.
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

		// With no cat in any slot, slot 0 is marked existing so SpawnCat has something to show.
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

		// An out-of-range saved index spawns nothing and keeps the index set by LoadCatData.
		if (catIndex >= m_CatDataList.Count)
			return;
	
		if(m_CatDataList[catIndex].m_IsCatExists)
		{
			GameObject cat = Instantiate(Resources.Load("Cat_PuppetMaster_Karate")) as GameObject;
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
		CGameData.instance.SaveGameData();
	}

	#region Function

	#endregion

	#region Accessor
	#endregion
	 
	#region Event Delegate
	
	void OnEnable()
	{
		if (Application.isPlaying == true || Application.isMobilePlatform == true)
		{
			// Swipe and touch both lead to StartGame. Break events drive the round.
			CEventManager.AddListener<CEventPlayer_SwipedDown>(CPlayer_OnSwipedDown);
			CEventManager.AddListener<CEventPlayer_MiniGameKarateBreakBoard>(CPlayer_OnMiniGameKarateBreakBoard);
			CEventManager.AddListener<CEventPlayer_TouchScreen>(CPlayer_OnTouchScreen);
		}
	}
	void OnDisable()
	{
		if (Application.isPlaying == true || Application.isMobilePlatform == true)
		{
			CEventManager.RemoveListener<CEventPlayer_SwipedDown>(CPlayer_OnSwipedDown);
			CEventManager.RemoveListener<CEventPlayer_MiniGameKarateBreakBoard>(CPlayer_OnMiniGameKarateBreakBoard);
			CEventManager.RemoveListener<CEventPlayer_TouchScreen>(CPlayer_OnTouchScreen);

		}
	}

	void CPlayer_OnSwipedDown(CEventPlayer_SwipedDown evt)
	{
		StartGame();
	}

	void CPlayer_OnMiniGameKarateBreakBoard(CEventPlayer_MiniGameKarateBreakBoard evt)
	{
		// Checked before the count rises, so the fifth break still starts this single spawn along
		// with the four-board stack below.
		if(!m_HasSpawnedAllBoard)
		{
			StartCoroutine(DelaySpawnBoard());
		}

		m_BoardBreakCount ++;
		// Third break: count becomes 3, hiding board icon 2 and showing break icon 2.
		m_BoardIcon[m_BoardBreakCount - 1].SetActive(false);
		m_BoardBreakIcon[m_BoardBreakCount - 1].SetActive(true);

		// The end flag makes the best-time check and the scene change happen once, even if breaks
		// keep arriving.
		if (m_BoardBreakCount >= 10 && !m_IsGameEnd)
		{
			m_IsGameEnd = true;
			StartCoroutine(DelayGoCatScene());
			// A best of 0 counts as unset. With a best of 14.2 s, a 12.7 s round replaces it and
			// updates the text.
			if (m_Timer < CPlayerData.m_KarateBestTime || CPlayerData.m_KarateBestTime == 0)
			{
				CPlayerData.m_KarateBestTime = m_Timer;
				double t = System.Math.Round(m_Timer, 1);
				m_BestTimeText.text = t.ToString() + "s";

			}
		}


		// Break five triggers the four-board stack a second later, and single spawns stop after
		// it.
		if(m_BoardBreakCount >= 5 && !m_HasSpawnedAllBoard)
		{
			m_HasSpawnedAllBoard = true;
			StartCoroutine(DelaySpawnFourBoard());
		}
	}

	IEnumerator DelayGoCatScene()
	{
		yield return new WaitForSeconds(2.5f);
		// Queued 2.5 s after the final break.
		CEventManager.QueueEvent(new CEventPlayer_GoCatScene());
	}

	IEnumerator DelaySpawnBoard()
	{
		yield return new WaitForSeconds(1f);
		// A round that ends during the wait spawns nothing.
		if(!m_IsGameEnd)
		{
			GameObject nextWood = Instantiate(Resources.Load("Board_GRP")) as GameObject;
			// This board sits at height 0.5; the four-board stack continues upward from it in 0.06
			// steps.
			nextWood.transform.position = new Vector3(0f, 0.5f , -0.6f);
		}
		
	}
	IEnumerator DelaySpawnFourBoard()
	{
		yield return new WaitForSeconds(1f);
		if(!m_IsGameEnd)
		{
			GameObject nextWood = Instantiate(Resources.Load("Board_GRP")) as GameObject;
			// Together with the single board spawned on the same break, this gives a column at
			// 0.5, 0.56, 0.62, 0.68 and 0.74.
			nextWood.transform.position = new Vector3(0f, 0.56f , -0.6f);

			GameObject nextWood2 = Instantiate(Resources.Load("Board_GRP")) as GameObject;
			nextWood2.transform.position = new Vector3(0f, 0.62f , -0.6f);

			GameObject nextWood3 = Instantiate(Resources.Load("Board_GRP")) as GameObject;
			nextWood3.transform.position = new Vector3(0f, 0.68f , -0.6f);

			GameObject nextWood4 = Instantiate(Resources.Load("Board_GRP")) as GameObject;
			nextWood4.transform.position = new Vector3(0f, 0.74f , -0.6f);
		}
		
	}

	private void ResetGame()
	{
		// Only the start flag is cleared; the timer, break count and end flag keep their values.
		m_IsGameStarted = false;
	}
	void CPlayer_OnTouchScreen(CEventPlayer_TouchScreen evt)
	{
		// Any touch also starts the timer, not only a swipe, and queues the game-started event
		// once through StartGame.
		StartGame();
	}
	#endregion
}
