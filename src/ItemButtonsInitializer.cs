using UnityEngine;

/// <summary>
/// Holds the item buttons (HealItem, AttackBoosterItem) as its children.
/// </summary>
public class ItemButtonsInitializer : MonoBehaviour
{
}
