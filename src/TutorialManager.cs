using UnityEngine;
using System.IO;

/// <summary>
/// Starts the tutorial phases of its scene and saves them when the scene is left.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public Tutorial[] tutorials;

    private void Awake()
    {
        foreach (var tutorial in tutorials)
        {
            if (File.Exists(tutorial.SavePath)) tutorial.LoadFromJson();
            if (!tutorial.isCompleted) tutorial.Register();
        }
    }

    private void OnDestroy()
    {
        foreach (var tutorial in tutorials)
        {
            tutorial.Deactive();
            tutorial.SaveToJson();
        }
    }
}
