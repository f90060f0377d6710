// Stand-in for the Unity engine's Animator: a plain state machine over a controller description
// (states with a length, events at times that call a public method on the animator's GameObject,
// children set active on entry, the state that follows, transitions on triggers and bools). A
// blank controller has no states: a played state ends at once and triggers are kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimatorState
    {
        public string name;
        public float length = 1f;
        public bool loop;
        /// <summary>The state entered when this one ends (none: it holds its last frame).</summary>
        public string next;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        /// <summary>Children of the animator's object set active or inactive on entry, as a clip's curves do.</summary>
        public Dictionary<string, bool> active = new Dictionary<string, bool>();
    }

    public class AnimatorTransition
    {
        /// <summary>The state it leaves; null for any state.</summary>
        public string from;
        public string to;
        public string trigger;
        public string boolName;
        public bool boolValue = true;
    }

    public class RuntimeAnimatorController : Object
    {
        public string defaultState;
        public List<AnimatorState> states = new List<AnimatorState>();
        public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
        public AnimatorState State(string name) => states.FirstOrDefault(s => s.name == name);
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string stateName) => name == stateName;
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        AnimatorState current;
        float stateTime;
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();

        public float speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set { controller = value; Enter(controller?.defaultState); }
        }

        internal void OnAwake() { if (current == null) Enter(controller?.defaultState); }

        public static int StringToHash(string name)
        {
            // Unlike Unity's fixed StringToHash values, this hash differs, and .NET may seed it
            // anew each run; an id not made here reaches SetFloat(int) as its digits.
            int h = name.GetHashCode(StringComparison.Ordinal);
            hashes[h] = name;
            return h;
        }
        static string Name(int id) => hashes.TryGetValue(id, out string n) ? n : id.ToString();

        public void Play(string stateName) => Play(stateName, 0, 0f);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            // A name the controller lacks leaves the animator in no state, where Unity warns and
            // stays in its current state.
            Enter(stateName);
            if (current != null) stateTime = normalizedTime * current.length;
        }

        /// <summary>
        /// The transition is taken at once, with no blend, and the new state's entry events fire
        /// before SetTrigger returns; Unity takes it during its animation update.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); Evaluate(); }
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) { parameters[name] = value; Evaluate(); }
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        /// <summary>
        /// Float and integer parameters are only stored: no transition condition here reads them,
        /// unlike Unity.
        /// </summary>
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetFloat(int id, float value) => SetFloat(Name(id), value);
        public void SetInteger(string name, int value) => parameters[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { name = current?.name };

        void Enter(string stateName)
        {
            AnimatorState s = controller?.State(stateName);
            current = s;
            stateTime = 0f;
            if (s == null) return;
            foreach (KeyValuePair<string, bool> a in s.active) transform.Find(a.Key)?.gameObject.SetActive(a.Value);
            FireEvents(-1f, 0f);
        }

        void Evaluate()
        {
            if (controller == null || !isActiveAndEnabled) return;
            for (int guard = 0; guard < 8; guard++)
            {
                AnimatorTransition t = controller.transitions.FirstOrDefault(x =>
                    (x.from == null || x.from == current?.name) && x.to != current?.name &&
                    (x.trigger == null || triggers.Contains(x.trigger)) &&
                    (x.boolName == null || GetBool(x.boolName) == x.boolValue) &&
                    (x.trigger != null || x.boolName != null));
                if (t == null) return;
                if (t.trigger != null) triggers.Remove(t.trigger);
                Enter(t.to);
            }
        }

        void FireEvents(float from, float to)
        {
            AnimatorState s = current;
            foreach (AnimationEvent e in s.events.ToList())
            {
                if (e.time > from && e.time <= to)
                {
                    gameObject.SendMessage(e.functionName);
                    if (current != s) return;
                }
            }
        }

        internal void Tick(float deltaTime)
        {
            Evaluate();
            if (current == null) return;
            float before = stateTime;
            stateTime += deltaTime * speed;
            FireEvents(before, stateTime);
            if (current == null || stateTime < current.length) return;
            if (current.next != null && controller.State(current.next) != null) Enter(current.next);
            else if (current.loop) { stateTime -= current.length; FireEvents(-1f, stateTime); }
            else stateTime = current.length;
        }
    }
}
