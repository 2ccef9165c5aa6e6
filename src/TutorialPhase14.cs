/*
 * Tutorial step that guides the player through next chapter, previous chapter and explore on the
 * menu. Register subscribes to tutorial events, and Handler opens the first panel when the data
 * starts 101, 2. Each mask-button callback performs the real menu action, destroys the previous
 * panel and opens the next, so panels 0 to 3 are used in order. The last callback marks completion
 * and unsubscribes.
 */
using UnityEngine;
using UnityEngine.Events;
using System.IO;
using System;

[CreateAssetMenu(menuName = "Tutorial/TutorialPhase14")]
public class TutorialPhase14 : Tutorial 
{
	public override void Register() 
	{
        type = DuumMessageType.OnTutorialEventFire;
        DuumEventManager.Instance.AddSubcriber(type, this);
    }
    public override void Deactive() 
    {
        DuumEventManager.Instance.RemoveSubcriber(type, this);
    }

    public override void LoadFromJson()
    {
        // Saved state comes from a .tut file named after this asset, with spaces turned into
        // underscores; a missing file makes ReadAllText throw.
        string filePath = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        string text = File.ReadAllText(filePath);
        // Only isCompleted is copied from this throwaway instance, so the other fields of the
        // asset keep their editor values.
        var instanceObj = ScriptableObject.CreateInstance<TutorialPhase14>();
        JsonUtility.FromJsonOverwrite(text, instanceObj);
        isCompleted = instanceObj.isCompleted;
    }

    public override void Handler(DuumMessage message) 
    {  
        if (message.data[0] == 101 && message.data[1] == 2) 
        {
            var tut = GameObject.Instantiate(tutorials[0]);
            tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickNextPlanetBtn);
            tut.GetComponent<TutorialPanel>().DelayOpen(2, false);
            lastTutorialPanel = tut;
        }
    }

    public void OnClickNextPlanetBtn()
	{
		GameObject.FindObjectOfType<MenuController>().NextChapter();
		var tut = GameObject.Instantiate(tutorials[1]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickPreviousPlanetBtn);
		GameObject.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
	}

	public void OnClickPreviousPlanetBtn()
	{
		GameObject.FindObjectOfType<MenuController>().PreviousChapter();
		var tut = GameObject.Instantiate(tutorials[2]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickExplorePlanetBtn);
		GameObject.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
	}

	public void OnClickExplorePlanetBtn()
	{
		GameObject.FindObjectOfType<ChapterViewController>().OnClickExplorePlanet();
		var tut = GameObject.Instantiate(tutorials[3]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickContinueBtn);
		GameObject.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
	}

    public void OnClickContinueBtn ()
    {
        isCompleted = true;
        Deactive();
        GameObject.Destroy(lastTutorialPanel);
    }
}
