using UnityEngine;

/// <summary>
/// A level's gold reward, added to the player's gold once when collected.
/// </summary>
public class LevelRewardsView : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh lbGold;

    private int gold;

    private bool collected;

    public void Show(int gold)
    {
        this.gold = gold;
        collected = false;
        lbGold.text = gold.ToString();
        gameObject.SetActive(true);
    }

    public void OnClickCollect()
    {
        if (collected) return;
        collected = true;
        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) + gold);
        gameObject.SetActive(false);
    }
}
