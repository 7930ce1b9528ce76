using System;
using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>
/// The animator controllers of the scenes and prefabs: their states, lengths in seconds, the
/// trigger or parameter that enters each, and the animation event sent when a state ends.
/// </summary>
public static class Animators
{
    static AnimState State(string name, float length, string condition = null, string onEnd = null, string next = null, bool loop = false)
    {
        return new AnimState { name = name, length = length, condition = condition, onEnd = onEnd, next = next, loop = loop };
    }

    static Animator Give(GameObject go, string defaultState, params AnimState[] states)
    {
        var animator = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        animator.controller = new AnimatorController { defaultState = defaultState };
        animator.controller.states.AddRange(states);
        return animator;
    }

    /// <summary>Windows and the touch guide: fade in, stay, fade out and tell OnAnimeEnd.</summary>
    public static Animator Window(GameObject go)
    {
        return Give(go, "Hidden", State("Hidden", 0.1f), State("FadeIn", 0.25f, "FadeIn", next: "Shown"),
            State("Shown", 1f, loop: true), State("FadeOut", 0.25f, "FadeOut", "OnAnimeEnd"));
    }

    /// <summary>An appearance that holds the game's buttons until OnEndAnime.</summary>
    public static Animator Modal(GameObject go)
    {
        return Give(go, "Appear", State("Appear", 0.5f, onEnd: "OnEndAnime", next: "Idle"), State("Idle", 1f, loop: true));
    }

    public static Animator Enemy(GameObject go)
    {
        return Give(go, "Idle", State("Idle", 1f, loop: true), State("Damage", 0.3f, "Damage", next: "Idle"),
            State("AttackBegin", 0.3f, "AttackBegin"), State("AttackEnd", 0.2f, "AttackEnd", next: "Idle"),
            State("EnemyDead", 1f, "Dead"));
    }

    public static Animator Camera(GameObject go)
    {
        return Give(go, "Idle", State("Idle", 1f, loop: true), State("CameraDie", 2f, "OnDead"));
    }

    /// <summary>Panels that fade away when the player dies.</summary>
    public static Animator Panel(GameObject go)
    {
        return Give(go, "Shown", State("Shown", 1f, loop: true), State("FadeOut", 1f, "FadeOut"));
    }

    /// <summary>Buttons that grow while pressed (ButtonOnFocus).</summary>
    public static Animator Focus(GameObject go)
    {
        return Give(go, "Normal", State("Normal", 0.1f, "Expanded=false"), State("Expanded", 0.1f, "Expanded=true"));
    }

    /// <summary>The attack effect: one state per battle motion, chosen by AnimeType.</summary>
    public static Animator AttackEffect(GameObject go)
    {
        var states = Enum.GetValues(typeof(Defs.BATTLE_MOTION)).Cast<Defs.BATTLE_MOTION>()
            .Select(m => State(m.ToString(), 0.5f, "AnimeType=" + (int)m)).ToList();
        states.Insert(0, State("Start", 0.5f));
        return Give(go, "Start", states.ToArray());
    }

    /// <summary>Effects that play once (texts, the level label); their scripts remove them.</summary>
    public static Animator Once(GameObject go, float length)
    {
        return Give(go, "Play", State("Play", length));
    }

    public static Animator Idle(GameObject go)
    {
        return Give(go, "Idle", State("Idle", 1f, loop: true));
    }
}
