// Stands in for the Unity engine: behaviours, their coroutines and delayed calls.
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Returns nothing here, while Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Resume(new Host.Coroutine { Owner = this, Body = routine });
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Call(methodName));
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Coroutine { Owner = this, MethodName = methodName, Frame = Host.frame + Host.Frames(time) });
        }

        public bool IsInvoking(string methodName)
        {
            return Host.invokes.Any(invoke => invoke.Owner == this && invoke.MethodName == methodName);
        }

        /// <summary>
        /// Calls the method of that name, private ones too, if this behaviour has one.
        /// </summary>
        internal object Call(string methodName, params object[] arguments)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method == null ? null : method.Invoke(this, arguments);
        }

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour clone = (MonoBehaviour)base.CloneFor(owner);
            clone.awoken = false;
            clone.started = false;
            return clone;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
