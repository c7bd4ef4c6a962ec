using UnityEngine;
using Xunit;

/// <summary>
/// The wardrobe (scene `cosmetic`, JOBS.md jobs 13 and 14): browse, buy, equip and wear; the
/// cosmetics a complete item set unlocks.
/// </summary>
public class CosmeticTests : GameTest
{
    const int m_MoneySet = 10, m_JapanSet = 11;

    /// <summary>
    /// A returning player's save, as a past session leaves it (saved as the app pauses): the
    /// tutorial finished, these hearts and stars, and every item of the given sets owned.
    /// </summary>
    static void SaveReturningPlayer(int hearts, int stars, params int[] completeSets)
    {
        Start("cat", "wait 2");
        CPlayerData.m_TutorialIndex = 21;
        CEventManager.QueueEvent(new CEventPlayer_SetCoin(hearts));
        CEventManager.QueueEvent(new CEventPlayer_SetGem(stars));
        foreach (int set in completeSets)
            Own(set, CPlayerData.InventoryList[set].m_ItemList.Count);
        Run("wait 0.1", "pause");
    }

    /// <summary>The first count items of the set are owned.</summary>
    static void Own(int set, int count)
    {
        for (int i = 0; i < count; i++)
            CPlayerData.InventoryList[set].m_ItemList[i].m_Amount = 1;
    }

    [Fact]
    public void BoughtAndEquippedHatIsSavedAndWornByTheCatInTheRoom()
    {
        SaveReturningPlayer(1000, 10);
        CPlayerData.SetNewCatData(1, "Mittens", 0, 0);
        Run("pause");
        string shown = Start("cosmetic", "wait 1.5", "tap Wardrobe CustomizeHeadMode", "wait 0.2",
            "tap Wardrobe CycleCosmetic 1", "tap Wardrobe CycleCosmetic 1", "wait 0.2", "show");
        Assert.Contains("WardrobeName: Afro", shown);
        Assert.Contains("WardrobeHeadHeartCost: 1000", shown);
        Assert.Contains("WardrobeHeadStarCost: 50", shown);
        Assert.DoesNotContain("WardrobeHeadEquip", shown);

        // Too few stars: the purchase screen is asked for and nothing is bought.
        Assert.Contains("IAPPack0: starpack01", Run("tap Wardrobe BuyItem true", "wait 1", "show"));
        Assert.False(CCosmeticInventoryData.m_CosmeticHeadList[2].m_HasItem);
        Run("tap IAPScreen CloseScreen", "wait 1");

        shown = Run("tap Wardrobe BuyItem false", "wait 0.5", "show");
        Assert.Contains("Equip head", shown);
        Assert.Contains("HeartCount: 0", shown);
        Assert.Contains("WardrobeHeadEquip: Equip", shown);
        Assert.DoesNotContain("WardrobeHeadHeartCost", shown);
        Assert.True(CCosmeticInventoryData.m_CosmeticHeadList[2].m_HasItem);
        Assert.Equal(2, CPlayerData.CatDataList[0].m_CurrentHeadCosmeticIndex);

        // Too few hearts for the sunglasses: the watch-ad screen is asked for.
        shown = Run("tap Wardrobe ExitCusomizeMode", "wait 0.5", "tap Wardrobe CustomizeFaceMode", "wait 0.2",
            "tap Wardrobe CycleCosmetic 1", "tap Wardrobe BuyItem false", "wait 1", "show");
        Assert.Contains("WatchAdCaption: Watch ad", shown);
        Assert.False(CCosmeticInventoryData.m_CosmeticFaceList[1].m_HasItem);

        // The other cat to dress: she wears nothing yet.
        shown = Run("tap WatchAdScreen CloseScreen", "tap Wardrobe ExitCusomizeMode", "wait 0.5", "tap WardrobeCat1 SwapCat", "wait 0.5",
            "tap Wardrobe CustomizeHeadMode", "wait 0.2", "show");
        Assert.Contains("WardrobeName: None", shown);
        Assert.Equal(1, CPlayerData.m_CurrentCatObject.GetComponent<CatCosmeticSpawner>().m_CatIndex);

        // Back in the room, the loaded save puts the hat on the starter cat's own bones.
        shown = Run("tap Wardrobe ExitCusomizeMode", "wait 1", "tap Managers RestartGame", "wait 2", "show");
        Assert.Contains("Load save data", shown);
        Assert.Contains("CatName: Macho Cat", shown);
        Assert.True(CCosmeticInventoryData.m_CosmeticHeadList[2].m_HasItem);
        Transform[] bones = GameHost.Find("Afro(Clone)").transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().bones;
        Assert.Equal(new[] { "CatBody", "CatHead" }, System.Array.ConvertAll(bones, bone => bone.name));
        Assert.All(bones, bone => Assert.Same(CPlayerData.m_CurrentCatObject.transform, bone.root));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachVisitUnlocksTheFirstCosmeticWhoseSetIsComplete()
    {
        // Money set complete (the crown), Japan set one short of its 7 (the ninja mask).
        SaveReturningPlayer(0, 0, m_MoneySet);
        Own(m_JapanSet, 6);
        Run("pause");

        string shown = Start("cosmetic", "wait 1.5", "show");
        Assert.Contains("Unlock Crown", shown);
        Assert.Contains("WardrobeUnlockedCondition: Collect every item of the Money Set", shown);
        Assert.True(CCosmeticInventoryData.m_CosmeticHeadList[8].m_HasItem);
        Assert.Equal(8, CPlayerData.CatDataList[0].m_CurrentHeadCosmeticIndex);
        shown = Run("tap Wardrobe ExitCusomizeMode", "wait 0.5", "tap Wardrobe CustomizeFaceMode", "wait 0.2",
            "tap Wardrobe CycleCosmetic -1", "tap Wardrobe CycleCosmetic -1", "tap Wardrobe CycleCosmetic -1", "wait 0.2", "show");
        Assert.Contains("WardrobeName: NinjaMask", shown);
        Assert.Contains("WardrobeUnlockCondition: Collect every item of the Japan Set (6/7)", shown);
        Assert.DoesNotContain("WardrobeFaceEquip", shown);

        // The Japan set completed: the next visit unlocks the mask, and the crown stays on.
        Own(m_JapanSet, 7);
        shown = Run("tap Wardrobe ExitCusomizeMode", "wait 0.5", "tap Managers RestartGame", "wait 2",
            "tap Managers GoToCosmeticScene", "wait 2", "show");
        Assert.Contains("Unlock NinjaMask", shown);
        Assert.Contains("WardrobeUnlockedCondition: Collect every item of the Japan Set", shown);
        Assert.True(CCosmeticInventoryData.m_CosmeticFaceList[10].m_HasItem);
        Assert.Equal(10, CPlayerData.CatDataList[0].m_CurrentFaceCosmeticIndex);
        Assert.Equal(8, CPlayerData.CatDataList[0].m_CurrentHeadCosmeticIndex);

        // Nothing left to unlock: the next visit shows no banner.
        shown = Run("tap Managers RestartGame", "wait 2", "tap Managers GoToCosmeticScene", "wait 2", "show");
        Assert.DoesNotContain("Unlock ", shown);
        Assert.DoesNotContain("WardrobeUnlockedCondition", shown);
    }
}
