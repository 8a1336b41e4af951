/*
 * Routes string-keyed events to handlers. Register chains the handlers for a type into one
 * multicast delegate, and UnRegister takes one back out. PushEvent wraps the sender and extra
 * arguments in an Event and calls the chain synchronously. Release drops every registration.
 */
using System.Collections.Generic;
using System;

internal class EventManager : Singleton<EventManager>
{
    public delegate void EventHandler(object sender, Event e);

    private readonly Dictionary<string, EventHandler> m_dicHandlerDic = new Dictionary<string, EventHandler>();

    public bool Init()
    {
        return true;
    }

    public void Register(string type, EventHandler handler)
    {
        if (!m_dicHandlerDic.ContainsKey(type))
        {
            m_dicHandlerDic.Add(type, handler);
        }
        else
        {
            // Registering the same handler twice makes it run twice per push.
            m_dicHandlerDic[type] = (EventHandler)Delegate.Combine(m_dicHandlerDic[type], handler);
        }
    }
    public void UnRegister(string type, EventHandler handler)
    {
        if (!m_dicHandlerDic.ContainsKey(type))
        {
            return;
        }
        // Removing the last handler leaves the key with a null value, which PushEvent checks for.
        m_dicHandlerDic[type] = (EventHandler)Delegate.Remove(m_dicHandlerDic[type], handler);
    }
    public void PushEvent(string type, object obj, params object[] args)
    {
        // The event is built even when no handler is registered for the type.
        Event eventArgs = new Event();
        eventArgs.type = type;
        eventArgs.obj = obj;

        MEventArgs e = new MEventArgs();
        e.args = args;

        eventArgs.eventArgs = e;
        //ProcessEvent
        if (m_dicHandlerDic.ContainsKey(type))
        {
            if (m_dicHandlerDic[type] != null)
            {
                m_dicHandlerDic[type](obj, eventArgs);
            }
        }
    }


    public void Release()
    {
        m_dicHandlerDic.Clear();
    }
}

public class Event
{
    public string type;
    public object obj;
    public MEventArgs eventArgs;
}

public class MEventArgs : EventArgs
{
    public object[] args;
}
