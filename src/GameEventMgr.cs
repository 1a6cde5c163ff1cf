/*
 * Keeps one combined delegate per event name. Registering adds a handler to the chain, and
 * executing calls the chain in the order the handlers were added.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Calls every handler registered under an event's name.
/// </summary>
public class GameEventMgr : Singleton<GameEventMgr>
{
    private Dictionary<string, Action> events = new Dictionary<string, Action>();
    public void RegisterEvent(string name, Action handler)
    {
        Action handlers;
        events.TryGetValue(name, out handlers);
        // For a new name handlers is null, and null + handler is just handler.
        events[name] = handlers + handler;
    }
    public void ExecuteEvent(string name)
    {
        Action handlers;
        if (events.TryGetValue(name, out handlers))
            handlers();
    }
}
