// Stands in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                EngineHost.Sync(this);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, enabledCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.Run(this, routine, null);
        public Coroutine StartCoroutine(string methodName) =>
            EngineHost.Run(this, (IEnumerator)EngineHost.Method(GetType(), methodName).Invoke(this, null), methodName);
        public void StopCoroutine(Coroutine routine) => EngineHost.Stop(c => c == routine);
        public void StopCoroutine(IEnumerator routine) => EngineHost.Stop(c => c.routine == routine);
        public void StopCoroutine(string methodName) => EngineHost.Stop(c => c.owner == this && c.method == methodName);
        public void StopAllCoroutines() => EngineHost.Stop(c => c.owner == this);
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;

        internal Coroutine() { }
    }
}
