using UnityEngine;

/// <summary>
/// Main menu: the chapter shown, the start of a level, and the shop and armory buttons, which
/// appear once their tutorial phases have run.
/// </summary>
public class MenuController : MonoBehaviour
{
    public GameObject btnShop;

    public GameObject btnArmony;

    [SerializeField]
    private tk2dTextMesh lbChapter;

    [SerializeField]
    private int chapterCount = 3;

    private int chapter;

    private void Start()
    {
        btnShop.SetActive(PlayerPrefs.GetInt("phaseTut5", 0) > 0);
        btnArmony.SetActive(PlayerPrefs.GetInt("phaseTut8", 0) > 0);
        ShowChapter();
    }

    public void NextChapter()
    {
        if (chapter < chapterCount - 1) chapter++;
        ShowChapter();
    }

    public void PreviousChapter()
    {
        if (chapter > 0) chapter--;
        ShowChapter();
    }

    private void ShowChapter()
    {
        lbChapter.text = "Chapter " + (chapter + 1);
    }

    public void OnClickStartLevel()
    {
        SceneTools.LoadScene("GameplayScreen");
    }
}
