// Stand-in for the NGUI components that the game's shop and gift button use (global namespace).
// Nothing is drawn: a button runs its onClick list when the host clicks it. Only the members that
// the game calls are here.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate : UnityHost.ICopyable
{
    public delegate void Callback();
    readonly Callback call;

    public EventDelegate(Callback call) { this.call = call; }

    public void Execute() { if (call != null) call(); }

    /// <summary>A copied button calls the copy of its target, when the target was copied too.</summary>
    public object CopyFor(Func<object, object> remap)
    {
        object target = call == null || call.Target == null ? null : remap(call.Target);
        if (target == null || ReferenceEquals(target, call.Target)) return new EventDelegate(call);
        return new EventDelegate((Callback)Delegate.CreateDelegate(typeof(Callback), target, call.Method));
    }
}

public class UIButton : MonoBehaviour, UnityHost.IClickable
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Runs onClick only while the button is enabled and its object active.</summary>
    public bool TryClick()
    {
        if (!enabled || !gameObject.activeInHierarchy) return false;
        for (int i = 0; i < onClick.Count; i++) onClick[i].Execute();
        return true;
    }
}

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color = Color.white;
}

public class UITexture : MonoBehaviour
{
    public Color color = Color.white;
}

/// <summary>Only its enabled flag is used.</summary>
public class TweenColor : MonoBehaviour { }
