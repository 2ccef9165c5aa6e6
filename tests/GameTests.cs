/*
 * Drives the game through Example with text commands and checks the scenes, visible objects,
 * texts, saved prefs and files that result. The constructor resets PlayerPrefs and the time scale
 * and points persistentDataPath at a new temporary folder, so each test starts with no saved data;
 * parallel runs are disabled because this state and the engine's object lists are static. Shown
 * and Text go through GameObject.Find, which sees only active objects, while Part walks one level
 * of children and so also reaches inactive ones. Output swaps Console.Out to capture what commands
 * print, such as analytics and OpenURL lines.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Guns;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example on a fresh data folder and types its commands.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one; the Guid
    /// folder means no tutorial file from an earlier test is found.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // Several tests pause the game with timeScale 0; resetting it keeps a test that fails
        // before unpausing from freezing game time for the next.
        Time.timeScale = 1;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    }

    /// <summary>
    /// Commands run in the given order, each through Example.Execute.
    /// </summary>
    private static void Do(params string[] commands)
    {
        foreach (var command in commands) Example.Execute(command);
    }

    private static string Output(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // The finally restores the console even when a command throws, so later output is not lost
        // into a dead writer.
        try { Do(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// False both for a missing object and for one that is inactive itself or under an inactive
    /// parent.
    /// </summary>
    private static bool Shown(string name) { return GameObject.Find(name) != null; }

    /// <summary>
    /// Expects the object to be shown; Find gives null otherwise and this throws.
    /// </summary>
    private static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().text; }

    private static string PartText(string name, string child) { return Part(name, child).GetComponent<tk2dTextMesh>().text; }

    /// <summary>
    /// Gives the first direct child with that name, whatever its active state, or null; the named
    /// parent itself must be active for Find to reach it.
    /// </summary>
    private static GameObject Part(string name, string child)
    {
        var transform = GameObject.Find(name).transform;
        for (var i = 0; i < transform.childCount; i++)
            if (transform.GetChild(i).gameObject.name == child) return transform.GetChild(i).gameObject;
        return null;
    }

    /// <summary>
    /// Reads the name that Host sets when a requested load runs, so right after LoadScene it still
    /// gives the old scene.
    /// </summary>
    private static string Scene { get { return SceneManager.GetActiveScene().name; } }

    [Fact]
    public void CompletedPhaseIsSavedAndStaysCompletedAcrossScenesAndRuns()
    {
        Example.Start("MenuScreen");
        Do("tutorial 101 1", "tap Mask", "tap Mask");
        Assert.Equal("GameplayScreen", Scene);
        // The phase state is written as JSON under the per-test data folder, so this file can only
        // come from this test's two taps.
        Assert.Contains("\"isCompleted\":true", File.ReadAllText(Application.persistentDataPath + "/Tutorials/TutorialPhase2.tut"));
        SceneManager.LoadScene("MenuScreen");
        // LoadScene only records the request; the wait stands between it and the next command so
        // the menu is loaded again before phase 2 is asked for.
        Do("wait 0", "tutorial 101 1");
        Assert.False(Shown("TutorialPhase2Panel"));
        // A second Start with the same data folder reads the saved file back: the completed phase
        // 2 stays hidden while phase 3 still opens.
        Example.Start("MenuScreen");
        Do("tutorial 101 1");
        Assert.False(Shown("TutorialPhase2Panel"));
        Do("tutorial 102 1");
        Assert.True(Shown("TutorialPhase3Panel"));
    }

    [Fact]
    public void Phase2LeadsFromExploreToFightOnlyInTheMenu()
    {
        Example.Start("MenuScreen");
        Do("tutorial 101 1");
        Assert.Equal("Tap Explore to see the levels", Text("Hint"));
        Do("tap Mask");
        Assert.True(Shown("LevelView"));
        Do("tap Mask");
        Assert.Equal("GameplayScreen", Scene);
        // The same command in the armory shows no mask, so phase 2 runs only in the menu.
        Example.Start("InventoryScreen");
        Do("tutorial 101 1");
        Assert.False(Shown("Mask"));
    }

    [Fact]
    public void Phase3OpensLevelOneAndCollectsItsReward()
    {
        Example.Start("MenuScreen");
        Do("tutorial 102 1");
        Assert.True(Shown("LevelView"));
        Do("tap Mask");
        Assert.Equal("50", Text("Gold"));
        // Repeating the tutorial command after the reward is taken shows neither the reward nor
        // the mask again.
        Do("tap Mask", "tutorial 102 1");
        // Gold is 50, not 100, so the level-one reward is paid once.
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
        Assert.False(Shown("Reward"));
        Assert.False(Shown("Mask"));
    }

    [Fact]
    public void Phase5ShowsTheShopButtonAndOpensTheGunShop()
    {
        Example.Start("MenuScreen");
        Do("tutorial 103 1");
        Assert.True(Shown("BtnShop"));
        // The shop button shown by phase 5 is hidden again by this later event, before the tap
        // leads to the shop.
        Do("tutorial 7 1");
        Assert.False(Shown("BtnShop"));
        Do("tap Mask");
        Assert.Equal("ShopScreen", Scene);
        Assert.Equal("Gun", Text("Products"));
        Assert.Equal(1, PlayerPrefs.GetInt("phaseTut5"));
    }

    [Fact]
    public void Phase8CollectsLevelFourAndGoesToTheArmory()
    {
        Example.Start("MenuScreen");
        Do("tutorial 105 1");
        Assert.True(Shown("BtnArmory"));
        Do("tutorial 7 1");
        Assert.False(Shown("BtnArmory"));
        Do("tap Mask");
        // The shown gold, 300, matches the saved value after the two further taps, which also
        // leave the armory as the active scene.
        Assert.Equal("300", Text("Gold"));
        Do("tap Mask", "tap Mask");
        Assert.Equal(300, PlayerPrefs.GetInt("gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("phaseTut8"));
        Assert.Equal("InventoryScreen", Scene);
    }

    [Fact]
    public void Phase14StepsThroughTheChaptersAfterItsDelay()
    {
        Example.Start("MenuScreen");
        // This phase has a delay: no mask at once, and after a 2-second wait the four taps go
        // through chapter 2, chapter 1, the level view and then close.
        Do("tutorial 101 2");
        Assert.False(Shown("Mask"));
        Do("wait 2", "tap Mask");
        Assert.Equal("Chapter 2", Text("Chapter"));
        Do("tap Mask");
        Assert.Equal("Chapter 1", Text("Chapter"));
        Do("tap Mask");
        Assert.True(Shown("LevelView"));
        Do("tap Mask");
        Assert.False(Shown("Mask"));
    }

    [Fact]
    public void UpgradeGunBuysProduct201WithGold()
    {
        // Worked numbers: 350 gold minus 50 left means the upgrade costs 300; the next test's 299
        // is one gold short, so nothing is bought.
        PlayerPrefs.SetInt("gold", 350);
        Example.Start("InventoryScreen");
        Do("tutorial 4", "tap Mask");
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("product_201"));
        // The purchase also moves phaseTut5 on to 2, past the 1 that the shop phase sets.
        Assert.Equal(2, PlayerPrefs.GetInt("phaseTut5"));
    }

    [Fact]
    public void UpgradeGunWithTooLittleGoldBuysNothing()
    {
        PlayerPrefs.SetInt("gold", 299);
        Example.Start("InventoryScreen");
        Do("tutorial 4", "tap Mask");
        Assert.Equal(299, PlayerPrefs.GetInt("gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("product_201"));
    }

    [Fact]
    public void Phase7PausesAndTeachesTheSwitchGunButton()
    {
        Example.Start("GameplayScreen");
        Do("tutorial 5");
        // Event 5 alone does not show the switch-gun button; the later event 101 does, and it
        // pauses the game and hides the crosshair until the mask is tapped.
        Assert.False(Shown("BtnSwitchGun"));
        Do("tutorial 101");
        Assert.True(Shown("BtnSwitchGun"));
        Assert.False(Shown("Crosshair"));
        Assert.Equal(0, Time.timeScale);
        Do("tap Mask");
        Assert.Equal(1, Time.timeScale);
        // After the tap, the gun's clip reads 30 rounds with 3 magazines.
        Assert.Equal("30", Text("Ammo"));
        Assert.Equal("x3", Text("Magazine"));
        Assert.True(Shown("Crosshair"));
        Assert.False(Shown("Mask"));
    }

    [Fact]
    public void Phase4OpensAfter38SecondsPausedAndHealsUpToMax()
    {
        Example.Start("MenuScreen");
        // In the menu the same command opens no phase 4 panel, so the delay runs only in gameplay.
        Do("tutorial 102 1");
        Assert.False(Shown("TutorialPhase4Panel"));
        Example.Start("GameplayScreen");
        // Game time here grows by seconds times timeScale, so 37 seconds at scale 1 is one short
        // of the 38 after which the mask appears.
        Do("tutorial 102 1", "wait 37");
        Assert.False(Shown("Mask"));
        Do("wait 1");
        Assert.True(Shown("Mask"));
        Assert.Equal(0, Time.timeScale);
        var player = GameObject.FindObjectOfType<Player>();
        // Health is lowered first so the tap's heal can be seen stopping at the maximum of 100.
        player.health = 70;
        Do("tap Mask");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, player.health);
    }

    [Fact]
    public void Phase9OpensAfterRealTimeWhilePausedAndBoostsDamage()
    {
        Example.Start("GameplayScreen");
        // The game is paused from the start here, so Time.time adds 1 × 0 = 0 during the wait; the
        // mask showing after it means this phase counts real, unscaled time.
        Do("tutorial 1000");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Shown("Crosshair"));
        Assert.False(Shown("Mask"));
        Do("wait 1", "tap Mask");
        Assert.Equal(15, GameObject.FindObjectOfType<Player>().damage);
        Assert.True(Shown("Crosshair"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SwitchGunButtonCyclesGunsAndTheClipFollows()
    {
        Example.Start("GameplayScreen");
        Assert.Equal("12", Text("Ammo"));
        // Two taps give an 8-round clip with 4 magazines and a third brings back the starting 12,
        // so the button steps through three guns in a loop.
        Do("tap BtnSwitchGun", "tap BtnSwitchGun");
        Assert.Equal("8", Text("Ammo"));
        Assert.Equal("x4", Text("Magazine"));
        Do("tap BtnSwitchGun");
        Assert.Equal("12", Text("Ammo"));
    }

    /// <summary>
    /// A Tutorial that only subscribes to one message type and keeps the last int of each message;
    /// LoadFromJson is empty, so it reads no saved file.
    /// </summary>
    private class Recorder : Tutorial
    {
        public int lastEvent;

        public Recorder Listen(DuumMessageType messageType)
        {
            type = messageType;
            Register();
            return this;
        }

        public override void Register() { DuumEventManager.Instance.AddSubcriber(type, this); }
        public override void Deactive() { DuumEventManager.Instance.RemoveSubcriber(type, this); }
        public override void LoadFromJson() { }
        /// <summary>
        /// Takes the last element of the message data, so data must hold at least one value.
        /// </summary>
        public override void Handler(DuumMessage message) { lastEvent = message.data[message.data.Length - 1]; }
    }

    [Fact]
    public void ArmorySwitchesPanelsAnnouncesItselfAndReportsTimeSpent()
    {
        // The recorder listens before Start so it catches the event sent while the armory builds,
        // and is removed at once so later events do not overwrite it.
        var recorder = ScriptableObject.CreateInstance<Recorder>().Listen(DuumMessageType.OnTutorialEventFire);
        Example.Start("InventoryScreen");
        recorder.Deactive();
        Assert.Equal(3, recorder.lastEvent);
        Assert.True(Shown("Inventory"));
        Assert.False(Shown("Character"));
        Do("tap BtnCharacter");
        Assert.False(Shown("Inventory"));
        Assert.True(Shown("Character"));
        // The 5-second wait sets the time reported by the back button, as the captured analytics
        // line shows.
        Do("tap BtnInventory", "wait 5");
        Assert.Contains("inventory/time_in_inventory = 5", Output("tap BtnBack"));
        Assert.Equal("MenuScreen", Scene);
    }

    [Fact]
    public void GunBagShowsEachGunWithItsMarkers()
    {
        Example.Start("InventoryScreen");
        var name = Part("Cell2", "Name").GetComponent<tk2dTextMesh>();
        Assert.Equal("Shotgun", name.text);
        Assert.Equal(Color.green, name.color);
        Assert.Equal("Tier 2", PartText("Cell2", "Tier"));
        Assert.Equal("3", Part("Cell2", "Icon").GetComponent<tk2dSprite>().spriteName);
        Assert.True(Part("Cell2", "New").activeSelf);
        Assert.True(Part("Cell3", "Lock").activeSelf);
        // The locked gun in Cell3 shows its icon tinted away from white.
        Assert.NotEqual(Color.white, Part("Cell3", "Icon").GetComponent<tk2dSprite>().color);
        Assert.True(Part("Cell0", "Equipped").activeSelf);
        Assert.False(Part("Cell2", "Equipped").activeSelf);
        // Cell4 is shown and no Cell5 is, so the bag shows five cells, Cell0 to Cell4.
        Assert.True(Shown("Cell4"));
        Assert.False(Shown("Cell5"));
    }

    [Fact]
    public void CharacterSlotEquipsOwnedGunsThroughTheSignal()
    {
        Example.Start("InventoryScreen");
        Do("tap BtnCharacter", "tap SlotPrimary");
        Assert.False(Shown("CharacterSelector"));
        Assert.True(Part("SlotPrimary", "Selected").activeSelf);
        Assert.False(Part("SlotSecondary", "Selected").activeSelf);
        Do("tap Cell2");
        Assert.Equal("Shotgun", PartText("SlotPrimary", "Name"));
        Assert.True(Part("Cell2", "Equipped").activeSelf);
        Assert.False(Part("Cell0", "Equipped").activeSelf);
        // Tapping the locked gun leaves the primary slot on the shotgun.
        Do("tap Cell3");
        Assert.Equal("Shotgun", PartText("SlotPrimary", "Name"));
        Do("tap BtnChange");
        Assert.True(Shown("CharacterSelector"));
        Assert.False(Part("SlotPrimary", "Selected").activeSelf);
    }

    [Fact]
    public void MediatorStopsCallingTheCharacterPanelOnceRemoved()
    {
        Example.Start("InventoryScreen");
        Do("tap BtnCharacter");
        var character = GameObject.FindObjectOfType<CharacterPopup>();
        // The signal is kept before leaving, because the panel's objects are destroyed when the
        // menu loads.
        var signal = character.itemInventory.onEquipItemSignal;
        Do("tap BtnBack");
        // Dispatching after the scene has changed must leave the inventory inactive, so the
        // removed mediator no longer reacts.
        signal.Dispatch();
        Assert.False(character.itemInventory.gameObject.activeSelf);
    }

    [Fact]
    public void RateUsPromptsOnceOnItsHealthValuesAndOpensTheStore()
    {
        Example.Start("GameplayScreen");
        var recorder = ScriptableObject.CreateInstance<Recorder>().Listen(DuumMessageType.OnHealthChanged);
        // A third value of 104 brings no prompt and 105 does; the recorder shows the 105 event
        // reached subscribers too.
        Do("health 80 100 104");
        Assert.False(Shown("ConfirmPanel"));
        Do("health 80 100 105");
        Assert.Equal(LanguageManager.GetText("rate_us"), Text("Message"));
        Assert.Equal(105, recorder.lastEvent);
        // Showing the prompt saves today's day of the year, which blocks a second prompt the same
        // day.
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("lastActiveRateUs"));
        Assert.Contains("OpenURL market://", Output("tap BtnConfirm"));
        Assert.Equal(1, PlayerPrefs.GetInt("HasPlayerRate"));
        Assert.False(Shown("ConfirmPanel"));
        // Clearing the rated flag leaves only the day check in force, and that alone keeps the 210
        // event from prompting.
        PlayerPrefs.SetInt("HasPlayerRate", 0);
        Do("health 80 100 210");
        Assert.False(Shown("ConfirmPanel"));
    }

    [Theory]
    [InlineData("HasPlayerRate", 1)]
    [InlineData("lastActiveRateUs", -1)]
    public void RateUsIsNotSubscribedOnceRatedOrShownToday(string key, int value)
    {
        // A value of -1 stands for today's day of the year, so each case sets one of the two prefs
        // that keep rate-us from subscribing.
        PlayerPrefs.SetInt(key, value < 0 ? DateTime.Now.DayOfYear : value);
        Example.Start("MenuScreen");
        // With either pref set, the event prints nothing containing "---" and shows no prompt.
        Assert.DoesNotContain("---", Output("health 80 100 105"));
        Assert.False(Shown("ConfirmPanel"));
    }
}
