using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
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
        ResetGameStatics();
    }

    /// <summary>
    /// Gives the static fields of the game and the plug-ins (CPlayerData, CEventManager, CGameData,
    /// billing ...) the values a new
    /// process starts with, so that each test, and each new start within a test, begins as a fresh
    /// launch of the app does.
    /// </summary>
    protected static void ResetGameStatics()
    {
        List<Type> types = new List<Type>(typeof(CPlayerData).Assembly.GetTypes());
        types.AddRange(typeof(GameDataEditor.GDEDataManager).Assembly.GetTypes());
        foreach (Type type in types)
        {
            if (type.IsGenericTypeDefinition || type.Name.StartsWith("<"))
                continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
            if (type.TypeInitializer != null)
            {
                // Runs the static initialisers again (reflection's Invoke does not re-run them).
                DynamicMethod rerun = new DynamicMethod("Rerun" + type.Name, null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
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

    /// <summary>
    /// Runs the start program's commands and returns what it printed.
    /// </summary>
    protected static string Run(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands)
                GameHost.Execute(command);
        });
    }

    /// <summary>Starts the scene as the start program does, and runs the commands.</summary>
    protected static string Start(string scene, params string[] commands)
    {
        return Capture(() =>
        {
            ResetGameStatics();
            GameHost.Start(scene);
        }) + Run(commands);
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(m_DataDir, true); } catch (IOException) { }
    }
}
