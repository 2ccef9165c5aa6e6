/*
 * Each use multiplies the Player's damage by damageMultiplier, so uses compound: 10, 15, 22.5.
 */
using UnityEngine;

public class AttackBoosterItem : MonoBehaviour
{
    [SerializeField]
    private float damageMultiplier = 1.5f;

    public void ActivateItemEffect()
    {
        FindObjectOfType<Player>().damage *= damageMultiplier;
    }
}
