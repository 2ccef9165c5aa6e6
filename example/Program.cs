// The host's part, as Unity would play it: the assets, each scene's objects as its scene file
// holds them (serialized fields, button wiring), and a console in place of screen and touch.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Guns;

/// <summary>
/// Builds each scene in code the way its scene file would, then drives it from console commands and
/// prints the scene tree after each one.
/// </summary>
public static class Example
{
    public static void Main(string[] args)
    {
        // Invariant culture makes float.Parse and int.Parse accept, and Print write, a dot for
        // decimals whatever the machine's locale, e.g. "wait 0.5".
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // GAME_DATA, when set, moves the folder under which tutorial phases save and load their
        // .tut files; unset keeps Unity's default.
        Application.persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? Application.persistentDataPath;
        // The first argument names the starting scene; with none the menu opens.
        Start(args.Length > 0 ? args[0] : "MenuScreen");
        Print();
        // Reads commands until end of input; each is echoed, run and followed by a full print of
        // the scene.
        for (string line; (line = Console.ReadLine()) != null; )
        {
            Console.WriteLine("> " + line);
            Execute(line);
            Print();
        }
    }

    /// <summary>Makes the tutorial assets, registers the scenes and loads the first one.</summary>
    public static void Start(string scene)
    {
        // The phase assets are made once here and shared by the scene factories below, so one
        // phase object keeps its in-memory state across scene loads.
        var phase2 = Asset<TutorialPhase2>("Tap Explore to see the levels", "Tap Fight to play");
        var phase3 = Asset<TutorialPhase3>("Choose level 1", "Collect your reward");
        var phase4 = Asset<TutorialPhase4>("Low on health? Use the heal item");
        var phase5 = Asset<TutorialPhase5>("The shop is open");
        var phase7 = Asset<TutorialPhase7>("Switch your gun");
        var phase8 = Asset<TutorialPhase8>("Choose level 4", "Collect your reward", "Visit the armory");
        var phase9 = Asset<TutorialPhase9>("Level done! Boost your attack");
        var phase14 = Asset<TutorialPhase14>("Next planet", "Previous planet", "Explore this planet", "Continue");
        var rateUs = Asset<TutorialRateUs>();
        var upgradeGun = Asset<TutorialUpgradeGun>("Upgrade your gun with gold");
        // Each entry is a factory run when that scene loads, building its objects afresh.
        Host.Scenes["MenuScreen"] = () => Menu(phase2, phase3, phase4, phase5, phase8, phase14, rateUs);
        Host.Scenes["GameplayScreen"] = () => Gameplay(phase4, phase7, phase9, rateUs);
        // The menu's phases check the scene, so the other menu-side scenes hold them too.
        Host.Scenes["InventoryScreen"] = () => Inventory(phase2, phase3, phase5, phase8, upgradeGun);
        Host.Scenes["ShopScreen"] = () => Shop(phase2, phase3, phase5, phase8);
        SceneManager.LoadScene(scene);
        // A zero-second step follows the load, as Execute does after each command, before the
        // first Print.
        Host.Step(0);
    }

