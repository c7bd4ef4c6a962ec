using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The item box (JOBS.md job 12): browse, drop owned items into the box by tap or swipe, buy with
/// stars, items falling out, clearing; the box kept across a change of scene.
/// </summary>
public class InventoryTests : GameTest
{
    // A swipe down over the lower screen, and drags along the items and along the set buttons.
    static readonly string[] m_SwipeDown = { "touch 360 500", "move 360 300", "release", "wait 0.5" };

    /// <summary>A saved game with these stars and items (set, item, amount); the tutorial done or not.</summary>
    static void SavedPlayer(int stars, bool tutorialDone, params int[] setItemAmount)
    {
        Start("inventoryTest", "wait 1.5");
        CEventManager.QueueEvent(new CEventPlayer_SetGem(stars));
        for (int i = 0; i < setItemAmount.Length; i += 3)
            CPlayerData.InventoryList[setItemAmount[i]].m_ItemList[setItemAmount[i + 1]].AddItemAmount(setItemAmount[i + 2]);
        if (tutorialDone)
            CPlayerData.m_TutorialIndex = 21;
        Run("wait 0.1", "pause");
    }

    static CItem Item(int set, int item)
    {
        return CPlayerData.InventoryList[set].m_ItemList[item];
    }

    /// <summary>The items lying in the box (free bodies named after the item).</summary>
    static GameObject[] InBox(string itemName)
    {
        return Engine.AllLiveObjects.Where(go => go.name == itemName + "(Clone)" && go.GetComponent<CBoxItemLogic>().enabled).ToArray();
    }

    [Fact]
    public void OwnedItemsGoIntoTheBoxByTapOrSwipeAndComeOutAsPropsInTheCatRoom()
    {
        SavedPlayer(50, false, 3, 0, 1);
        string shown = Start("inventoryTest", "wait 1", "tap InventoryManager SearchNextAvailableItem", "wait 0.5", "show");
        Assert.Contains("InvtItemName: Strawberry", shown);
        Assert.Contains("InvtItemAmount: 1", shown);
        Assert.Contains("InvtNewItem: New", shown);

        shown = Run("tap InventoryManager AddItemToBox", "wait 0.5", "show");
        Assert.Single(InBox("Strawberry"));
        Assert.Contains("InvtItemAmount: 0", shown);
        Assert.Contains("InvtBuyPrice: 10", shown);
        Run(m_SwipeDown);
        Assert.Single(InBox("Strawberry"));

        // One more bought with stars, swiped in; the first falls out and is back at hand.
        Run("tap InventoryManager BuyItemWithGem", "wait 0.5");
        Assert.Equal(40, CPlayerData.GemAmount);
        Run(m_SwipeDown);
        Assert.Equal(2, InBox("Strawberry").Length);
        Assert.Contains("InvtItemAmount: 1", Run("put Strawberry(Clone) 0 -3 1", "wait 0.5", "show"));
        Vector3 pose = Assert.Single(InBox("Strawberry")).transform.position;

        // The way out saves the box; the cat room pours it as props, and the box comes back as it lay.
        Run("tap Managers RestartGame", "wait 2");
        Assert.Equal("cat", SceneManager.GetActiveScene().name);
        Assert.True(GameHost.Find("Strawberry(Clone)").GetComponent<CProp>().enabled);
        Assert.Equal(1, Item(3, 0).m_CurrentAmount);
        Assert.Equal(2, Item(3, 0).m_Amount);
        Run("tap Managers GoToInventoryScene", "wait 2");
        Assert.Equal(pose, Assert.Single(InBox("Strawberry")).transform.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheSelectedItemStepsForwardAtItsOwnSlot()
    {
        SavedPlayer(0, true, 0, 2, 1);
        Start("inventoryTest", "wait 1");
        string setName = "InventorySet_GRP_" + CPlayerData.InventoryList[0].m_Name;
        Transform entry = Engine.AllLiveObjects.Single(go => go.name == setName).transform.GetChild(2);
        float slotX = entry.localPosition.x;

        Run("tap InventoryManager SearchNextAvailableItem");
        Assert.Equal(slotX, entry.localPosition.x, 3);
        Run("wait 1");
        Assert.Equal(slotX, entry.localPosition.x, 3);
        Assert.Equal(-0.75f, entry.localPosition.z, 2);
    }

    [Fact]
    public void DropsTakeFromTheItemsAtHandAndFallingOutOrClearingTheBoxGivesThemBack()
    {
        SavedPlayer(0, true, 0, 2, 3);
        Start("inventoryTest", "wait 1", "tap InventoryManager SearchNextAvailableItem", "wait 0.5");
        Run("tap InventoryManager AddItemToBox", "tap InventoryManager AddItemToBox", "wait 0.5");
        Run(m_SwipeDown);
        Assert.Equal(0, Item(0, 2).m_CurrentAmount);
        Assert.Equal(3, Item(0, 2).m_Amount);
        Run("tap InventoryManager AddItemToBox", "wait 0.5");
        Run(m_SwipeDown);
        Assert.Equal(3, InBox("Laser").Length);
        Assert.Equal(3, CPlayerData.BoxItemList.Count);

        // Out above the box, out below it: each is back at hand; inside the range it stays.
        Run("put Laser(Clone) 0 3.1 1", "wait 0.5");
        Run("put Laser(Clone) 0 -1.9 1", "wait 0.5");
        Assert.Equal(2, InBox("Laser").Length);
        Run("put Laser(Clone) 0 -2.1 1", "wait 0.5");
        Assert.Single(InBox("Laser"));
        Assert.Equal(2, Item(0, 2).m_CurrentAmount);
        Assert.Single(CPlayerData.BoxItemList);
        Assert.Single(CPlayerData.BoxItemPhysicsGameObjectList);

        Assert.Contains("InvtItemAmount: 3", Run("tap InventoryManager ClearItemBox", "wait 0.5", "show"));
        Assert.Empty(InBox("Laser"));
        Assert.Empty(CPlayerData.BoxItemList);
        Assert.Empty(CPlayerData.BoxItemPhysicsGameObjectList);
    }

    [Fact]
    public void AnItemCosts10_40_150Or500StarsByRarityAndTooFewStarsOpenThePurchaseScreen()
    {
        SavedPlayer(700, true);
        // Along the kitty set: Feather (common), MiceToy (5, uncommon), CatBasket (7, rare), CatPillow (8, legendary).
        Start("inventoryTest", "wait 1", "tap InventoryManager BuyItemWithGem");
        Run("touch 600 400", "move 200 400", "release", "wait 1", "tap InventoryManager BuyItemWithGem");
        Run("touch 600 400", "move 440 400", "release", "wait 1", "tap InventoryManager BuyItemWithGem");
        Run("touch 600 400", "move 520 400", "release", "wait 1", "tap InventoryManager BuyItemWithGem", "wait 0.5");
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Item(0, 0), Item(0, 5), Item(0, 7), Item(0, 8) }.Select(item => item.m_Amount));
        Assert.Equal(0, CPlayerData.GemAmount);

        string shown = Run("tap InventoryManager BuyItemWithGem", "wait 1", "show");
        Assert.Contains("IAPPack0", shown);
        Assert.Equal(1, Item(0, 8).m_Amount);
    }

