using UnityEngine;
using System.IO;

/// <summary>
/// A scripted tutorial phase: one panel prefab a step, saved to a .tut file once it is left.
/// </summary>
public abstract class Tutorial : ScriptableObject
{
    protected const string SAVE_FOLDER = "/Tutorials/";

    public GameObject[] tutorials;

    public bool isCompleted;

    protected GameObject lastTutorialPanel;

    protected DuumMessageType type;

    public abstract void Register();

    public abstract void Deactive();

    public abstract void LoadFromJson();

    public abstract void Handler(DuumMessage message);

    /// <summary>
    /// The file that LoadFromJson reads.
    /// </summary>
    public string SavePath
    {
        get { return Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut"; }
    }

    public void SaveToJson()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
        File.WriteAllText(SavePath, JsonUtility.ToJson(this));
    }
}
