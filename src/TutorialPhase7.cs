/*
 * In-game tutorial for switching guns. Outside the menu, event data starting with 101 shows the
 * switch button, pauses time and hides the crosshair under a panel, while any other tutorial event
 * hides the switch button. The click resumes time, switches weapon, restores the crosshair and
 * completes the step.
 */
using UnityEngine;
using UnityEngine.Events;
using System.IO;
using System;
using Guns;

[CreateAssetMenu(menuName = "Tutorial/TutorialPhase7")]
public class TutorialPhase7 : Tutorial 
{
	/// <summary>
	/// Cached in Handler so the click callback can restore the crosshair; it stays null until a 101
	/// event arrives.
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
        var instanceObj = ScriptableObject.CreateInstance<TutorialPhase7>();
        JsonUtility.FromJsonOverwrite(text, instanceObj);
        isCompleted = instanceObj.isCompleted;
    }

    public override void Handler(DuumMessage message) 
    {  
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "MenuScreen")
        {
            // Only the first value is checked, so any 101 event during gameplay triggers this
            // step.
            if (message.data[0] == 101)
            {
                var tut = GameObject.Instantiate(tutorials[0]);
                GameObject.FindObjectOfType<UiGameplayController>().switchGunButton.SetActive(true);
                tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickSwitchGunBtn);
                lastTutorialPanel = tut;
				// A time scale of 0 stops time-driven gameplay until OnClickSwitchGunBtn sets it
				// back to 1.
				Time.timeScale = 0;
				uiGameplay = GameObject.FindObjectOfType<UiGameplayController>();
				uiGameplay.crosshair.gameObject.SetActive(false);
            }
            else
            {
                GameObject.FindObjectOfType<UiGameplayController>().switchGunButton.SetActive(false);
            }
        }
    }

    public void OnClickSwitchGunBtn ()
    {
		Time.timeScale = 1;
        GameObject.FindObjectOfType<GunList>().SwitchWeapon();
		uiGameplay.crosshair.gameObject.SetActive(true);
        isCompleted = true;
        Deactive();
        GameObject.Destroy(lastTutorialPanel);
    }
}
