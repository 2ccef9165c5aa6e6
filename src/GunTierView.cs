/*
 * Writes a gun's tier on its label, e.g. tier 2 shows "Tier 2".
 */
using UnityEngine;

public class GunTierView : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh lbTier;

    public void Show(int tier)
    {
        lbTier.text = "Tier " + tier;
    }
}
