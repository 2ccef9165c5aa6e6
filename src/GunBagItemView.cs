/*
 * Gun cell that adds a tier, a name colour, a new badge, a lock state and an equipped marker to
 * the base cell. Show fills the base fields first, then tints the name and sets the tier from the
 * gun's tier, while DisplayEquipped is driven separately by the row.
 */
using UnityEngine;
using Guns;

public class GunBagItemView : BaseInventoryItemView
{
    public GameObject objEquipped;

    public GameObject objNew;

    public GameObject objLock;

    public GunTierView tierView;

    /// <summary>
    /// Each channel is 32/256 = 0.125, a dark grey that is applied to the icons of locked guns.
    /// </summary>
    private readonly Color lockedColor = new Color(32f / 256f, 32f / 256f, 32f / 256f, 1f);

    public override void Show(BaseCollectedData collectedData)
    {
        base.Show(collectedData);

        lbName.color = GunHelper.GetGunNameColor(GetGunCollectedData().Tier);
        tierView.Show(GetGunCollectedData().Tier);

        DisplayIsNew();
        DisplayLock();
    }

    public GunCollectedData GetGunCollectedData ()
    {
        return (GunCollectedData)collectedData;
    }

    protected override void SetIcon()
    {
        iconSprite.SetSprite(GetGunCollectedData().GunId.ToString());
    }

    protected override string GetName()
    {
        return GetGunCollectedData().Name;
    }

    public void DisplayEquipped(int[] equippedIds)
    {
        var cd = GetGunCollectedData();
        // A cell that never received data gives null here and is left untouched.
        if (cd == null) return;
        var equip = false;
        for (int i = 0; i < equippedIds.Length; i++)
        {
            if (cd.GunId == equippedIds[i])
            {
                equip = true;
            }
        }
        objEquipped.SetActive(equip);
    }

    public void DisplayIsNew()
    {
        if (collectedData != null)
            objNew.SetActive(GetGunCollectedData().IsNew);
    }

    public void DisplayLock()
    {
        // A negative collect id marks a locked gun, while 0 or above counts as unlocked.
        var isLock = collectedData.CollectId < 0;
        objLock.SetActive(isLock);
        iconSprite.color = isLock ? lockedColor : Color.white;
    }
}
