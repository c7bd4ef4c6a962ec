using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// The purchase screen (IAP_Screen) with its billing products and "bought" badges, the watch-ad
/// screen (WatchAdScreen) and the ad bridge (CAppodealManager), in every scene built on Common.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The billing products in IAP_Screen.BuyStarPack's order, named as its FBTracking names them:
    /// six star packs (consumable), then the cosmetic, item and all-in-one bundles.
    /// </summary>
    static readonly string[] m_ProductIds =
    {
        "starpack01", "starpack02", "starpack03", "starpack04", "starpack05", "starpack06",
        "fashionbundle", "collectorbundle", "machocatbundle"
    };
    const int m_StarPackCount = 6;

    static partial void BuildPurchaseScreens()
    {
        // The plug-in's product list (entered in its settings in the editor), and the screen's own.
        BillingProduct[] products = new BillingProduct[m_ProductIds.Length];
        for (int i = 0; i < products.Length; i++)
        {
            products[i] = new BillingProduct
            {
                ProductIdentifier = m_ProductIds[i],
                Name = m_ProductIds[i],
                IsConsumable = i < m_StarPackCount
            };
        }
        NPSettings.Billing.Products = products;

        GameObject iapObject = Build.Obj("IAPScreen", m_Canvas);
        IAP_Screen iap = iapObject.AddComponent<IAP_Screen>();
        iap.m_Products = (BillingProduct[])products.Clone();
        iap.m_ScreenGrp = Build.Obj("IAPScreenGrp", iapObject, false);
        GameObject iapScaleGrp = Build.Obj("IAPScaleGrp", iap.m_ScreenGrp);
        iap.m_ScaleGrpAnim = Build.Anim(iapScaleGrp, "IAP_Open");
        for (int i = 0; i < products.Length; i++)
            Build.Text("IAPPack" + i, iapScaleGrp, m_ProductIds[i]);
        iap.m_BoughtBtn_Cosmetic = Build.Text("IAPBoughtCosmetic", iapScaleGrp, "Bought", false).gameObject;
        iap.m_BoughtBtn_Item = Build.Text("IAPBoughtItem", iapScaleGrp, "Bought", false).gameObject;
        iap.m_BoughtBtn_All = Build.Text("IAPBoughtAll", iapScaleGrp, "Bought", false).gameObject;
        Build.Text("IAPClose", iapScaleGrp, "Close");

        GameObject adObject = Build.Obj("WatchAdScreen", m_Canvas);
        WatchAdScreen watchAd = adObject.AddComponent<WatchAdScreen>();
        watchAd.m_ScreenGrp = Build.Obj("WatchAdScreenGrp", adObject, false);
        GameObject adScaleGrp = Build.Obj("WatchAdScaleGrp", watchAd.m_ScreenGrp);
        watchAd.m_ScaleGrpAnim = Build.Anim(adScaleGrp, "RandomEventScreenOpen");
        watchAd.m_WatchAdGrp = Build.Obj("WatchAdGrp", adScaleGrp);
        Build.Text("WatchAdCaption", watchAd.m_WatchAdGrp, "Watch ad");
        watchAd.m_FinishedAdGrp = Build.Obj("WatchAdFinishedGrp", adScaleGrp, false);
        Build.Text("WatchAdThanks", watchAd.m_FinishedAdGrp, "Thank you");
        Build.Text("WatchAdClose", adScaleGrp, "Close");

        Build.Add<CAppodealManager>("AdBridge");
    }
}