    public static void Execute(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless; an empty line leaves no
        // words, and words[0] then throws into the usage branch.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "tap":
                    // Finds the object by name; a missing object, or one without a tk2dUIItem, is
                    // reported rather than tapped.
                    var item = GameObject.Find(words[1])?.GetComponent<tk2dUIItem>();
                    if (item == null) Console.WriteLine("nothing to tap named " + words[1]);
                    else item.Click();
                    break;
                case "wait":
                    // Advances the host by the given seconds; returning skips the zero-second step
                    // below, since this call already stepped.
                    Host.Step(float.Parse(words[1]));
                    return;
                case "tutorial":
                case "health":
                    var type = words[0] == "tutorial" ? DuumMessageType.OnTutorialEventFire : DuumMessageType.OnHealthChanged;
                    // Every remaining word must be an int: "tutorial 3 1" sends
                    // OnTutorialEventFire with data [3, 1]; a bad number throws FormatException
                    // into the usage branch.
                    var message = new DuumMessage(type, words.Skip(1).Select(int.Parse).ToArray());
                    // The message reaches whichever tutorials are subscribed to its type at that
                    // moment.
                    Host.Run(() => DuumEventManager.Instance.SendMessage(message));
                    break;
                default:
                    // Unknown commands take the format-error path so the usage is printed.
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            // Only format and index errors are caught; any other exception from a handler
            // propagates out of Main.
            Console.WriteLine("commands: tap NAME, wait SECONDS, tutorial A [B], health A B C");
            return;
        }
        // After a tap or a message, a zero-second step runs, as after loading a scene.
        Host.Step(0);
    }

    /// <summary>The scene name, timeScale, gold, and each active object with its text and sprite.</summary>
    public static void Print()
    {
        // Gold is read straight from PlayerPrefs and defaults to 0 when it was never set.
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "] timeScale " + Time.timeScale + ", gold " + PlayerPrefs.GetInt("gold", 0));
        foreach (var root in Host.Roots) Print(root, "  ");
    }

    private static void Print(GameObject go, string indent)
    {
        // An inactive object hides its whole subtree, even its active children.
        if (!go.activeSelf) return;
        var leaves = new List<string>();
        var branches = new List<GameObject>();
        for (var i = 0; i < go.transform.childCount; i++)
        {
            var child = go.transform.GetChild(i).gameObject;
            if (!child.activeSelf) continue;
            // Childless children print inline after their parent, while children with children get
            // their own deeper line, e.g. Player: Stats "HP 40/100 DMG 10".
            if (child.transform.childCount == 0) leaves.Add(Describe(child));
            else branches.Add(child);
        }
        Console.WriteLine(indent + Describe(go) + (leaves.Count > 0 ? ": " + string.Join(", ", leaves) : ""));
        foreach (var branch in branches) Print(branch, indent + "  ");
    }

    private static string Describe(GameObject go)
    {
        var text = go.GetComponent<tk2dTextMesh>();
        var sprite = go.GetComponent<tk2dSprite>();
        // Text is quoted and the sprite name bracketed, each followed by its tint when it is not
        // white, e.g. Crosshair [crosshair].
        return go.name + (text != null ? " \"" + text.text + "\"" + Tint(text.color) : "")
            + (sprite != null ? " [" + sprite.spriteName + "]" + Tint(sprite.color) : "");
    }

    private static string Tint(Color color)
    {
        // White is omitted; other colours print with up to two decimals, so green prints as
        // (0,1,0).
        return color == Color.white ? "" : string.Format(" ({0:0.##},{1:0.##},{2:0.##})", color.r, color.g, color.b);
    }

    private static T Asset<T>(params string[] hints) where T : Tutorial, new()
    {
        var tutorial = ScriptableObject.CreateInstance<T>();
        // The asset name, e.g. TutorialPhase2, also names its .tut save file.
        tutorial.name = typeof(T).Name;
        // One panel per hint, in order, so step i of a phase uses the panel built from hint i.
        tutorial.tutorials = hints.Select(hint => Panel(typeof(T).Name + "Panel", hint)).ToArray();
        return tutorial;
    }

    private static GameObject Panel(string name, string hint)
    {
        // Built as panel, then Content, then the Hint label and Mask button under Content, so
        // hiding Content hides both.
        var panel = Child(null, name);
        var content = Child(panel, "Content");
        Label(content, "Hint", hint);
        var view = panel.AddComponent<TutorialPanel>();
        Set(view, "content", content);
        Set(view, "btnMask", Button(content, "Mask", null));
        return panel;
    }

    private static void Menu(params Tutorial[] tutorials)
    {
        var root = Child(null, "Menu");
        var menu = root.AddComponent<MenuController>();
        var chapters = root.AddComponent<ChapterViewController>();
        Set(menu, "lbChapter", Label(root, "Chapter", ""));
        Button(root, "BtnPrevious", menu.PreviousChapter);
        Button(root, "BtnNext", menu.NextChapter);
        Button(root, "BtnExplore", chapters.OnClickExplorePlanet);
        // The shop and armory buttons start active; MenuController.Start then sets their
        // visibility from saved tutorial progress.
        menu.btnShop = Button(root, "BtnShop", () => ShopHelper.OpenShop(ShopProductType.Gun)).gameObject;
        menu.btnArmony = Button(root, "BtnArmory", () => SceneTools.LoadScene("InventoryScreen")).gameObject;
        // The level list starts hidden until BtnExplore shows it.
        var levelList = Child(null, "LevelView", false);
        var levelView = levelList.AddComponent<LevelView>();
        Set(chapters, "levelView", levelView);
        // Level1 to Level4 carry 50, 100, 150 and 300 gold; tapping Level2 shows 100 on the reward
        // view.
        levelView.levels = new[] { 50, 100, 150, 300 }.Select((gold, i) =>
        {
            var level = Button(levelList, "Level" + (i + 1), null);
            var element = level.gameObject.AddComponent<LevelElement>();
            element.gold = gold;
            level.OnClick += () => levelView.OnClickLevel(element);
            return level.gameObject;
        }).ToArray();
        // The reward view starts hidden; LevelRewardsView.Show opens it and collecting closes it
        // again.
        var reward = Child(levelList, "Reward", false);
        var rewardsView = reward.AddComponent<LevelRewardsView>();
        Set(rewardsView, "lbGold", Label(reward, "Gold", ""));
        Button(reward, "BtnCollect", rewardsView.OnClickCollect);
        levelView.rewardViews = new[] { reward };
        Button(levelList, "BtnFight", menu.OnClickStartLevel);
        // TutorialManager loads and registers the phases in the order Start passed them.
        Manager(tutorials);
        ConfirmPopup();
    }

    private static void Gameplay(params Tutorial[] tutorials)
    {
        var hud = Child(null, "Hud");
        var ui = hud.AddComponent<UiGameplayController>();
        ui.crosshair = Child(hud, "Crosshair").AddComponent<tk2dSprite>();
        ui.crosshair.SetSprite("crosshair");
        var clip = Child(hud, "Clip").AddComponent<GunClipView>();
        clip.labelAmmo = Label(clip.gameObject, "Ammo", "");
        clip.labelMagazine = Label(clip.gameObject, "Magazine", "");
        var gunList = Child(null, "Guns").AddComponent<GunList>();
        Set(gunList, "gunClip", clip);
        // Each tuple is name, ammo and magazine; the guns start inactive, GunList shows the first
        // on Start, and SwitchWeapon cycles Pistol, Rifle, Shotgun, Pistol.
        gunList.guns = new[] { ("Pistol", 12, 5), ("Rifle", 30, 3), ("Shotgun", 8, 4) }.Select(g =>
        {
            var gun = Child(gunList.gameObject, g.Item1, false).AddComponent<Gun>();
            gun.ammo = g.Item2;
            gun.magazine = g.Item3;
            return gun;
        }).ToArray();
        ui.switchGunButton = Button(hud, "BtnSwitchGun", gunList.SwitchWeapon).gameObject;
        var player = Child(null, "Player").AddComponent<Player>();
        // Health starts below max so the heal item has room: 40 plus 50 gives 90, and a second
        // heal caps at 100.
        player.health = 40;
        player.maxHealth = 100;
        player.damage = 10;
        Set(player, "lbStats", Label(player.gameObject, "Stats", ""));
        var items = Child(null, "Items").AddComponent<ItemButtonsInitializer>().gameObject;
        // Item buttons are made without a handler, then wired to the component added to the same
        // object.
        var heal = Button(items, "BtnHeal", null).gameObject.AddComponent<HealItem>();
        heal.GetComponent<tk2dUIItem>().OnClick += heal.ActivateItemEffect;
        var booster = Button(items, "BtnBooster", null).gameObject.AddComponent<AttackBoosterItem>();
        booster.GetComponent<tk2dUIItem>().OnClick += booster.ActivateItemEffect;
        Manager(tutorials);
        ConfirmPopup();
    }

    private static void Inventory(params Tutorial[] tutorials)
    {
        Child(null, "ArmoryContext").AddComponent<ArmoryContextView>();
        var root = Child(null, "Armory");
        var armory = root.AddComponent<ArmoryPopup>();
        Set(armory, "btnBack", Button(root, "BtnBack", null));
        Button(root, "BtnInventory", armory.OpenInventory);
        Button(root, "BtnCharacter", armory.OpenCharacter);
        var inventory = Child(root, "Inventory").AddComponent<InventoryPopup>();
        // The inventory list and the character's item list each get their own two-row gun bag.
        Set(inventory, "rows", GunBag(inventory.gameObject));
        Set(armory, "inventory", inventory);
        var character = Child(root, "Character").AddComponent<CharacterPopup>();
        Set(character, "characterSelector", Label(character.gameObject, "CharacterSelector", "Choose a slot").gameObject);
        Set(character, "btnChange", Button(character.gameObject, "BtnChange", null));
        // One slot view per slot, named SlotPrimary and SlotSecondary.
        Set(character, "itemSlots", new[] { ItemSlot.Primary, ItemSlot.Secondary }.Select(slot => SlotView(character.gameObject, slot)).ToArray());
        // The character's gun list starts hidden.
        character.itemInventory = Child(character.gameObject, "ItemList", false).AddComponent<ItemInventoryView>();
        Set(character.itemInventory, "rows", GunBag(character.itemInventory.gameObject));
        Set(armory, "character", character);
        Manager(tutorials);
    }

    private static void Shop(params Tutorial[] tutorials)
    {
        var root = Child(null, "Shop");
        // Shows the product type that OpenShop last set; loading the scene directly shows the
        // default, Gun.
        Label(root, "Products", ShopHelper.productType.ToString());
        Button(root, "BtnBack", () => SceneTools.LoadScene("MenuScreen"));
        Manager(tutorials);
    }

    private static GunBagItemRowView[] GunBag(GameObject parent)
    {
        // Two rows of three cells, named Cell0 to Cell5 across the rows; with five guns in
        // AllGuns, Cell5 gets no data.
        return Enumerable.Range(0, 2).Select(r =>
        {
            var row = Child(parent, "Row" + r).AddComponent<GunBagItemRowView>();
            row.itemViews = Enumerable.Range(r * 3, 3).Select(i => Cell(row.gameObject, "Cell" + i)).ToArray();
            return row;
        }).ToArray();
    }

    private static BaseInventoryItemView Cell(GameObject parent, string name)
    {
        // Each cell is a button so it can be tapped; its icon, name and tier sit under it, and its
        // markers start hidden.
        var cell = Button(parent, name, null).gameObject.AddComponent<GunBagItemView>();
        cell.iconSprite = Child(cell.gameObject, "Icon").AddComponent<tk2dSprite>();
        cell.lbName = Label(cell.gameObject, "Name", "");
        cell.tierView = Label(cell.gameObject, "Tier", "").gameObject.AddComponent<GunTierView>();
        Set(cell.tierView, "lbTier", cell.tierView.GetComponent<tk2dTextMesh>());
        cell.objNew = Child(cell.gameObject, "New", false);
        cell.objLock = Child(cell.gameObject, "Lock", false);
        cell.objEquipped = Child(cell.gameObject, "Equipped", false);
        cell.objSelected = Child(cell.gameObject, "Selected", false);
        return cell;
    }

    private static ItemSlotView SlotView(GameObject parent, ItemSlot slot)
    {
        var view = Button(parent, "Slot" + slot, null).gameObject.AddComponent<ItemSlotView>();
        view.slot = slot;
        Set(view, "iconSprite", Child(view.gameObject, "Icon").AddComponent<tk2dSprite>());
        Set(view, "lbName", Label(view.gameObject, "Name", ""));
        Set(view, "objSelected", Child(view.gameObject, "Selected", false));
        return view;
    }

    private static void Manager(Tutorial[] tutorials)
    {
        // One manager per scene, holding that scene's phases.
        Child(null, "TutorialManager").AddComponent<TutorialManager>().tutorials = tutorials;
    }

    private static void ConfirmPopup()
    {
        var popup = Child(null, "ConfirmPopup").AddComponent<ConfirmPopup>();
        // The panel starts hidden until the confirm signal shows it.
        var panel = Child(popup.gameObject, "ConfirmPanel", false);
        Set(popup, "panel", panel);
        Set(popup, "lbMessage", Label(panel, "Message", ""));
        Set(popup, "btnConfirm", Button(panel, "BtnConfirm", null));
    }

    private static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        // A null parent makes the object a root of the scene.
        go.transform.SetParent(parent?.transform);
        // Objects are active by default; passing false builds ones that a later tap or Start
        // reveals.
        go.SetActive(active);
        return go;
    }

    private static tk2dTextMesh Label(GameObject parent, string name, string text)
    {
        var label = Child(parent, name).AddComponent<tk2dTextMesh>();
        label.text = text;
        return label;
    }

    private static tk2dUIItem Button(GameObject parent, string name, Action onClick)
    {
        var button = Child(parent, name).AddComponent<tk2dUIItem>();
        // A null action leaves the button to be wired by its component.
        if (onClick != null) button.OnClick += onClick;
        return button;
    }

    /// <summary>Sets a serialized field, private ones too, as a scene file does.</summary>
    private static void Set(object target, string field, object value)
    {
        FieldInfo info;
        // Walks up the base types until the field is found, so inherited private fields can be
        // set; a name found nowhere reaches a null type and throws.
        for (var type = target.GetType(); (info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null; ) type = type.BaseType;
        info.SetValue(target, value);
    }
}
