/*
 * Gameplay tutorial for an attack booster. Event data starting with 1000 opens a panel, hides the
 * crosshair and pauses time. The click restores the crosshair, triggers the first
 * AttackBoosterItem under the item buttons, resumes time and completes the step.
 */
using UnityEngine;
using UnityEngine.Events;
using System.IO;
using System;
using Guns;

[CreateAssetMenu(menuName = "Tutorial/TutorialPhase9")]
public class TutorialPhase9 : Tutorial 
{
    /// <summary>
    /// Found in Handler and reused by the click callback, which relies on Handler having run first.
    /// </summary>
    UiGameplayController uiGameplay;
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
        var instanceObj = ScriptableObject.CreateInstance<TutorialPhase9>();
        JsonUtility.FromJsonOverwrite(text, instanceObj);
        isCompleted = instanceObj.isCompleted;
    }

    public override void Handler(DuumMessage message) 
    {  
        if (message.data[0] == 1000)
        {
            var tut = GameObject.Instantiate(tutorials[0]);
            tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickLevelOkBtn);
            tut.GetComponent<TutorialPanel>().DelayOpen(1,true);
            lastTutorialPanel = tut;
            uiGameplay = GameObject.FindObjectOfType<UiGameplayController>();
            uiGameplay.crosshair.gameObject.SetActive(false);
            // The panel is created before the pause, and the game stays frozen until
            // OnClickLevelOkBtn resets the scale to 1.
            Time.timeScale = 0;
        }
    }

    public void OnClickLevelOkBtn ()
    {
        uiGameplay.crosshair.gameObject.SetActive(true);
        GameObject.FindObjectOfType<ItemButtonsInitializer>().GetComponentInChildren<AttackBoosterItem>().ActivateItemEffect();
        GameObject.Destroy(lastTutorialPanel);
        isCompleted = true;
        Time.timeScale = 1;
        Deactive();
    }
}
