/// <summary>
/// The kinds of object that PoolingManager keeps in pools.
/// </summary>
public enum PoolObjectType
{
    endScreenCoin,
    coin,
    gem,
    coinFX,
    gemFX,
    hearts
}
