/*
 * Covers the rewarded-ad screen and the in-app purchase screen. A new player cannot open the
 * purchase screen, so StartReturningPlayer saves a finished tutorial and starts the cat scene
 * again before the screen is used. Purchases fail unless Billing.SucceedPurchasesForTests is set,
 * and the test sets it again after its later Start before it tries the bundle a second time. A
 * successful cosmetic bundle stores m_UnlockCode in CPlayerData.UnlockAllCosmetic, which survives
 * a save and a restart and makes the wardrobe own every cosmetic.
 */
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using Xunit;

public class PurchaseTests : GameTest
{
    /// <summary>
    /// The value UnlockAllCosmetic is expected to hold after the cosmetic bundle is bought; it is
    /// compared only as a whole string.
    /// </summary>
    const string m_UnlockCode = "91M208CH30Oc10AT61G231M3";

    [Fact]
    public void WatchingAnAdShowsTheThankYouGroupAndGrantsNothing()
    {
        Assert.Contains("WatchAdCaption: Watch ad", Start("cat", "wait 2", "tap Managers OpenWatchAdScreen", "wait 0.5", "show"));

        // While the ad plays, the thanks text is not shown yet.
        string playing = Run("tap WatchAdScreen WatchAdButton", "wait 1", "show");
        Assert.Contains("Appodeal: rewarded video shown", playing);
        Assert.DoesNotContain("WatchAdThanks", playing);

        // Another 1.5 s lets the ad finish; the thanks replace the caption, and no hearts or stars
        // are paid.
        string finished = Run("wait 1.5", "show");
        Assert.Contains("WatchAdThanks: Thank you", finished);
        Assert.DoesNotContain("WatchAdCaption", finished);
        Assert.Contains("HeartCount: 0", finished);
        Assert.Contains("StarCount: 0", finished);

        // Closing hides the screen, so its close button no longer prints.
        Assert.DoesNotContain("WatchAdClose", Run("tap WatchAdScreen CloseScreen", "wait 1", "show"));
    }

    [Fact]
    public void ANewPlayerCannotOpenThePurchaseScreen()
    {
        Assert.DoesNotContain("IAPPack0", Start("cat", "wait 2", "tap Managers OpenIAPScreen", "wait 1", "show"));
    }

    [Fact]
    public void PurchasesRefusedByBillingChangeNothing()
    {
        Assert.Contains("IAPPack0: starpack01", StartReturningPlayer());
        int stars = CPlayerData.GemAmount;

        List<string> taps = new List<string>();
        // Taps all nine packs, indexes 0 to 8. With billing failing, each purchase is refused, no
        // badge shows and the three unlock fields stay null.
        for (int i = 0; i < 9; i++)
            taps.Add("tap IAPScreen BuyStarPack " + i);
        taps.Add("wait 0.5");
        taps.Add("show");
        string shown = Run(taps.ToArray());

        Assert.Contains("Billing: starpack01 FAILED", shown);
        Assert.Contains("Billing: machocatbundle FAILED", shown);
        Assert.DoesNotContain("IAPBought", shown);
        Assert.Equal(stars, CPlayerData.GemAmount);
        Assert.Null(CPlayerData.UnlockAllCosmetic);
        Assert.Null(CPlayerData.UnlockAllItem);
        Assert.Null(CPlayerData.UnlockAllCosmeticItem);
        Assert.DoesNotContain("IAPPack0", Run("tap IAPScreen CloseScreen", "wait 1", "show"));
    }

    [Fact]
    public void PaidStarPackAddsStarsAndCosmeticBundleUnlocksEveryCosmeticOnce()
    {
        StartReturningPlayer();
        Billing.SucceedPurchasesForTests = true;
        int stars = CPlayerData.GemAmount;

        Run("tap IAPScreen BuyStarPack 0", "wait 0.1");
        // Pack 0 adds 23100 stars to whatever the player already had.
        Assert.Equal(stars + 23100, CPlayerData.GemAmount);

        string shown = Run("tap IAPScreen BuyStarPack 6", "wait 0.1", "show");
        Assert.Equal(m_UnlockCode, CPlayerData.UnlockAllCosmetic);
        Assert.Contains("IAPBoughtCosmetic: Bought", shown);
        // Only the cosmetic badge shows; the badge for buying everything stays absent.
        Assert.DoesNotContain("IAPBoughtAll", shown);
        Run("pause");

        // The next start loads the code: the badge shows and the bundle is not sold again.
        Assert.Contains("IAPBoughtCosmetic: Bought", Start("cat", "wait 2", "tap Managers OpenIAPScreen", "wait 1", "show"));
        Assert.Equal(m_UnlockCode, CPlayerData.UnlockAllCosmetic);
        Billing.SucceedPurchasesForTests = true;
        // With the code loaded, tapping pack 6 again never reaches billing, so nothing starting
        // with "Billing:" is printed.
        Assert.DoesNotContain("Billing:", Run("tap IAPScreen BuyStarPack 6", "wait 0.1"));

        // The wardrobe honours the code: every head, face and body is owned.
        Assert.Contains(CCosmeticInventoryData.m_CosmeticHeadList, cosmetic => !cosmetic.m_HasItem);
        // Before the wardrobe loads, at least one head is not owned; after it loads with the code,
        // every head, face and body is owned.
        Start("cosmetic", "wait 1.5");
        Assert.All(CCosmeticInventoryData.m_CosmeticHeadList, cosmetic => Assert.True(cosmetic.m_HasItem));
        Assert.All(CCosmeticInventoryData.m_CosmeticFaceList, cosmetic => Assert.True(cosmetic.m_HasItem));
        Assert.All(CCosmeticInventoryData.m_CosmeticBodyList, cosmetic => Assert.True(cosmetic.m_HasItem));
    }

    /// <summary>
    /// A returning player, whose save has a finished tutorial, opens the purchase screen from the
    /// shop button; returns what was printed.
    /// </summary>
    static string StartReturningPlayer()
    {
        Start("cat", "wait 2");
        // Index 21 is the value these tests use for a finished tutorial; the pause writes it to
        // the save so the next Start loads it.
        CPlayerData.m_TutorialIndex = 21;
        Run("pause");
        return Start("cat", "wait 2", "tap Managers OpenIAPScreen", "wait 1", "show");
    }
}
