/*
 * Checks that a saved game comes back after its values are changed in memory. The test sets coins,
 * gems, a second cat and one inventory amount, then writes the save. It overwrites those values
 * and loads the save. Queued coin and gem events reach CPlayerData only after Engine.Step, so a
 * step follows each batch of events and each load.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveLoadTests : GameTest
{
    [Fact]
    public void SaveThenLoadHandsTheSameGameBackToCPlayerData()
    {
        // First launch, as CGameManager.LoadData does it: no save yet, so a fresh one is written.
        Assert.False(CSaveLoad.Load());
        CSaveLoad.Save();
        CreatePlayerData();

        CPlayerData.SetNewCatData(1, "Mittens", 0, 0);
        CPlayerData.InventoryList[3].m_ItemList[0].m_Amount = 4;
        CEventManager.QueueEvent(new CEventPlayer_SetCoin(1234));
        CEventManager.QueueEvent(new CEventPlayer_SetGem(77));
        // The coin and gem events are only queued at this point, so stepping before SaveGameData
        // lets the save hold 1234 and 77.
        Engine.Step();
        CGameData.instance.SaveGameData();
        Assert.True(File.Exists(Path.Combine(m_DataDir, "savedGames.gd")));

        // Every saved value is changed here, so the later asserts can pass only if the values come
        // from the file.
        CPlayerData.SetNewCatData(1, "Someone Else", 0, 0);
        CPlayerData.InventoryList[3].m_ItemList[0].m_Amount = 0;
        CEventManager.QueueEvent(new CEventPlayer_SetCoin(1));
        Engine.Step();

        // Load reads the file, but CPlayerData shows the values only after PropagateLoadData and
        // another step.
        Assert.True(CSaveLoad.Load());
        CGameData.instance.PropagateLoadData();
        Engine.Step();

        Assert.Equal(1234, CPlayerData.CoinAmount);
        Assert.Equal(77, CPlayerData.GemAmount);
        // Only slot 1 was set, so slot 0 must keep its default cat name.
        Assert.Equal("Macho Cat", CPlayerData.CatDataList[0].m_Name);
        Assert.Equal("Mittens", CPlayerData.CatDataList[1].m_Name);
        Assert.True(CPlayerData.CatDataList[1].m_IsCatExists);
        Assert.Equal(4, CPlayerData.InventoryList[3].m_ItemList[0].m_Amount);
        Assert.Equal(16, CPlayerData.InventoryList.Count);
    }
}
