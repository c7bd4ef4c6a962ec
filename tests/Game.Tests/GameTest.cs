using System;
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

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(m_DataDir, true); } catch (IOException) { }
    }
}
