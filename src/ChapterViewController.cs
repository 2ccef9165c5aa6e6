/*
 * Shows the hidden level list when the explore button is tapped.
 */
using UnityEngine;

public class ChapterViewController : MonoBehaviour
{
    [SerializeField]
    private LevelView levelView;

    public void OnClickExplorePlanet()
    {
        levelView.gameObject.SetActive(true);
    }
}
