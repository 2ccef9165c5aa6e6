/*
 * Each use adds healAmount to the Player's health, capped at maxHealth: 40 becomes 90, then 100.
 */
using UnityEngine;

public class HealItem : MonoBehaviour
{
    [SerializeField]
    private float healAmount = 50;

    public void ActivateItemEffect()
    {
        var player = FindObjectOfType<Player>();
        player.health = System.Math.Min(player.health + healAmount, player.maxHealth);
    }
}
