// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and persistent ones (a target
// and a method name, as a scene stores them), which Instantiate points at the cloned target.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<(Object target, string method, object argument)> persistent = new List<(Object, string, object)>();

        /// <summary>A listener saved with the scene, as the Inspector adds it, with or without a fixed argument.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null) { persistent.Add((target, methodName, argument)); }

        protected void InvokePersistent(object[] args)
        {
            foreach (var (target, method, argument) in persistent.ToArray())
            {
                if (target == null) continue;
                object[] given = argument != null ? new[] { argument } : args;
                // The method is picked by name and by a parameter count no larger than the
                // arguments given, taking the first that fits and throwing if none does; Unity
                // resolves a persistent listener by its name and exact parameter types.
                var info = target.GetType().GetMethods().First(m => m.Name == method && m.GetParameters().Length <= given.Length);
                try
                {
                    info.Invoke(target, info.GetParameters().Length == 0 ? null : given);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    Engine.LogException(e.InnerException);
                }
            }
        }

        internal UnityEventBase CloneWith(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistent = persistent.Select(p => (map.TryGetValue(p.target, out Object t) ? t : p.target, p.method, p.argument)).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg)
        {
            InvokePersistent(new object[] { arg });
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg);
        }
    }
}
