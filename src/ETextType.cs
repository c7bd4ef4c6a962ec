/// <summary>
/// Which text a CEventPlayer_UpdateText event is for; TextUpdate shows the events of its own type.
/// </summary>
public enum ETextType
{
    Coin,
    Gem,
    ItemCost,
    HeartCost,
    StarCost
}
