// Stands in for UnityEngine.Animator and AnimatorStateInfo. What the animator controller would hold
// (states, lengths, the parameter that enters each, animation-end events) comes from the host as a
// StandIn.AnimatorController. Nothing moves: only state names and normalized times are kept.
using System;
using System.Collections.Generic;
using StandIn;

namespace StandIn
{
    [Serializable]
    public class AnimatorController
    {
        public string defaultState;
        public List<AnimState> states = new List<AnimState>();
    }

    [Serializable]
    public class AnimState
    {
        public string name;
        public float length = 1f;
        public string condition;  // "Damage" = trigger; "Expanded=true" / "Expanded=false" = bool; "AnimeType=3" = integer
        public string onEnd;      // method sent to the object's behaviours when a pass ends
        public string next;       // state entered after a pass, null = stay
        public bool loop;
    }
}

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string state;
        public AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }
        public float normalizedTime { get; }
        public bool IsName(string name) => state != null && state == name;
    }

    public class Animator : Behaviour
    {
        public AnimatorController controller;
        public float speed { get; set; } = 1f;

        [NonSerialized] AnimState state;
        [NonSerialized] float stateTime;
        [NonSerialized] int passes;

        internal override void Enabled() => Enter(controller?.defaultState);

        void Enter(string name)
        {
            state = controller?.states.Find(s => s.name == name);
            stateTime = 0f;
            passes = 0;
        }

        void Match(string condition, bool reenter)
        {
            if (!on) return;
            var s = controller?.states.Find(x => x.condition == condition);
            if (s != null && (reenter || s != state)) Enter(s.name);
        }

        public void SetTrigger(string name) => Match(name, true);
        public void SetBool(string name, bool value) => Match(name + "=" + (value ? "true" : "false"), false);
        public void SetInteger(string name, int value) => Match(name + "=" + value, false);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length = state?.length > 0 ? state.length : 1f;
            return new AnimatorStateInfo(state?.name, stateTime / length);
        }

        internal void Tick(float dt)
        {
            stateTime += dt * speed;
            if (state == null || state.length <= 0) return;
            if (stateTime < (passes + 1) * state.length) return;
            passes++;
            var ended = state;
            if (ended.onEnd != null && (passes == 1 || ended.loop)) Runtime.SendAll(gameObject, ended.onEnd);
            if (ended.next != null && ReferenceEquals(state, ended) && on) Enter(ended.next);
        }
    }
}
