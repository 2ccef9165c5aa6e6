/*
 * Menu tutorial step for event data 102, 1. It makes sure the level list is open, points at the
 * first level, then points at collecting that level's first reward. Completion and unsubscribing
 * happen on the second click.
 */
using UnityEngine;
using UnityEngine.Events;
using System.IO;
using System;

[CreateAssetMenu(menuName = "Tutorial/TutorialPhase3")]
public class TutorialPhase3 : Tutorial 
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
        string filePath = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        string text = File.ReadAllText(filePath);
        var instanceObj = ScriptableObject.CreateInstance<TutorialPhase3>();
        JsonUtility.FromJsonOverwrite(text, instanceObj);
        isCompleted = instanceObj.isCompleted;
    }

    public override void Handler(DuumMessage message) 
    {  
        if (message.data[0] == 102 && message.data[1] == 1) 
        {
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MenuScreen")
            {
                // With no LevelView in the scene, the explore action runs first, because both
                // later callbacks look up a LevelView and index into it.
                if (GameObject.FindObjectOfType<LevelView>() == null)
                {
                    GameObject.FindObjectOfType<ChapterViewController>().OnClickExplorePlanet();
                }
                var tut = GameObject.Instantiate(tutorials[0]);
                tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickLevel1Btn);
                lastTutorialPanel = tut;
            }
        }
    }

    public void OnClickLevel1Btn()
	{
		var lv = GameObject.FindObjectOfType<LevelView>();
		// Selects the element at index 0 of levels, so the list must hold at least one entry.
		lv.OnClickLevel(lv.levels[0].GetComponent<LevelElement>());
		var tut = GameObject.Instantiate(tutorials[1]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickRecieveBtn);
		GameObject.Destroy(lastTutorialPanel);
		lastTutorialPanel = tut;
	}

	public void OnClickRecieveBtn()
	{
		var lv = GameObject.FindObjectOfType<LevelView>();
		// Collects through the first reward view, at index 0.
		lv.rewardViews[0].GetComponent<LevelRewardsView>().OnClickCollect();
		GameObject.Destroy(lastTutorialPanel);
        isCompleted = true;
        Deactive();
	}
}
