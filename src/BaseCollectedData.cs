/// <summary>
/// An item the player can collect; a negative CollectId means not owned yet.
/// </summary>
public class BaseCollectedData
{
    public int CollectId;
}
