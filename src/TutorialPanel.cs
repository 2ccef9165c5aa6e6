using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Highlight panel of a tutorial step; a tap on its mask invokes e_OnClickMaskBtn.
/// </summary>
public class TutorialPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject content;

    [SerializeField]
    private tk2dUIItem btnMask;

    public UnityEvent e_OnClickMaskBtn = new UnityEvent();

    private float openDelay;

    private bool pauseOnOpen;

    private void Awake()
    {
        btnMask.OnClick += () => e_OnClickMaskBtn.Invoke();
    }

    /// <summary>
    /// Hides the panel for that many seconds of real time, so it also opens while the game is paused.
    /// </summary>
    public void DelayOpen(float seconds, bool pause)
    {
        content.SetActive(false);
        openDelay = seconds;
        pauseOnOpen = pause;
    }

    private void Update()
    {
        if (content.activeSelf) return;
        openDelay -= Time.unscaledDeltaTime;
        if (openDelay > 0) return;
        content.SetActive(true);
        if (pauseOnOpen) Time.timeScale = 0;
    }
}
