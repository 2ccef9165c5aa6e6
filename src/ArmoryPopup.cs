/*
 * Runs the armory screen, showing either the inventory panel or the character panel and hiding the
 * other. Awake hooks the back button and stamps the entry time; Start opens the inventory and
 * sends a tutorial message with data {3}; Back loads the menu scene and reports the seconds spent
 * here.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ArmoryPopup : MonoBehaviour
{
    [SerializeField]
    private tk2dUIItem btnBack;

    [SerializeField]
    private InventoryPopup inventory;

    [SerializeField]
    private CharacterPopup character;

    private float timeEnterInventory;

    private void Awake ()
    {
        btnBack.OnClick += Back;
        // Back subtracts this from the time of leaving, so entering at 10 s and leaving at 55 s
        // reports 45.
        timeEnterInventory = Time.time;
    }

    private void Start ()
    {
        OpenInventory();
        DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.OnTutorialEventFire,new []{3}));
    }

    public void OpenInventory ()
    {
        inventory.Show();
        character.Hide();
    }

    public void OpenCharacter ()
    {
        inventory.Hide();
        character.Show();
    }

    public void OpenUpgrade ()
    {

    }

    private void Back ()
    {
        SceneTools.LoadScene("MenuScreen");
        AnalyticsClient.Instance.setAnalyticValue("inventory","time_in_inventory",(Time.time - timeEnterInventory));
    }
}
