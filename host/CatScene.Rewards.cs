/*
 * Builds the cat room's timed rewards and pop-ups and wires each script's fields. Most screens
 * follow one pattern: a script object on m_Canvas, an inactive screen group, and a scale child
 * carrying an open clip that the script's m_ScaleGrpAnim drives. Both reward timers share
 * Scenes.m_HeartSpawner. BuildRandomEvents also places the cat frame under the rooms from
 * BuildGameMode, so the game mode must exist before BuildRewards runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cat scene's timed rewards and pop-ups: the daily reward (timer, 16-day calendar, prize
/// screen), the bonus chest, the random-event pop-up with its events, the cross-promotion pop-up
/// and the screenshot. Captions are placeholders; art is blank.
/// </summary>
public static partial class CatScene
{
    /// <summary>The random-event indices the scripts handle (CRandomEvent.OnEnable: 0 to 8).</summary>
    const int m_RandomEventCount = 9;

    /// <summary>
    /// Fixed order. Only BuildRandomEvents needs m_GameMode, for the room parent.
    /// </summary>
    static partial void BuildRewards()
    {
        BuildDailyReward();
        BuildDailyRewardPrize();
        BuildBonusChest();
        BuildRandomEvents();
        BuildCrossPromotion();
        BuildScreenshot();
    }

    static void BuildDailyReward()
    {
        // The timer and its child images are active. m_TextObject is the very object holding
        // m_TimerText.
        DailyRewardTimer timer = global::Build.Add<DailyRewardTimer>("DailyRewardTimer", m_Canvas);
        timer.m_HeartSpawner = Scenes.m_HeartSpawner;
        timer.m_TimerText = global::Build.Text("DailyRewardTimerText", timer.gameObject);
        timer.m_TextObject = timer.m_TimerText.gameObject;
        timer.m_TextBG = global::Build.Image("DailyRewardTimerBG", timer.gameObject).gameObject;
        timer.m_ImageObject = global::Build.Image("DailyRewardIcon", timer.gameObject).gameObject;
        timer.m_ClaimRewardImageGrp = global::Build.Image("DailyRewardReadyImage", timer.gameObject).gameObject;

        DailyRewardScreen screen = global::Build.Add<DailyRewardScreen>("DailyRewardScreen", m_Canvas);
        // The background and screen group start hidden. The scale child and its texts show when
        // the group is activated.
        screen.m_BG = global::Build.Image("DailyRewardBG", screen.gameObject, false).gameObject;
        screen.m_ScreenGrp = global::Build.Obj("DailyRewardScreenGrp", screen.gameObject, false);
        GameObject scale = global::Build.Obj("DailyRewardScale", screen.m_ScreenGrp);
        screen.m_ScaleGrpAnim = global::Build.Anim(scale, "IAP_Open");
        screen.m_TextDescription = global::Build.Text("DailyRewardDescription", scale, "Daily reward").gameObject;
        screen.m_TextDescriptionCollectedAll = global::Build.Text("DailyRewardCollectedAll", scale, "All daily rewards collected").gameObject;
        screen.m_CollectBtn = global::Build.Text("DailyRewardCollectButton", scale, "Collect").gameObject;
        screen.m_CloseBtn = global::Build.Text("DailyRewardCloseButton", scale, "Close").gameObject;

        GameObject calendar = global::Build.Obj("DailyRewardCalendar", scale);
        // Days run 1 to 16, and m_Index is the day number, not a zero-based index. For example,
        // the fifth box is DailyRewardDay5 with m_Index 5.
        for (int day = 1; day <= 16; day++)
        {
            DailyRewardItemBox box = global::Build.Add<DailyRewardItemBox>("DailyRewardDay" + day, calendar);
            box.m_Index = day;
            box.m_DayText = global::Build.Text("DailyRewardDay" + day + "Text", box.gameObject);
            box.m_HighlightBG = global::Build.Image("DailyRewardDay" + day + "Today", box.gameObject).gameObject;
            box.m_CompletedBG = global::Build.Image("DailyRewardDay" + day + "Completed", box.gameObject).gameObject;
            box.NotYetBG = global::Build.Image("DailyRewardDay" + day + "NotYet", box.gameObject).gameObject;
            box.m_DoneImage = global::Build.Image("DailyRewardDay" + day + "Done", box.gameObject).gameObject;
        }
    }

    /// <summary>The collected-prize screen: its lists are indexed by prize type 1..5 and cosmetic group 1..3.</summary>
    static void BuildDailyRewardPrize()
    {
        DailyRewardPrizeDisplayScreen prize = global::Build.Add<DailyRewardPrizeDisplayScreen>("DailyRewardPrize", m_Canvas);
        prize.m_ScreenGrp = global::Build.Obj("DailyRewardPrizeScreenGrp", prize.gameObject, false);
        // The particle sits inside the inactive screen group, so it only exists on screen when the
        // group is shown.
        prize.m_OpenScreenParticle = global::Build.Add<ParticleSystem>("DailyRewardPrizeParticle", prize.m_ScreenGrp);
        GameObject scale = global::Build.Obj("DailyRewardPrizeScale", prize.m_ScreenGrp);
        prize.m_ScaleGrpAnim = global::Build.Anim(scale, "RandomEventScreenOpen");
        global::Build.Text("DailyRewardPrizeClose", scale, "Close");

        // The heart and star groups are built here so their texts can hang under them. They are
        // then reused as list entries 1 and 2 below.
        GameObject heart = global::Build.Obj("PrizeHeart", scale, false);
        prize.m_HeartText = global::Build.Text("PrizeHeartText", heart);
        GameObject star = global::Build.Obj("PrizeStar", scale, false);
        prize.m_StarText = global::Build.Text("PrizeStarText", star);
        prize.m_RareItemGrp = global::Build.Obj("PrizeRareItem", scale, false);
        prize.m_LegendaryItemGrp = global::Build.Obj("PrizeLegendaryItem", scale, false);
        prize.m_CosmeticItemGrp = global::Build.Obj("PrizeCosmetic", scale, false);
        // Index equals prize type. 0 is the empty entry, then 1 heart, 2 star, 3 rare, 4 legendary
        // and 5 cosmetic. For example, type 2 selects PrizeStar.
        prize.m_PrizeItemGrp = new List<GameObject>
        {
            global::Build.Obj("PrizeNone", scale, false),
            heart, star, prize.m_RareItemGrp, prize.m_LegendaryItemGrp, prize.m_CosmeticItemGrp
        };
        // The cosmetics DailyRewardScreen.AddCosmetic unlocks: group 1 face, 2 head, 3 body.
        prize.m_CosmeticItemList = new List<GameObject>
        {
            global::Build.Obj("PrizeCosmeticNone", prize.m_CosmeticItemGrp, false),
            global::Build.Obj("PrizeCosmeticVR", prize.m_CosmeticItemGrp, false),
            global::Build.Obj("PrizeCosmeticHeadPhone", prize.m_CosmeticItemGrp, false),
            global::Build.Obj("PrizeCosmeticVRSuit", prize.m_CosmeticItemGrp, false)
        };
    }

    static void BuildBonusChest()
    {
        // Wired like the daily reward timer, with an extra particle system for when an item is
        // obtained.
        BonusChestTimer chest = global::Build.Add<BonusChestTimer>("BonusChestTimer", m_Canvas);
        chest.m_HeartSpawner = Scenes.m_HeartSpawner;
        chest.m_TimerText = global::Build.Text("BonusChestTimerText", chest.gameObject);
        chest.m_TextObject = chest.m_TimerText.gameObject;
        chest.m_TextBG = global::Build.Image("BonusChestTimerBG", chest.gameObject).gameObject;
        chest.m_ImageObject = global::Build.Image("BonusChestIcon", chest.gameObject).gameObject;
        chest.m_ClaimRewardImageGrp = global::Build.Image("BonusChestReadyImage", chest.gameObject).gameObject;
        chest.m_ItemObtainedFX = global::Build.Add<ParticleSystem>("BonusChestFX", chest.gameObject);

        // The reward screen is a direct, active child of the canvas, not of the chest timer.
        chest.m_ChestRewardScreen = global::Build.Obj("BonusChestScreen", m_Canvas);
        Image fade = global::Build.Image("BonusChestFade", chest.m_ChestRewardScreen);
        // FadingControl is added to the fade image's own object, and its m_Image points back at
        // that same Image.
        chest.m_ChestFadeControl = fade.gameObject.AddComponent<FadingControl>();
        chest.m_ChestFadeControl.m_Image = fade;
        // As the later sibling under the canvas, the chest draws over the fade.
        global::Build.Image("BonusChest", chest.m_ChestRewardScreen);
    }

    /// <summary>
    /// The random-event pop-up, parked off screen by its script, with one CRandomEvent per index
    /// (list order is priority). The chances are inspector values that src does not give: every
    /// event starts at 0 and grows by 10 on the player actions its index listens to.
    /// </summary>
    static void BuildRandomEvents()
    {
        RandomEventScreen screen = global::Build.Add<RandomEventScreen>("RandomEventScreen", m_Canvas);
        // The group starts inactive and holds the background, the close button and the particle.
        screen.m_ScreenGrp = global::Build.Obj("RandomEventScreenGrp", screen.gameObject, false);
        global::Build.Image("RandomEventBG", screen.m_ScreenGrp);
        global::Build.Text("RandomEventClose", screen.m_ScreenGrp, "Close");
        screen.m_Particle = global::Build.Add<ParticleSystem>("RandomEventParticle", screen.m_ScreenGrp);
        // The events stay active (their chances grow while the pop-up is closed); each shows its
        // first child when picked.
        GameObject scale = global::Build.Obj("RandomEventScale", screen.gameObject);
        screen.m_ScaleGrpAnim = global::Build.Anim(scale, "RandomEventScreenOpen");

        // captions[i] is read for i up to m_RandomEventCount − 1. This array must hold at least
        // that many entries, or the loop throws out of range.
        string[] captions =
        {
            "Box upgrade", "Free stars", "Star pack offer", "Adopt a kitten", "Discounted item",
            "Free hearts", "Rate the game", "Feedback and wish box", "Watch an ad"
        };
        // Events are added in index order, so index 0 comes first in the list.
        screen.m_EventList = new List<CRandomEvent>();
        for (int i = 0; i < m_RandomEventCount; i++)
        {
            CRandomEvent randomEvent = global::Build.Add<CRandomEvent>("RandomEvent" + i, scale);
            randomEvent.m_EventIndex = i;
            randomEvent.m_EventName = captions[i];
            randomEvent.m_BaseChance = 0;
            randomEvent.m_AddChance = 10;
            randomEvent.m_EventTriggerChance = 0;
            randomEvent.m_RandomEventScreenMain = screen;
            // Content is created before anything else under the event, so it is the event's first
            // child. The caption and any extra parts go inside it and stay hidden until it is
            // shown.
            GameObject content = global::Build.Obj("RandomEvent" + i + "Content", randomEvent.gameObject, false);
            global::Build.Text("RandomEvent" + i + "Caption", content, captions[i]);
            // Only event 0 gets the box upgrade texts: title, heart price and star price.
            if (i == 0)
            {
                BoxUpgradeText upgradeText = content.AddComponent<BoxUpgradeText>();
                upgradeText.m_TitleText = global::Build.Text("BoxUpgradeTitle", content);
                upgradeText.m_HeartText = global::Build.Text("BoxUpgradeHeartPrice", content);
                upgradeText.m_StarText = global::Build.Text("BoxUpgradeStarPrice", content);
            }
            else if (i == 4)
            {
                // Only event 4 gets an item group with a holder child. Its price text is a
                // TextUpdate of type ItemCost.
                randomEvent.m_ItemGrp = global::Build.Obj("DiscountItemGrp", content);
                global::Build.Obj("DiscountItemHolder", randomEvent.m_ItemGrp);
                global::Build.Text("DiscountItemPrice", content).gameObject.AddComponent<TextUpdate>().m_TextDataType = ETextType.ItemCost;
            }
            screen.m_EventList.Add(randomEvent);
        }

        // The cat's frame in the room, sized by the box level.
        BoxScaling frame = global::Build.Add<BoxScaling>("CatFrame", m_GameMode.m_RoomModel1.transform.parent.gameObject);
        frame.m_IsInventory = false;
        // Starts with an empty box list.
        frame.m_BoxList = new List<GameObject>();
    }

    static void BuildCrossPromotion()
    {
        CrossPromotion promo = global::Build.Add<CrossPromotion>("CrossPromotion", m_Canvas);
        // Unlike most screens here, this screen group is built active.
        promo.m_ScreenGrp = global::Build.Obj("CrossPromotionScreenGrp", promo.gameObject);
        GameObject scale = global::Build.Obj("CrossPromotionScale", promo.m_ScreenGrp);
        promo.m_ScaleGrpAnim = global::Build.Anim(scale, "RandomEventScreenOpen");
        promo.m_PromoImageList = new List<Image>();
        // Three promo images, PromoImage0 to PromoImage2, in list order.
        for (int i = 0; i < 3; i++)
            promo.m_PromoImageList.Add(global::Build.Image("PromoImage" + i, scale));
        global::Build.Text("CrossPromotionClose", scale, "Close");
        // Placeholder store links, in the style of the ids that RandomEventScreen.GoToRatePage uses.
        promo.m_AndroidStoreLink = "http://play.google.com/store/apps/details?id=YOUR_PROMO_PACKAGE_ID";
        promo.m_IOSStoreLink = "itms-apps://itunes.apple.com/app/idYOUR_PROMO_APP_ID";
    }

    static void BuildScreenshot()
    {
        ScreenshotDisplay display = global::Build.Add<ScreenshotDisplay>("ScreenshotDisplay", m_Canvas);
        // The display's screen group is built active as well.
        display.m_ScreenGrp = global::Build.Obj("ScreenshotDisplayScreenGrp", display.gameObject);
        GameObject scale = global::Build.Obj("ScreenshotScale", display.m_ScreenGrp);
        display.m_ScaleGrpAnim = global::Build.Anim(scale, "RandomEventScreenOpen");
        // This RawImage is handed to ScreenshotFunction below, so the captured picture appears
        // inside the display.
        RawImage photo = global::Build.Add<RawImage>("ScreenshotPhoto", scale);
        global::Build.Text("ScreenshotShare", scale, "Share");
        global::Build.Text("ScreenshotClose", scale, "Close");

        ScreenshotFunction function = global::Build.Add<ScreenshotFunction>("ScreenshotFunction", m_Canvas);
        function.m_Image = photo;
        // Takes the Canvas component from the shared canvas object built by Scenes.Common.
        function.m_Canvas = m_Canvas.GetComponent<Canvas>();
        // The on-screen cursor that the capture hides.
        function.m_Cursor = global::Build.Image("ScreenshotCursor", m_Canvas).gameObject;
        // The function gets the display's root object, not its screen group.
        function.m_ScreenshotDisplay = display.gameObject;
    }
}
