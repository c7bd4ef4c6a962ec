using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Petting in the cat room (JOBS.md jobs 2 to 4): swipe to start, grab a starter prop, brush or
/// throw it at the cat; AP and cat levels, heart slots, the EXP table, time-away decay, prop wear.
/// </summary>
public class PettingTests : GameTest
{
    const string m_Prop = "Strawberry(Clone)";

    static CatData Cat { get { return CPlayerData.CatDataList[0]; } }

    /// <summary>Swipe down to start, then take the first starter prop from the box to the cat.</summary>
    static string[] GrabProp()
    {
        return new[] { "wait 1", "touch 200 900", "move 200 600", "release", "wait 1", "touch " + m_Prop, "move CatBody" };
    }

    /// <summary>The held prop rubs the cat's body at brushing speed, count times, gap seconds apart.</summary>
    static string[] Brushes(int count, float gap = 0f)
    {
        List<string> commands = new List<string>();
        for (int i = 0; i < count; i++)
        {
            if (i > 0 && gap > 0f)
                commands.Add("wait " + gap.ToString(System.Globalization.CultureInfo.InvariantCulture));
            commands.Add("collide " + m_Prop + " CatBody 1");
        }
        return commands.ToArray();
    }

    /// <summary>
    /// A past session leaves the starter cat with these values (saved as the app pauses); after
    /// the time away the room starts again and is shown.
    /// </summary>
    static string StartWithSavedCat(int level, int exp, int apLevel = 0, float totalAP = 0f, float currentAP = 0f, double secondsAway = 0)
    {
        Start("cat", "wait 1.5");
        Cat.SetLevel(level);
        Cat.SetTotalEXP(exp);
        Cat.SetAPLevel(apLevel);
        Cat.SetTotalAP(totalAP);
        Cat.SetCurrentAP(currentAP);
        Run("pause");
        double savedTime = Convert.ToDouble(PlayerPrefs.GetString("SavedTime"));
        PlayerPrefs.SetString("SavedTime", (savedTime - secondsAway).ToString());
        return Start("cat", "wait 1", "show");
    }

    /// <summary>How many of the group's icons are shown.</summary>
    static int Shown(string group)
    {
        Transform icons = GameHost.Find(group).transform;
        int shown = 0;
        for (int i = 0; i < icons.childCount; i++)
            shown += icons.GetChild(i).gameObject.activeSelf ? 1 : 0;
        return shown;
    }

    [Fact]
    public void BrushingAndThrowingAPropRaiseTheCatAndItsHeartsAndTheyAreSaved()
    {
        Start("cat", GrabProp());
        Run(Brushes(12));
        string shown = Run("release", "wait 3", "show");
        // 1 AP and 4 EXP per brush and per unit of prop power; the level-up pays 1 + 30 hearts.
        Assert.InRange(Cat.m_TotalAP, 57f, 60f);
        Assert.Contains("CatLevel: Level 1", shown);
        Assert.True(CPlayerData.CoinAmount >= 31);
        Assert.Contains("HeartCount: " + CPlayerData.CoinAmount, shown);

        // Thrown: the released prop hits the cat with its own power, at weight 15.
        float ap = Cat.m_TotalAP;
        Run("collide " + m_Prop + " CatHead 2");
        Assert.True(Cat.m_TotalAP > ap + 10f);

        // A brush with no prop held gains nothing; the cat's body is grabbed and let go.
        ap = Cat.m_TotalAP;
        int exp = Cat.m_Exp;
        CEventManager.QueueEvent(new CEventPlayer_CatBrushed());
        Run("touch 360 640", "move 420 700", "wait 1");
        Assert.False(GameHost.Find("CatDragHandle").GetComponent<Rigidbody>().isKinematic);
        Run("release", "wait 1");
        Assert.Equal(ap, Cat.m_TotalAP);
        Assert.Equal(exp, Cat.m_Exp);
        Assert.Empty(Engine.Errors);

        int hearts = CPlayerData.CoinAmount;
        Run("pause");
        string next = Start("cat", "wait 1", "show");
        Assert.Contains("CatLevel: Level 1", next);
        Assert.Contains("HeartCount: " + hearts, next);
        Assert.Equal(ap, Cat.m_TotalAP);
        Assert.Equal(exp, Cat.m_Exp);
    }

    [Fact]
    public void TheStartBoxTipsOverItsPitchAndKeepsItsYawAndRoll()
    {
        Start("cat", "wait 1");
        Transform box = GameHost.Find("PettingStartBox").transform;
        box.rotation = Quaternion.Euler(0f, 30f, 20f);
        Run("touch 200 900", "move 200 600", "release", "wait 1");
        // What is left once the yaw and the roll are taken off is a turn about x alone.
        Quaternion pitch = Quaternion.Inverse(Quaternion.Euler(0f, 30f, 0f)) * box.rotation * Quaternion.Inverse(Quaternion.Euler(0f, 0f, 20f));
        Assert.True(Mathf.Abs(pitch.x) > 0.5f);
        Assert.InRange(pitch.y, -0.01f, 0.01f);
        Assert.InRange(pitch.z, -0.01f, 0.01f);
    }

