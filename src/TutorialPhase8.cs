/*
 * Menu tutorial for event data 105, 1 that leads through level 4, its reward and then the armory.
 * It opens the level list if needed, shows the armory button and chains three panels. The last
 * click marks completion, stores phaseTut8 = 1 and loads the inventory scene. Other menu events
 * hide the armory button while this phase is listening.
 */
using UnityEngine;
using UnityEngine.Events;
using System.IO;
using System;

[CreateAssetMenu(menuName = "Tutorial/TutorialPhase8")]
public class TutorialPhase8 : Tutorial 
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

    public override void Handler(DuumMessage message) 
    {  
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MenuScreen")
        {
            if (message.data[0] == 105 && message.data[1] == 1)
            {
                // Opens the level list first when no LevelView exists, because both later steps
                // look it up.
                if (GameObject.FindObjectOfType<LevelView>() == null)
                {
                    GameObject.FindObjectOfType<ChapterViewController>().OnClickExplorePlanet();
                }
                var tut = GameObject.Instantiate(tutorials[0]);
                tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickLevel4Btn);
                lastTutorialPanel = tut;
                GameObject.FindObjectOfType<MenuController>().btnArmony.SetActive(true);
            }
            else
            {
                GameObject.FindObjectOfType<MenuController>().btnArmony.SetActive(false);
            }
        }
    }

    public override void LoadFromJson()
    {
        string filePath = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        string text = File.ReadAllText(filePath);
        var instanceObj = ScriptableObject.CreateInstance<TutorialPhase8>();
        JsonUtility.FromJsonOverwrite(text, instanceObj);
        isCompleted = instanceObj.isCompleted;
    }

    public void OnClickLevel4Btn()
    {
        var lv = GameObject.FindObjectOfType<LevelView>();
        // Index 3 is the fourth entry, so levels needs at least four elements.
        lv.OnClickLevel(lv.levels[3].GetComponent<LevelElement>());
        var tut = GameObject.Instantiate(tutorials[1]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickRecieveBtn);
        GameObject.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
    }

    public void OnClickRecieveBtn()
    {
        var lv = GameObject.FindObjectOfType<LevelView>();
        // Collects via the first reward view, as TutorialPhase3 does.
        lv.rewardViews[0].GetComponent<LevelRewardsView>().OnClickCollect();
        var tut = GameObject.Instantiate(tutorials[2]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickArmonyBtn);
        GameObject.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
    }

    public void OnClickArmonyBtn ()
    {
		// Completion is set and the step unsubscribes before the scene change, so no further
		// events reach it.
		isCompleted = true;
		Deactive();
        PlayerPrefs.SetInt("phaseTut8", 1); 
        SceneTools.LoadScene("InventoryScreen");
    }
}
