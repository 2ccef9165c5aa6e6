using UnityEngine;

/// <summary>
/// Level list of a chapter; a chosen level shows its reward on the first reward view.
/// </summary>
public class LevelView : MonoBehaviour
{
    public GameObject[] levels;

    public GameObject[] rewardViews;

    public void OnClickLevel(LevelElement level)
    {
        rewardViews[0].GetComponent<LevelRewardsView>().Show(level.gold);
    }
}
