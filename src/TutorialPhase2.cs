/*
 * Menu tutorial step for event data starting 101, 1. Its first panel leads to exploring a planet
 * and its second starts a level. Each click runs the menu action before destroying the old panel,
 * and the last click completes the step and unsubscribes, so it stops reacting to events.
 */
using UnityEngine;
using UnityEngine.Events;
using System.IO;
using System;
using UnityEngine.SceneManagement;
using Guns;

[CreateAssetMenu(menuName = "Tutorial/TutorialPhase2")]
public class TutorialPhase2 : Tutorial 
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
        // Only isCompleted is taken from the .tut file; a fresh instance absorbs the JSON, so the
        // other fields of this asset are untouched.
        string filePath = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        string text = File.ReadAllText(filePath);
        var instanceObj = ScriptableObject.CreateInstance<TutorialPhase2>();
        JsonUtility.FromJsonOverwrite(text, instanceObj);
        isCompleted = instanceObj.isCompleted;
    }

    public override void Handler(DuumMessage message) 
    {  
        if (message.data[0] == 101 && message.data[1] == 1) 
        {
            // Outside the menu scene the message is ignored, and no panel is created.
            if (SceneManager.GetActiveScene().name == "MenuScreen") 
            {
                var tut = GameObject.Instantiate(tutorials[0]);
                tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickExploreBtn);
                lastTutorialPanel = tut;
            }
        }
    }

    public void OnClickExploreBtn()
    {
        GameObject.FindObjectOfType<ChapterViewController>().OnClickExplorePlanet();
        var tut = GameObject.Instantiate(tutorials[1]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickFightBtn);
        GameObject.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
    }

    public void OnClickFightBtn ()
    {
        GameObject.FindObjectOfType<MenuController>().OnClickStartLevel();
        GameObject.Destroy(lastTutorialPanel);
        isCompleted = true;
        Deactive();
    }
}
