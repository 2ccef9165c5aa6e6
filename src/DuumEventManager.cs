using System.Collections.Generic;

/// <summary>
/// Passes each message to the tutorials subscribed to its type, in subscription order.
/// </summary>
public class DuumEventManager
{
    private static DuumEventManager instance;

    public static DuumEventManager Instance
    {
        get
        {
            if (instance == null) instance = new DuumEventManager();
            return instance;
        }
    }

    private readonly Dictionary<DuumMessageType, List<Tutorial>> subscribers = new Dictionary<DuumMessageType, List<Tutorial>>();

    public void AddSubcriber(DuumMessageType type, Tutorial tutorial)
    {
        if (!subscribers.ContainsKey(type)) subscribers[type] = new List<Tutorial>();
        subscribers[type].Add(tutorial);
    }

    public void RemoveSubcriber(DuumMessageType type, Tutorial tutorial)
    {
        if (subscribers.ContainsKey(type)) subscribers[type].Remove(tutorial);
    }

    public void SendMessage(DuumMessage message)
    {
        if (!subscribers.ContainsKey(message.type)) return;
        // Over a copy, since a Handler may unsubscribe.
        foreach (var tutorial in subscribers[message.type].ToArray()) tutorial.Handler(message);
    }
}
