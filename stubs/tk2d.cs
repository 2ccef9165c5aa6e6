// Stand-in for 2D Toolkit (tk2d): the UI item, sprite and text mesh that these scripts use.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;

    /// <summary>The host's tap: fires OnClick when the object is active.</summary>
    public void Click()
    {
        if (gameObject.activeInHierarchy && OnClick != null) Host.Run(OnClick);
    }
}

public class tk2dSprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = Color.white;

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}
