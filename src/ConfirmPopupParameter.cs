/*
 * Pairs the confirm popup's message with the UnityEvent its confirm button invokes.
 */
using UnityEngine.Events;

public class ConfirmPopupParameter
{
    public string message;

    public UnityEvent confirmAction;

    public ConfirmPopupParameter(string message, UnityEvent confirmAction)
    {
        this.message = message;
        this.confirmAction = confirmAction;
    }
}
