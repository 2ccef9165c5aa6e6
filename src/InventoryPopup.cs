using UnityEngine;
using Guns;

/// <summary>
/// The gun bag: every gun with its markers.
/// </summary>
public class InventoryPopup : MonoBehaviour
{
    [SerializeField]
    private GunBagItemRowView[] rows;

    public void Show()
    {
        gameObject.SetActive(true);
        GunHelper.ShowGunBag(rows);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
