/*
 * Holds scene references to the switch-gun button and crosshair sprite.
 */
using UnityEngine;

public class UiGameplayController : MonoBehaviour
{
    public GameObject switchGunButton;

    public tk2dSprite crosshair;
}
