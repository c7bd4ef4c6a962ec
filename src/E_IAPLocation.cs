/// <summary>
/// Where the purchase screen is opened from, passed as the channel index of
/// CEventPlayer_OpenIAPScreen. Other callers pass literal indices 1 to 6.
/// </summary>
public enum E_IAPLocation
{
    Shop = 0
}
