// Small working replacement for the vp_Timer library, written from the game's calls: In calls a
// callback once, delay seconds later, from a hidden object's Update in the player loop.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();

    /// <summary>Active while its callback waits; Cancel stops it.</summary>
    public class Handle
    {
        internal float due;
        internal Callback callback;

        public bool Active => callback != null;

        public void Cancel()
        {
            callback = null;
        }
    }

    static vp_Timer host;
    static readonly List<Handle> waiting = new List<Handle>();

    /// <summary>A handle given again is moved to the new callback; it may be null.</summary>
    public static void In(float delay, Callback callback, Handle timerHandle = null)
    {
        if (host == null || host.destroyed)
        {
            waiting.Clear();
            host = new GameObject("vp_Timer").AddComponent<vp_Timer>();
        }
        Handle handle = timerHandle ?? new Handle();
        handle.due = Time.time + delay;
        handle.callback = callback;
        if (!waiting.Contains(handle))
        {
            waiting.Add(handle);
        }
    }

    void Update()
    {
        foreach (Handle handle in waiting.ToArray())
        {
            if (handle.Active && handle.due <= Time.time)
            {
                Callback callback = handle.callback;
                handle.callback = null;
                callback();
            }
        }
        waiting.RemoveAll(h => !h.Active);
    }
}
