using UnityEngine;
using System.IO;						// Library used for File Handling (Saving/Loading).
using System.Runtime.Serialization.Formatters.Binary;

//============================================================================================================================
//
// NAME: CSaveLoad.cs
//
// PROGRAM: BelroVex
//
// DESCRIPTION: This script is static class used to save and load into storage, which will still persist within the
// game. What that means, is that if you save something into a specific variable, it will load it within the variable.
// It also does not delete through play between scenes.
// 
//============================================================================================================================

public static class CSaveLoad
{
	//------------------------------------------------------------------------
	//
	// Member Variables:
	//
	//
	
    public static CGameData m_SavedGame = new CGameData();		///< Script stored inside member function.
    /// <summary>
    /// The leading slash is needed because the name is joined to Application.persistentDataPath by
    /// plain concatenation.
    /// </summary>
    const string m_FileName = "/savedGames.gd";					///< The full filepath to save into game.
    
	//------------------------------------------------------------------------
	//
	// Public Member Functions
	//
	//

	/// <summary>
	/// Save this instance.
	/// </summary>
    public static void Save()
    {
        // m_SavedGame is replaced with CGameData.instance first, so that is what gets written.
        m_SavedGame = CGameData.instance;
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites any existing save file.
        FileStream file = File.Create(Application.persistentDataPath + m_FileName);
        bf.Serialize(file, m_SavedGame);
        file.Close();
    }

	/// <summary>
	/// Load this instance.
	/// </summary>
    public static bool Load()
    {
        // With no save file, Load returns false and leaves m_SavedGame untouched.
        if (File.Exists(Application.persistentDataPath + m_FileName))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + m_FileName, FileMode.Open);
            try
            {
                m_SavedGame = (CGameData)bf.Deserialize(file);
            }
            finally
            {
                // The finally block closes the file even when Deserialize throws. The exception
                // still reaches the caller, and true is not returned.
                file.Close();
            }
            return true;
        }
        return false;
    }

	/// <summary>
	/// Delete this instance.
	/// </summary>
    public static void Delete()
    {
        // Does nothing if there is no file, so it can be called repeatedly.
        if (File.Exists(Application.persistentDataPath + m_FileName))
        {
            File.Delete(Application.persistentDataPath + m_FileName);
            Debug.Log("Deleted");
        }
    }
}
