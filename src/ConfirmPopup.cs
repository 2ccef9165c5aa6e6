/*
 * Listens to the shared confirm signal from Awake until destroyed, and keeps the last shown
 * parameter until the confirm tap uses it.
 */
using UnityEngine;

/// <summary>
/// Shows a message from showConfirmPopupSignal; its confirm button runs the action and hides it.
/// </summary>
public class ConfirmPopup : MonoBehaviour
{
    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private tk2dTextMesh lbMessage;

    [SerializeField]
    private tk2dUIItem btnConfirm;

    private ConfirmPopupParameter parameter;

    private void Awake()
    {
        SignalManager.Instance.showConfirmPopupSignal.AddListener(Show);
        btnConfirm.OnClick += OnClickConfirm;
    }

    private void OnDestroy()
    {
        SignalManager.Instance.showConfirmPopupSignal.RemoveListener(Show);
    }

    private void Show(ConfirmPopupParameter parameter)
    {
        // A second signal before confirming replaces the pending action, so only the latest one
        // runs.
        this.parameter = parameter;
        lbMessage.text = parameter.message;
        panel.SetActive(true);
    }

    private void OnClickConfirm()
    {
        parameter.confirmAction.Invoke();
        panel.SetActive(false);
    }
}
