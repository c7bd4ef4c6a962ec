/*
 * Builds the player data objects as a scene would and checks the loaded catalogue. It covers the
 * sixteen item sets in order, the 164 items whose set and item indexes match their positions,
 * rarities from 1 to 4, and the cosmetic lists with an empty record at index 0. It also checks how
 * records whose keys are absent from the data behave when cloned and reset.
 */
using System.Collections.Generic;
using GameDataEditor;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void CPlayerDataBuildsTheShippedCatalogue()
    {
        CreatePlayerData();

        List<CInventory> sets = CPlayerData.InventoryList;
        Assert.Equal(new[] { "KittySet", "BallSet", "BathroomSet", "FruitSet", "VegeSet", "GemstoneSet",
            "ElectronicSet", "XmasSet", "CowSet", "ChickenSet", "MoneySet", "JapanSet", "GamerSet", "SpaceSet",
            "InfinityStoneSet", "BatterySet" }, sets.ConvertAll(set => set.m_Name));
        Assert.True(sets[3].m_ItemList.Count >= 3);
        Assert.Equal("Strawberry", sets[3].m_ItemList[0].m_Name);
        Assert.Equal("9V", sets[15].m_ItemList[0].m_Name);

        int itemCount = 0;
        // The array has five cells so that rarities 1 to 4 index it directly; cell 0 stays unused.
        int[] rarityCount = new int[5];
        for (int i = 0; i < sets.Count; i++)
        {
            for (int j = 0; j < sets[i].m_ItemList.Count; j++)
            {
                CItem item = sets[i].m_ItemList[j];
                Assert.Equal(i, item.m_InventoryIndex);
                Assert.Equal(j, item.m_ItemIndex);
                // Checked before the increment below, so a rarity outside 1 to 4 fails as an
                // assertion and not as an index error.
                Assert.InRange(item.m_Rarity, 1, 4);
                rarityCount[item.m_Rarity]++;
                itemCount++;
            }
        }
        Assert.Equal(164, itemCount);
        // Enough for a slot-machine stock (6 common, up to 4 uncommon, 1 rare or legendary).
        Assert.True(rarityCount[1] >= 6 && rarityCount[2] >= 4 && rarityCount[3] >= 1 && rarityCount[4] >= 1);
    }

    [Fact]
    public void CosmeticListsHoldEveryRecordAfterTheEmptySlot()
    {
        CreatePlayerData();

        Assert.Equal(15, CCosmeticInventoryData.m_CosmeticHeadList.Count);
        Assert.Equal(13, CCosmeticInventoryData.m_CosmeticFaceList.Count);
        Assert.Equal(13, CCosmeticInventoryData.m_CosmeticBodyList.Count);
        // Index 0 holds a record with an empty name, so the named cosmetics start at index 1 and
        // each list's count includes that record.
        Assert.Equal(string.Empty, CCosmeticInventoryData.m_CosmeticHeadList[0].m_Name);
        Assert.Equal("WatermelonHelmet", CCosmeticInventoryData.m_CosmeticHeadList[1].m_Name);
        Assert.Equal("BoxHead2", CCosmeticInventoryData.m_CosmeticHeadList[14].m_Name);
        Assert.Equal("Sunglasses", CCosmeticInventoryData.m_CosmeticFaceList[1].m_Name);
        Assert.Equal("CatNeckBelt", CCosmeticInventoryData.m_CosmeticBodyList[1].m_Name);
        // The positions DailyRewardScreen.AddCosmetic hands out.
        Assert.Equal("VR", CCosmeticInventoryData.m_CosmeticFaceList[12].m_Name);
        Assert.Equal("HeadPhone", CCosmeticInventoryData.m_CosmeticHeadList[12].m_Name);
        Assert.Equal("VRSuit", CCosmeticInventoryData.m_CosmeticBodyList[12].m_Name);
    }

    [Fact]
    public void RecordsHoldingNoListCloneAndResetWithNoList()
    {
        CreatePlayerData();
        // Keys the data file does not hold: neither the file nor a saved value gives them a list.
        GDEInventoryData inventory = new GDEInventoryData("NoSuchInventory");
        GDECosmeticHeadInventoryData heads = new GDECosmeticHeadInventoryData("NoSuchHeadInventory");

        // Without a list, a shallow clone keeps the null, while a deep clone makes a new empty
        // list. ResetAll leaves the list null because there is no value to restore.
        Assert.Null(inventory.ShallowClone().ItemList);
        Assert.Empty(inventory.DeepClone().ItemList);
        Assert.Null(heads.ShallowClone().CosmeticHeadList);
        Assert.Empty(heads.DeepClone().CosmeticHeadList);
        inventory.ResetAll();
        heads.ResetAll();
        Assert.Null(inventory.ItemList);
        Assert.Null(heads.CosmeticHeadList);
    }
}
