/*
 * Awake wires each cell's button to equip by the index that ShowGunBag last gave it; equipping
 * writes the slot's gun id and dispatches the injected signal so listeners can refresh.
 */
using UnityEngine;
using Guns;

/// <summary>
/// Guns to equip in the chosen character slot; a tap on an owned gun equips it there.
/// </summary>
public class ItemInventoryView : strange.extensions.mediation.impl.View
{
    [Inject]
    public Signals.OnInventoryEquipItemSignal onEquipItemSignal { get; set; }

    [SerializeField]
    private GunBagItemRowView[] rows;

    protected override void Awake()
    {
        base.Awake();
        foreach (var row in rows)
            foreach (var itemView in row.itemViews)
                itemView.GetComponent<tk2dUIItem>().OnClick += () => OnClickItem(itemView.GetIndex());
    }

    public void Show(ItemSlot slot)
    {
        gameObject.SetActive(true);
        GunHelper.ShowGunBag(rows);
    }

    private void OnClickItem(int index)
    {
        var gun = GunHelper.AllGuns[index];
        // With no slot chosen, or with an unowned gun (negative CollectId, e.g. Sniper), the tap
        // changes nothing.
        if (CharacterPopup.CurrentSlot == ItemSlot.None || gun.CollectId < 0) return;
        GunHelper.SetEquippedGunId(CharacterPopup.CurrentSlot, gun.GunId);
        onEquipItemSignal.Dispatch();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
