/// <summary>
/// Prop kinds for SlotMachine's unused prop fields; no kind is named in the game.
/// </summary>
public enum EProp
{
}
