/*
 * The gold reward that tapping this level shows in the reward view.
 */
using UnityEngine;

public class LevelElement : MonoBehaviour
{
    public int gold;
}
