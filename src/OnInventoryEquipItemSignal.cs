using strange.extensions.signal.impl;

namespace Signals
{
    /// <summary>
    /// Dispatched when a gun is equipped in a character slot.
    /// </summary>
    public class OnInventoryEquipItemSignal : Signal
    {
    }
}
