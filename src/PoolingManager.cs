using UnityEngine;
using System.Collections;									// Built-in library to access IEnumerator function.
using System.Collections.Generic;							// Built-in library to access List.

//============================================================================================================================
//
// NAME: PoolingManager.cs
//
// PROGRAM: BelroVex
//
// DESCRIPTION: This script is used to handle object pooling. This is used to prevent deletion and to prevent instantiating 
// too many object in-game. Our concept of object pooling is to instantiate objects only on Start() function and return it 
// back to origin point
//
// NOTE: Before using this script:
// 
// 1) Make sure that you update the ObjectType.cs with the object type you want to pool. This is used during
//    ActivateObject().
//
// 2) Make sure you add function ActivateObject() and ResetObject in desired script. This is to allow desired game objects
//    to reset to its original values before setActive() is set true.
//
//============================================================================================================================

public class PoolingManager : CSingleton<PoolingManager>
{
    public GameObject m_Player;                     // Asteroids need player transform to find direction to player.

    /// <summary>
    /// Inactive pooled objects are parked here. It stays zero until Start runs.
    /// </summary>
    static Vector3 m_DefaultPos;                    // Asteroids need default position to disable itself. This is a lazy hack instead of activateSelf = false.

    /// <summary>
    /// The lists are static so the static methods can reach them. They are null until Start runs,
    /// so activation and counting need Start to have run first.
    /// </summary>
    static List<GameObject> m_EndScreenCoinList;    // A list of coins that are spawned.
    static List<GameObject> m_CoinList;             // A list of coins that are spawned.
    static List<GameObject> m_GemList;              // A list of gems that are spawned.
    static List<GameObject> m_CoinFXList;           // A list of coin's effects that are spawned.
    static List<GameObject> m_GemFXList;            // A list of gem's effects that are spawned.
    static List<GameObject> m_HeartList;            // A list of heart's spawned. Basically ogre fat amount death effect.

    GameObject objectInst;                          // This object is used to instantiate. Don't pool storage.
    GameObject m_EndScreenCoinPrefab;               // This is the coin prefab at the end screen.
    GameObject m_CoinPrefab;                        // This is the coin prefab with physics used during gameplay.
    GameObject m_GemPrefab;                         // This is the gem prefab with physics used during gameplay.
    GameObject m_CoinFXPrefab;                      // This is the coin fx prefab with physics used during gameplay.
    GameObject m_GemFXPrefab;                       // This is the gem fx prefab with physics used during gameplay.
    GameObject m_HeartPrefab;                       // This is the heart prefab after after interaction with ogre leader.
    
    /// <summary>
    /// These are fixed capacities, 350 objects in all. Pools never grow, so ActivateObject returns
    /// null once every object of a type is active.
    /// </summary>
    int m_EndScreenCoinInitCount = 50;              // Setting for max capacity of coins that is instantiate at the start at Start().
    int m_CoinInitCount = 50;                       // Setting for max capacity of coins that is instantiate at the start at Start().
    int m_GemInitCount = 20;                        // Setting for max capacity of gems that is instantiate at the start at Start().
    int m_CoinFXInitCount = 10;                     // Setting for max capacity of coin's effects that is instantiate at the start at Start().
    int m_GemFXInitCount = 20;                      // Setting for max capacity of gem's effects that is instantiate at the start at Start().
    int m_HeartInitCount = 200;                     // Setting for max capacity of heart's spawned after ogre fat level death.
    
    /// <summary>
    /// Protected, so other classes cannot create it with new.
    /// </summary>
    protected PoolingManager() { }                  // Start - Prevent Start, State and Respawn to be activated after change to another level.
	
	//------------------------------------------------------------------------
	//
	// Public Member Functions:
	//
	//
    
	/// <summary>
	/// Initialize variables.
	/// </summary>
    void Start()
    {
        m_EndScreenCoinList = new List<GameObject>();
        m_CoinList = new List<GameObject>();
        m_GemList = new List<GameObject>();
        m_CoinFXList = new List<GameObject>();
        m_GemFXList = new List<GameObject>();
        m_HeartList = new List<GameObject>();

        m_EndScreenCoinPrefab = Resources.Load("Coin") as GameObject;
        m_CoinPrefab = Resources.Load("GameCoin") as GameObject;
        m_GemPrefab = Resources.Load("GameGem") as GameObject;
        m_CoinFXPrefab = Resources.Load("CoinGet_Particle") as GameObject;
        // Gem effects load the same prefab as coin effects. Their pool is still separate, with its
        // own capacity of 20.
        m_GemFXPrefab = Resources.Load("CoinGet_Particle") as GameObject;
        m_HeartPrefab = Resources.Load("Heart_Grp") as GameObject;
        
        m_DefaultPos = new Vector3(9999, 9999, 0);

        // Must come after the prefabs and m_DefaultPos are set, because every instance is created
        // from them at that spot.
        SpawnInitialPool();
    }

