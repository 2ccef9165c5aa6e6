/*
 * Rate-us prompt driven by health-change events instead of tutorial events. Register subscribes
 * only if the player has not rated yet and the prompt was not shown today. Handler fires on
 * certain values of the third data entry, unsubscribes, records today's day of year and asks the
 * confirm popup to show the rate text. Confirming stores HasPlayerRate = 1 and opens a URL.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using System.IO;

[CreateAssetMenu(menuName = "Tutorial/TutorialRateUs")]
public class TutorialRateUs : Tutorial 
{
    public override void Deactive() 
    {
        DuumEventManager.Instance.RemoveSubcriber(type, this);
    }
    public override void Handler(DuumMessage message) 
    {  
        // Reads the third entry, so health messages must carry at least three values.
        if (message.data[2] == 105 || message.data[2] == 110 || message.data[2] == 205 || message.data[2] == 210)
        {
            Deactive();
            PlayerPrefs.SetInt("lastActiveRateUs", System.DateTime.Now.DayOfYear);
            OpenRateUsPanel();
        }
    }

    public override void LoadFromJson()
    {
        string filePath = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        string text = File.ReadAllText(filePath);
        var instanceObj = ScriptableObject.CreateInstance<TutorialRateUs>();
        JsonUtility.FromJsonOverwrite(text, instanceObj);
        isCompleted = instanceObj.isCompleted;
    }

    public override void Register() 
    {
        type = DuumMessageType.OnHealthChanged;
        if (PlayerPrefs.GetInt("HasPlayerRate", 0) == 0)
        {
            // Compares only the day of year, so a stored 45 blocks subscribing for all of day 45.
            if (PlayerPrefs.GetInt("lastActiveRateUs",0) != System.DateTime.Now.DayOfYear)
            {  
                DuumEventManager.Instance.AddSubcriber(type, this);
            }
        }
    }

    public static void OpenRateUsPanel()
    {
        Debug.Log("---------------------" + PlayerPrefs.GetInt("HasPlayerRate", 0));
        // Static, so other code can open the prompt too, but it does nothing once the player has
        // rated.
        if (PlayerPrefs.GetInt("HasPlayerRate", 0) == 1)
        {
            return;
        }
        var confirmAction = new UnityEvent();
        confirmAction.AddListener(OnClickRate);
        SignalManager.Instance.showConfirmPopupSignal.Dispatch(new ConfirmPopupParameter(LanguageManager.GetText("rate_us"), confirmAction));
    }

    public static void OnClickRate ()
    {
        Debug.Log("AAAAAAAAAAAA");
        PlayerPrefs.SetInt("HasPlayerRate",1);
        Application.OpenURL("market://details?id=com.example.game");
    }
}