    [Fact]
    public void APLevelsUpAtTheListsAmountsAndStopsAtTheHeartSlots()
    {
        // Level 2 has 3 heart slots; two hearts are full (100 + 150) and 191 of the third's 200.
        StartWithSavedCat(level: 2, exp: 112, apLevel: 2, totalAP: 441f, currentAP: 191f);
        Run(GrabProp());
        Run(Brushes(1));
        Assert.Equal(2, Cat.m_APLevel);
        Assert.InRange(Cat.m_CurrentAP, 195.9f, 196.1f);
        Run(Brushes(1));
        Run("wait 3");
        Assert.Equal(3, Cat.m_APLevel);
        Assert.Equal(3, Shown("Hearts"));
        // The AP level-up adds (3 * 3 + 1) * 10 + 10 EXP and pays 3 * 5 + 10 hearts.
        Assert.True(Cat.m_Exp >= 112 + 110);
        Assert.True(CPlayerData.CoinAmount >= 25);

        // All 3 slots are full: brushing feeds EXP only.
        float ap = Cat.m_TotalAP;
        int exp = Cat.m_Exp;
        Run(Brushes(4));
        Assert.Equal(ap, Cat.m_TotalAP);
        Assert.True(Cat.m_Exp > exp);
    }

    [Fact]
    public void ACatLevelUpOpensAHeartSlotAndPaysItsHearts()
    {
        StartWithSavedCat(level: 1, exp: 110);
        Assert.Equal(2, Shown("EmptyHearts"));
        Run(GrabProp());
        Run(Brushes(1));
        string shown = Run("wait 3", "show");
        Assert.Contains("CatLevel: Level 2", shown);
        Assert.Equal(3, Shown("EmptyHearts"));
        Assert.True(CPlayerData.CoinAmount >= 2 + 30);
    }

    // Level n costs n * (30 + ceil(log10(30 n^2))^2) EXP; the cat's level sets its heart slots.
    [Theory]
    [InlineData(33, 0, "0.97", 2)]
    [InlineData(73, 1, "0.50", 2)]
    [InlineData(385, 4, "0.00", 4)]
    [InlineData(1362, 7, "0.50", 5)]
    [InlineData(8800, 18, "1.00", 7)]
    [InlineData(8801, 19, "0.00", 7)]
    public void TheEXPTableGivesTheLevelAndTheLevelTheHeartSlots(int exp, int level, string bar, int slots)
    {
        string shown = StartWithSavedCat(level, exp);
        Assert.Contains("CatLevel: Level " + level + "\n", shown.Replace("\r", ""));
        Assert.Contains("EXPBar: " + bar, shown);
        Assert.Equal(slots, Shown("EmptyHearts"));
    }

    // With 9 cat slots one AP level is lost per 1550 to 1650 s away; the total is rebuilt from the list.
    [Theory]
    [InlineData(1000, 2, 250f)]
    [InlineData(1700, 1, 100f)]
    [InlineData(3400, 0, 0f)]
    public void TimeAwayTakesAPLevelsOnLoad(double secondsAway, int apLevel, float totalAP)
    {
        StartWithSavedCat(level: 2, exp: 112, apLevel: 2, totalAP: 250f, secondsAway: secondsAway);
        Assert.Equal(apLevel, Cat.m_APLevel);
        Assert.Equal(totalAP, Cat.m_TotalAP);
        Assert.Equal(apLevel, Shown("Hearts"));
    }

    [Fact]
    public void AHeldPropWearsDownWhileBrushingAndRecoversAfter()
    {
        Start("cat", GrabProp());
        CProp prop = GameHost.Find(m_Prop).GetComponent<CProp>();
        Run(Brushes(9, 0.5f));
        // 0.15 a second off while brushing: about 4 s.
        float worn = prop.GetPropValueMultiplier();
        Assert.InRange(worn, 0.3f, 0.45f);
        float ap = Cat.m_TotalAP;
        Run(Brushes(1));
        Assert.InRange(Cat.m_TotalAP - ap, 1f + 4f * 0.3f, 1f + 4f * 0.45f);

        // 0.05 a second back once let go, up to the prop's lasting value.
        Run("release", "wait 6");
        Assert.InRange(prop.GetPropValueMultiplier(), worn + 0.25f, worn + 0.35f);
        Run("wait 20");
        Assert.Equal(1f, prop.GetPropValueMultiplier());
    }

    [Fact]
    public void APooledHeartCoinIsHandedOutAndCollectedWithATouch()
    {
        Start("cat", "wait 1.5");
        GameObject coin = PoolingManager.ActivateObject(PoolObjectType.coin, new Vector3(0.5f, 1.2f, 0.5f), Quaternion.identity);
        Assert.NotNull(coin);
        int hearts = CPlayerData.CoinAmount;
        Run("touch GameCoin(Clone)", "release", "wait 1.5");
        Assert.Equal(hearts + 1, CPlayerData.CoinAmount);
        Assert.False(coin.activeSelf);
    }
}