	//------------------------------------------------------------------------
	//
	// Public Member Methods:
	//
	//

	/// <summary>
	/// Instantiate objects at the initial pool.
	/// </summary>
    void SpawnInitialPool()
    {
        for (int i = 0; i < m_EndScreenCoinInitCount; i++)
        {
            // Disabling right after Instantiate marks the object as free, since ActivateObject
            // selects by activeSelf.
            objectInst = Instantiate(m_EndScreenCoinPrefab, m_DefaultPos, transform.rotation) as GameObject;
            objectInst.SetActive(false);
            m_EndScreenCoinList.Add(objectInst);
        }

        for (int i = 0; i < m_CoinInitCount; i++)
        {
            objectInst = Instantiate(m_CoinPrefab, m_DefaultPos, transform.rotation) as GameObject;
            objectInst.SetActive(false);
            m_CoinList.Add(objectInst);
        }

        for (int i = 0; i < m_CoinFXInitCount; i++)
        {
            objectInst = Instantiate(m_CoinFXPrefab, m_DefaultPos, transform.rotation) as GameObject;
            objectInst.SetActive(false);
            m_CoinFXList.Add(objectInst);
        }

        for (int i = 0; i < m_GemInitCount; i++)
        {
            objectInst = Instantiate(m_GemPrefab, m_DefaultPos, transform.rotation) as GameObject;
            objectInst.SetActive(false);
            m_GemList.Add(objectInst);
        }

        for (int i = 0; i < m_GemFXInitCount; i++)
        {
            objectInst = Instantiate(m_GemFXPrefab, m_DefaultPos, transform.rotation) as GameObject;
            objectInst.SetActive(false);
            m_GemFXList.Add(objectInst);
        }

        for (int i = 0; i < m_HeartInitCount; i++)
        {
            objectInst = Instantiate(m_HeartPrefab, m_DefaultPos, transform.rotation) as GameObject;
            objectInst.SetActive(false);
            m_HeartList.Add(objectInst);
        }
    }

	//------------------------------------------------------------------------
	//
	// Static Member Methods:
	//
	//

	/// <summary>
	/// Trigger an inactive object to start working with a specific parameter.
	/// </summary>
	/// <param name="objectType">Object type.</param>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
    public static GameObject ActivateObject(PoolObjectType objectType, Vector3 position, Quaternion rotation)
    {
        // An objectType with no case leaves this list empty, and the method then returns null.
        List<GameObject> pool = new List<GameObject>();

        switch (objectType)
        {
            case PoolObjectType.endScreenCoin:
                pool = m_EndScreenCoinList;
                break;
            case PoolObjectType.coin:
                pool = m_CoinList;
                break;
            case PoolObjectType.gem:
                pool = m_GemList;
                break;
            case PoolObjectType.coinFX:
                pool = m_CoinFXList;
                break;
            case PoolObjectType.gemFX:
                pool = m_GemFXList;
                break;
            case PoolObjectType.hearts:
                pool = m_HeartList;
                break;
        }

        // Takes the first inactive object in list order with a linear scan. It never returns an
        // object that is already active.
        for (int i = 0; i < pool.Count; i++)
        {
            if (!pool[i].activeSelf)
            {
                // Position and rotation are set before SetActive(true), so OnEnable handlers such
                // as CCoin's force push run from the new spot.
                pool[i].transform.position = position;
                pool[i].transform.rotation = rotation;
                pool[i].SetActive(true);
                return pool[i];
            }
        }
        // Reached when every object in the pool is active; callers must handle null.
        return null;
    }

	/// <summary>
	/// Disable a gameobject back to origin point.
	/// </summary>
	/// <param name="gameobject">Gameobject.</param>
    public static void DeactivateObject(GameObject gameobject)
    {
        // Moving before disabling keeps the object at the parking spot. Velocity and other state
        // are left to the object's own OnEnable.
        gameobject.transform.position = m_DefaultPos;
        gameobject.SetActive(false);
    }

	/// <summary>
	/// Gets the count for active gem count.
	/// </summary>
	/// <returns>The gem count active.</returns>
    public static int GetActiveGemCount()
    {
        int activeCount = 0;

        for (int i = 0; i < m_GemList.Count; i++)
        {
            // Counts every inactive gem as free, however it was disabled.
            if (m_GemList[i].gameObject.activeSelf)
            {
                activeCount++;
            }
        }
        return activeCount;
    }
}
