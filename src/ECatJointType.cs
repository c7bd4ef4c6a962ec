/// <summary>
/// The cat joints whose scale follows the cat's data.
/// </summary>
public enum ECatJointType
{
    Ear,
    Eye
}
