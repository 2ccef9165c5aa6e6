/*
 * Tutorial step that buys a product with gold. When event data starts with 4, a panel appears, and
 * its click buys product 201, marks completion, sets phaseTut5 to 2 and unsubscribes.
 */
using UnityEngine;
using System.IO;
using System;

[CreateAssetMenu(menuName = "Tutorial/TutorialUpgradeGun")]
public class TutorialUpgradeGun : Tutorial 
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
        var instanceObj = ScriptableObject.CreateInstance<TutorialUpgradeGun>();
        JsonUtility.FromJsonOverwrite(text, instanceObj);
        isCompleted = instanceObj.isCompleted;
    }

    public override void Handler(DuumMessage message) 
    {  
        // ArmoryPopup's Start sends data {3}, so that message does not trigger this step.
        if (message.data[0] == 4)
        {
            var tut = GameObject.Instantiate(tutorials[0]);
            tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickUpgradeBtn);
            lastTutorialPanel = tut;
        }
    }

    public void OnClickUpgradeBtn()
    {
        ShopHelper.BuyProductByGold(201, 1);
        isCompleted = true;
        // Overwrites the 1 that TutorialPhase5 stored under the same key.
        PlayerPrefs.SetInt("phaseTut5", 2); 
        Deactive();
        GameObject.Destroy(lastTutorialPanel);
    }
}
