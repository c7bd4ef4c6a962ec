using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The slot-machine shop (JOBS.md job 11): roll, stop and collect an item from the stock of 10;
/// the stock draw by rarity, the rising roll cost, the sold-out sign and the 3-minute restock,
/// and the shop kept across a scene change.
/// </summary>
public class ShopTests : GameTest
{
    static readonly string[] m_Roll = { "tap SlotMachine RollSlotMachine", "wait 1", "tap SlotMachine RollSlotMachine", "wait 1" };
    static readonly string[] m_Collect = { "tap SlotMachine RollSlotMachine", "wait 0.5" };

    /// <summary>A saved game with these hearts and no stock yet (the first start writes it).</summary>
    static void SavedPlayer(int hearts)
    {
        Start("cat_slot", "wait 1.5");
        CEventManager.QueueEvent(new CEventPlayer_SetCoin(hearts));
        Run("wait 0.1", "pause");
    }

    static List<CItem> Owned()
    {
        return CPlayerData.InventoryList.SelectMany(set => set.m_ItemList).Where(item => item.m_Amount > 0).ToList();
    }

    static List<string> Stock()
    {
        return CPlayerData.ShopItemList.Select(item => item.m_Name).ToList();
    }

    [Fact]
    public void ARollWinsAnItemOfTheStockAndTheShopIsKeptAcrossAChangeOfScene()
    {
        SavedPlayer(1000);
        Assert.Contains("SlotRollCost: 100", Start("cat_slot", "wait 1", "show"));
        List<string> stock = Stock();
        Assert.Equal(10, stock.Count);

        Assert.Contains("SlotTapStop: Tap to stop", Run("tap SlotMachine RollSlotMachine", "wait 1", "show"));
        string shown = Run("tap SlotMachine RollSlotMachine", "wait 1", "show");
        CItem won = Assert.Single(Owned());
        Assert.Contains(won.m_Name, stock);
        Assert.Contains("SlotItemName: " + won.m_Name, shown);
        Assert.Contains("HeartCount: 900", shown);
        Assert.Equal(stock.Where(name => name != won.m_Name), Stock());

        shown = Run(m_Collect.Concat(new[] { "show" }).ToArray());
        Assert.Contains("SlotRollCost: 300", shown);
        Assert.DoesNotContain("SlotItemName", shown);

        // The way out saves; a later start (a new process) loads the item, the hearts and the shop.
        Assert.Contains("Save game", Run("tap Managers RestartGame", "wait 2"));
        stock = Stock();
        shown = Start("cat_slot", "wait 1", "show");
        Assert.Equal(won.m_Name, Assert.Single(Owned()).m_Name);
        Assert.Contains("HeartCount: 900", shown);
        Assert.Contains("SlotRollCost: 300", shown);
        Assert.Equal(stock, Stock());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StockItemsWithoutAModelLeaveNoSlotBehindWhenTheStripIsRebuilt()
    {
        SavedPlayer(1000);
        Start("cat_slot", "wait 1");
        // Two items of the stock have no model (no prefab under Resources/Item).
        for (int i = 1; i <= 2; i++)
        {
            CItem item = CPlayerData.ShopItemList[i];
            CPlayerData.ShopItemList[i] = new CItem
            {
                m_Name = "NoModel" + i, m_InventoryIndex = item.m_InventoryIndex, m_ItemIndex = item.m_ItemIndex, m_Rarity = item.m_Rarity
            };
        }
        for (int roll = 0; roll < 2; roll++)
        {
            Run(m_Roll);
            Run(m_Collect);
        }
        Assert.Equal(CPlayerData.ShopItemList.Count + 3, GameHost.Find("SlotFrame/SlotStrip").transform.childCount);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachRollCosts200MoreUntilTheStockSellsOutAndTheRestockAfter3MinutesStartsAgain()
    {
        SavedPlayer(8150);
        Start("cat_slot", "wait 1");
        for (int roll = 0; roll < 9; roll++)
        {
            Assert.Contains("SlotRollCost: " + (100 + 200 * roll), Run("show"));
            Run(m_Roll);
            Run(m_Collect);
        }
        Assert.Equal(50, CPlayerData.CoinAmount);
        Assert.Equal(9, Owned().Count);
        Assert.Single(CPlayerData.ShopItemList);
        Assert.Contains("SlotSoldOut: Sold out", Run("show"));
        Assert.DoesNotContain("SlotTapStop", Run("tap SlotMachine RollSlotMachine", "wait 1", "show"));

        // Three minutes later the next visit draws a new stock of 10 and the cost starts again;
        // 50 hearts are too few, so the watch-ad screen opens instead of a roll.
        Run("pause");
        double savedTime = Convert.ToDouble(PlayerPrefs.GetString("SavedTime"));
        PlayerPrefs.SetString("SavedTime", (savedTime - 181).ToString());
        Assert.Contains("SlotRollCost: 100", Start("cat_slot", "wait 1", "show"));
        Assert.Equal(10, CPlayerData.ShopItemList.Count);
        string shown = Run("tap SlotMachine RollSlotMachine", "wait 1", "show");
        Assert.Contains("WatchAdCaption", shown);
        Assert.DoesNotContain("SlotTapStop", shown);
        Assert.Equal(50, CPlayerData.CoinAmount);
    }

    [Fact]
    public void TheStockHolds6Commons3UncommonsAndOneRolledAsUncommonRareOrLegendary()
    {
        SavedPlayer(0);
        Dictionary<int, int> lastSlot = new Dictionary<int, int> { { 2, 0 }, { 3, 0 }, { 4, 0 } };
        const int stocks = 40;
        for (int seed = 1; seed <= stocks; seed++)
        {
            Start("cat_slot");
            UnityEngine.Random.InitState(seed);
            Run("wait 0.5");
            List<CItem> stock = CPlayerData.ShopItemList;
            Assert.Equal(10, stock.Select(item => item.m_Name).Distinct().Count());
            Assert.Equal(6, stock.Count(item => item.m_Rarity == 1));
            int uncommons = stock.Count(item => item.m_Rarity == 2);
            Assert.InRange(uncommons, 3, 4);
            int last = uncommons == 4 ? 2 : stock.Single(item => item.m_Rarity > 2).m_Rarity;
            lastSlot[last]++;
        }
        // 30% uncommon, 65% rare, 5% legendary.
        Assert.InRange(lastSlot[2], 5, 20);
        Assert.InRange(lastSlot[3], 18, 35);
        Assert.InRange(lastSlot[4], 0, 6);
    }
}
