/*
 * Redraws the health, max health and damage label every frame, so item effects show on the next
 * update.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float health;

    public float maxHealth;

    public float damage;

    [SerializeField]
    private tk2dTextMesh lbStats;

    private void Update()
    {
        lbStats.text = "HP " + health + "/" + maxHealth + " DMG " + damage;
    }
}
