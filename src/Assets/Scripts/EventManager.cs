/*
 * A global event hub keyed by name. StartListening combines a listener into the multicast delegate
 * stored under that name. StopListening removes it and drops the key once no listeners remain.
 * TriggerEvent invokes whatever is stored, and does nothing for a name with no listeners.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class EventManager
{
    static Dictionary<string, UnityAction> eventDictionary = new Dictionary<string, UnityAction>();

    public static void StartListening(string eventName, UnityAction listener)
    {
        UnityAction thisEvent;
        if (eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            // Adding the same listener twice makes it run twice on each trigger.
            eventDictionary[eventName] = thisEvent + listener;
        }
        else
        {
            eventDictionary.Add(eventName, listener);
        }
    }

    public static void StopListening(string eventName, UnityAction listener)
    {
        UnityAction thisEvent;
        if (eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent -= listener;
            if (thisEvent == null)
            {
                // Removing the key instead of storing null keeps TriggerEvent from invoking a null
                // delegate.
                eventDictionary.Remove(eventName);
            }
            else
            {
                eventDictionary[eventName] = thisEvent;
            }
        }
    }

    public static void TriggerEvent(string eventName)
    {
        UnityAction thisEvent;
        if (eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent();
        }
    }
}
