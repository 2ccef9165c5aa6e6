/// <summary>
/// Character item slots; None means no slot is chosen, and the other values give each slot's
/// starting gun id.
/// </summary>
public enum ItemSlot
{
    None,
    Primary,
    Secondary
}
