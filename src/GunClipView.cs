/*
 * Shows an ammo count and a magazine count; SetValue(30, 2) displays 30 and x2.
 */
using UnityEngine;

public class GunClipView : MonoBehaviour
{
    [SerializeField]
    public tk2dTextMesh labelAmmo;

    [SerializeField]
    public tk2dTextMesh labelMagazine;

    public void SetValue (int ammo, int magazine)
    {
        labelAmmo.text = ammo.ToString();
        labelMagazine.text = "x" + magazine; 
    }
}
