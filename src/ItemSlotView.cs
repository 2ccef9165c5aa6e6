using UnityEngine;
using Guns;

/// <summary>
/// A character item slot: shows the gun equipped in it; its button reports the slot.
/// </summary>
public class ItemSlotView : MonoBehaviour
{
    public ItemSlot slot;

    [SerializeField]
    private GameObject objSelected;

    [SerializeField]
    private tk2dSprite iconSprite;

    [SerializeField]
    private tk2dTextMesh lbName;

    public void Init(SelectItemSlotEvent onSelectSlot)
    {
        GetComponent<tk2dUIItem>().OnClick += () => onSelectSlot.Invoke(slot);
    }

    public void Select(bool isSelected)
    {
        objSelected.SetActive(isSelected);
    }

    public void UpdateDisplayItem()
    {
        var gun = GunHelper.GetGun(GunHelper.GetEquippedGunId(slot));
        iconSprite.SetSprite(gun.GunId.ToString());
        lbName.text = gun.Name;
    }
}
