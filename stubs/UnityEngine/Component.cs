// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: the script lifecycle, coroutines and invokes.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObject_;
        public GameObject gameObject { get { return gameObject_; } }
        public Transform transform { get { return gameObject_.transform; } }
        public override string name { get { return gameObject_.name; } set { gameObject_.name = value; } }
        public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }
        public T GetComponent<T>() where T : Component { return gameObject_.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject_.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject_.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return gameObject_.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value) { gameObject_.SendMessage(methodName, value); }
        public void SendMessageUpwards(string methodName, object value) { gameObject_.SendMessageUpwards(methodName, value); }

        internal override void DestroyNow()
        {
            if (destroyed_ || this is Transform) return;
            if (this is MonoBehaviour mb) Engine.Destroyed(mb);
            destroyed_ = true;
            gameObject_.components_.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;
        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (this is MonoBehaviour mb && gameObject_ != null && gameObject_.activeInHierarchy) Engine.EnabledChanged(mb, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken_, started_, onEnabled_;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Engine.CallMethod(this, methodName, null)); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done_;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds_;
        public WaitForSeconds(float seconds) { seconds_ = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
