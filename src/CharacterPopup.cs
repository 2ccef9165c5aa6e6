/*
 * Character panel that switches between a character selector and an item list for one equipment
 * slot. Every slot view gets one shared event whose listener records the clicked slot, swaps to
 * the item list and re-marks the selection, and the change button returns to the selector. The
 * chosen slot is static, so CurrentSlot reads the last choice from anywhere.
 */
using UnityEngine;

public class CharacterPopup : strange.extensions.mediation.impl.View
{
    [SerializeField]
    private GameObject characterSelector;

    [SerializeField]
    public ItemInventoryView itemInventory;

    [SerializeField]
    private tk2dUIItem btnChange;

    [SerializeField]
    private ItemSlotView[] itemSlots;

    private static ItemSlot currentItemSlot;

    public static ItemSlot CurrentSlot
    {
        get
        {
            return currentItemSlot;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        btnChange.OnClick += OnClickChange;
        InitItemSlots();
    }

    private void InitItemSlots ()
    {
        // None means the selector is showing, and RefreshItems then highlights no slot view.
        currentItemSlot = ItemSlot.None;
        var eventCallBack = new SelectItemSlotEvent();
        eventCallBack.AddListener(OnClickItemSlot);
        for (var i = 0; i < itemSlots.Length; i++) itemSlots[i].Init(eventCallBack);
    }

    public void OnClickItemSlot(ItemSlot slot)
    {
        currentItemSlot = slot;
        characterSelector.SetActive(false);
        itemInventory.Show(slot);
        RefreshItems();
    }

    private void OnClickChange()
    {
        currentItemSlot = ItemSlot.None;
        characterSelector.SetActive(true);
        itemInventory.Hide();
        RefreshItems();
    }

    private void RefreshItems()
    {
        for (var i = 0; i < itemSlots.Length; i++)
        {
            itemSlots[i].Select(currentItemSlot == itemSlots[i].slot);
            itemSlots[i].UpdateDisplayItem();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        RefreshItems();
    }

    /// <summary>
    /// Called through CharacterPopupMediator when an item is equipped; it redraws the slot views,
    /// then reopens the list for the current slot.
    /// </summary>
    public void OnEquipItem ()
    {
        RefreshItems();
        itemInventory.Show(currentItemSlot);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
