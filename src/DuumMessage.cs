/// <summary>
/// Kinds of message that tutorial phases subscribe to.
/// </summary>
public enum DuumMessageType
{
    OnTutorialEventFire,
    OnHealthChanged
}

/// <summary>
/// A message with its values, e.g. a tutorial event id and its step.
/// </summary>
public class DuumMessage
{
    public DuumMessageType type;

    public int[] data;

    public DuumMessage(DuumMessageType type, int[] data)
    {
        this.type = type;
        this.data = data;
    }
}
