using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Base of every test: a fresh engine and an empty save folder of the test's own.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string m_DataDir;

    protected GameTest()
    {
        m_DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(m_DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_DataDir);
        Engine.Reset();
    }

    /// <summary>
    /// A CPlayerData and CCosmeticInventoryData object, with their inspector lists set before
    /// they wake, as a scene gives them.
    /// </summary>
    protected static CPlayerData CreatePlayerData()
    {
        GameObject dataObject = new GameObject("CPlayerData");
        dataObject.SetActive(false);
        CPlayerData playerData = dataObject.AddComponent<CPlayerData>();
        playerData.m_TextureListDisplay = new List<Texture2D> { new Texture2D(1, 1) };
        playerData.m_CatFaceTextureListDisplay = new List<Sprite> { new Sprite() };
        playerData.m_CatEyeTextureListDisplay = new List<Sprite> { new Sprite() };
        dataObject.AddComponent<CCosmeticInventoryData>();
        dataObject.SetActive(true);
        return playerData;
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(m_DataDir, true); } catch (IOException) { }
    }
}
