/*
 * Gameplay tutorial that, on event data 102, 1 outside the menu scene, opens a panel pointing at
 * the heal item. Clicking it restores normal time, uses the heal item, marks completion and
 * unsubscribes.
 */
using UnityEngine;
using UnityEngine.Events;
using System.IO;
using System;
using Guns;

[CreateAssetMenuAttribute(menuName = "Tutorial/TutorialPhase4")]
public class TutorialPhase4 : Tutorial 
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
        var instanceObj = ScriptableObject.CreateInstance<TutorialPhase4>();
        JsonUtility.FromJsonOverwrite(text, instanceObj);
        isCompleted = instanceObj.isCompleted;
    }

    public override void Handler(DuumMessage message) 
    {  
        if (message.data[0] == 102 && message.data[1] == 1) 
        {
            // TutorialPhase3 handles the same 102, 1 data on the menu scene, and this scene check
            // keeps the two apart.
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "MenuScreen")
            {
                var tut = GameObject.Instantiate(tutorials[0]);
                tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickHealItemBtn);
                tut.GetComponent<TutorialPanel>().DelayOpen(38, true);
                lastTutorialPanel = tut;
            }
        }
    }

    public void OnClickHealItemBtn ()
    {
        // Sets normal speed before the item is used, whatever time scale was active while the
        // panel was open.
        Time.timeScale = 1;
        // Finds the first HealItem under the item button container and triggers its effect.
        GameObject.FindObjectOfType<ItemButtonsInitializer>().GetComponentInChildren<HealItem>().ActivateItemEffect();
        isCompleted = true;
        Deactive();
        GameObject.Destroy(lastTutorialPanel);
    }
}
