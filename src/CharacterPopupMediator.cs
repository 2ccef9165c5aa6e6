/*
 * Connects the equip-item signal to CharacterPopup.OnEquipItem while this mediator is registered,
 * and removes the same listener on removal so the view is not called after teardown.
 */
using UnityEngine;

public class CharacterPopupMediator : strange.extensions.mediation.impl.Mediator 
{
    [Inject]
    public CharacterPopup view { get; set; }

    [Inject]
    public Signals.OnInventoryEquipItemSignal onEquipItemSignal { get; set;}

    public override void OnRegister()
    {
        onEquipItemSignal.AddListener(view.OnEquipItem);
    }

    public override void OnRemove()
    {
        onEquipItemSignal.RemoveListener(view.OnEquipItem);
    }
}