    [Fact]
    public void SearchingBackGoesOneLapOverTheSetsAndWrapsToTheLastOwnedItem()
    {
        // Nothing owned: from the third set the search finds nothing and stays.
        SavedPlayer(0, true);
        string[] toThirdSet = { "wait 1", "touch 700 1100", "move 0 1100", "release", "wait 1", "show" };
        Assert.Contains("InvtItemName: Toothbrush", Start("inventoryTest", toThirdSet));
        Assert.Contains("InvtItemName: Toothbrush", Run("tap InventoryManager SearchPreviousAvailableItem", "wait 0.5", "show"));
        Assert.Empty(Engine.Errors);

        // Only the last set's last item owned: back from the third set, past the first, to it.
        Item(15, 8).AddItemAmount(1);
        Run("pause");
        Start("inventoryTest", toThirdSet);
        Assert.Contains("InvtItemName: SuperGenerator", Run("tap InventoryManager SearchPreviousAvailableItem", "wait 0.5", "show"));
    }

    [Fact]
    public void SearchesComeRoundToAnItemOnTheOtherSideInTheCurrentSet()
    {
        // Only the kitty set's Laser (item 2) owned: forward from item 5, back from item 0.
        SavedPlayer(0, true, 0, 2, 1);
        Start("inventoryTest", "wait 1", "touch 600 400", "move 200 400", "release", "wait 1");
        Assert.Contains("InvtItemName: Laser", Run("tap InventoryManager SearchNextAvailableItem", "wait 0.5", "show"));
        Run("touch 200 400", "move 600 400", "release", "wait 1");
        Assert.Contains("InvtItemName: Laser", Run("tap InventoryManager SearchPreviousAvailableItem", "wait 0.5", "show"));
    }

    [Fact]
    public void ASetChosenByItsButtonStaysChosenOnTheNextTouchAndSearch()
    {
        // The fruit set's Strawberry (item 0) and RedApple (item 1) owned, and the kitty set's Laser.
        SavedPlayer(0, true, 0, 2, 1, 3, 0, 1, 3, 1, 1);
        Start("inventoryTest", "wait 1", "tap InvtSetButton3 ChangeInvtSetButton", "wait 0.5", "touch 360 400", "release", "wait 1");
        Assert.Equal(-1500f, GameHost.Find("InvtSetSlider").transform.localPosition.x);
        Assert.Contains("InvtItemName: RedApple", Run("tap InventoryManager SearchNextAvailableItem", "wait 0.5", "show"));
    }
}
