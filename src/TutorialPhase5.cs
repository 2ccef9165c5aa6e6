/*
 * Menu tutorial that reveals the shop button. Event data 103, 1 shows the button together with a
 * panel pointing at it, while any other tutorial event on the menu hides it. The click opens the
 * gun shop, marks completion, stores phaseTut5 = 1 and unsubscribes.
 */
using UnityEngine;
using UnityEngine.Events;
using System.IO;
using System;

[CreateAssetMenu(menuName = "Tutorial/TutorialPhase5")]
public class TutorialPhase5 : Tutorial 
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
        var instanceObj = ScriptableObject.CreateInstance<TutorialPhase5>();
        JsonUtility.FromJsonOverwrite(text, instanceObj);
        isCompleted = instanceObj.isCompleted;
    }

    public override void Handler(DuumMessage message) 
    {  
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MenuScreen")
            {
                if (message.data[0] == 103 && message.data[1] == 1)
                {
                    var tut = GameObject.Instantiate(tutorials[0]);
                    GameObject.FindObjectOfType<MenuController>().btnShop.SetActive(true);
                    tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickShopBtn);
                    lastTutorialPanel = tut;
                }
                else
                {
                    // Every other event on the menu keeps the shop hidden, so while this phase is
                    // subscribed the button appears only through its own step.
                    GameObject.FindObjectOfType<MenuController>().btnShop.SetActive(false);
                }
            }
    }

    public void OnClickShopBtn()
    {
        ShopHelper.OpenShop(ShopProductType.Gun);
        isCompleted = true;
        // TutorialUpgradeGun later writes 2 to this same key.
        PlayerPrefs.SetInt("phaseTut5", 1); 
        Deactive();
        GameObject.Destroy(lastTutorialPanel);
    }
}
