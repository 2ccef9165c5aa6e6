using strange.extensions.signal.impl;

/// <summary>
/// Signals shared by every scene.
/// </summary>
public class SignalManager
{
    public static readonly SignalManager Instance = new SignalManager();

    public readonly Signal<ConfirmPopupParameter> showConfirmPopupSignal = new Signal<ConfirmPopupParameter>();
}
