/// <summary>
/// Where a rewarded ad is offered from, passed as the ad index of CEventPlayer_ActivateWatchAdScreen.
/// Other callers pass literal indices 1 to 5 and 9.
/// </summary>
public enum E_RewardedAdLocation
{
    SHOP = 0
}
