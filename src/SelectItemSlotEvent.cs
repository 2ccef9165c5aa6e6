/*
 * UnityEvent carrying an ItemSlot, the callback CharacterPopup hands to each slot view.
 */
using UnityEngine.Events;

public class SelectItemSlotEvent : UnityEvent<ItemSlot> { }
