// Stand-in for Unity's player loop: the lifecycle messages (Awake, OnEnable, Start, OnDisable,
// OnDestroy), coroutines, Invoke and end-of-frame destruction. host/ calls Engine.Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class PendingInvoke { public MonoBehaviour owner; public string method; public float due; public long order; }

        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static long invokeOrder;

        /// <summary>Called once a frame, after coroutines, by the networking stand-in.</summary>
        public static event Action AfterFrame;

        /// <summary>Exceptions thrown by scripts, logged as Unity logs them; tests read the count.</summary>
        public static int ExceptionCount { get; private set; }

        internal static void Register(GameObject go) { all.Add(go); }

        /// <summary>Forgets every object, coroutine and scene, as a fresh start of the player does.</summary>
        public static void Reset()
        {
            foreach (GameObject go in all)
            {
                go.destroyed = true;
                foreach (Component component in go.components) component.destroyed = true;
            }
            all.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            AfterFrame = null;
            ExceptionCount = 0;
            Time.time = Time.deltaTime = 0;
            Time.frameCount = 0;
            SceneManagement.SceneManager.Reset();
        }

        internal static IEnumerable<GameObject> AllObjects() { return all.Where(g => !g.destroyed).ToArray(); }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour behaviour in pendingStart.ToArray())
            {
                pendingStart.Remove(behaviour);
                if (behaviour.destroyed || behaviour.started || !behaviour.isActiveAndEnabled) continue;
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (Coroutine routine in coroutines.ToArray())
            {
                if (!routine.stopped && !routine.finished && routine.steppedAt != Time.frameCount && routine.Ready()) Step(routine);
            }
            coroutines.RemoveAll(c => c.stopped || c.finished);
            foreach (PendingInvoke call in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ThenBy(i => i.order).ToArray())
            {
                invokes.Remove(call);
                // A name that matches no parameterless method throws MissingMethodException out of
                // Frame here, where Unity logs an error instead.
                if (call.owner != null) Call(call.owner, FindMethod(call.owner.GetType(), call.method));
            }
            SceneManagement.SceneManager.Advance();
            AfterFrame?.Invoke();
            DestroyPending();
        }

        static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object target = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (target.destroyed) continue;
                if (target is GameObject go) DestroyTree(go, true);
                else if (target is Component component)
                {
                    if (component is Behaviour b && b.enableCalled) Disable(b);
                    if (component.awoken) Send(component, "OnDestroy");
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }
        }

        /// <summary>Destroys at once, as happens to a scene's objects when it unloads.</summary>
        internal static void DestroyTree(GameObject go, bool detach)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy && go.Live) Deactivate(go);
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject, false);
            foreach (Component component in go.components.ToArray())
            {
                if (component.awoken) Send(component, "OnDestroy");
                component.destroyed = true;
            }
            go.destroyed = true;
            if (detach && go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            all.Remove(go);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.Live || !go.activeInHierarchy) return;
            foreach (Component component in go.components.ToArray())
            {
                if (!component.destroyed && !component.awoken) Awaken(component);
                else if (component is Behaviour b && b.isEnabled && !b.enableCalled) Enable(b);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active) Activate(child.gameObject);
            }
        }

        internal static void Awaken(Component component)
        {
            component.awoken = true;
            Send(component, "Awake");
            if (component is Behaviour b && b.isEnabled && !component.destroyed && component.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour behaviour)
        {
            behaviour.enableCalled = true;
            Send(behaviour, "OnEnable");
            if (behaviour is MonoBehaviour mono && !mono.started && !pendingStart.Contains(mono)) pendingStart.Add(mono);
        }

        internal static void Disable(Behaviour behaviour)
        {
            behaviour.enableCalled = false;
            Send(behaviour, "OnDisable");
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is Behaviour b && b.enableCalled) Disable(b);
                if (component is MonoBehaviour mono) StopCoroutines(mono, null);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active) Deactivate(child.gameObject);
            }
        }

        static void Send(Component component, string message)
        {
            MethodInfo method = FindMethod(component.GetType(), message, false);
            if (method == null) return;
            object result = Call(component, method);
            // Any message that returns an IEnumerator is run as a coroutine, Awake included. Unity
            // does this for Start but not for Awake.
            if (result is IEnumerator routine && component is MonoBehaviour mono) StartCoroutine(mono, routine, null);
        }

        static object Call(object target, MethodInfo method)
        {
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            ExceptionCount++;
            Debug.output("Exception: " + e);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, bool required = true)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
                }
                methods[(type, name)] = found;
            }
            if (found == null && required) throw new MissingMethodException(type.Name, name);
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine routine)
        {
            routine.waitUntil = 0;
            routine.steppedAt = Time.frameCount;
            routine.waitFor = null;
            bool more;
            try
            {
                more = routine.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more || routine.stopped || routine.owner.destroyed)
            {
                routine.finished = true;
                return;
            }
            object current = routine.routine.Current;
            if (current is WaitForSeconds wait) routine.waitUntil = Time.time + wait.seconds;
            else if (current is Coroutine nested) routine.waitFor = nested;
            else if (current is IEnumerator inner) routine.waitFor = StartCoroutine(routine.owner, inner, null);
            else if (current is AsyncOperation operation) routine.waitOperation = operation;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine routine in coroutines)
            {
                if (routine.owner == (object)owner && (name == null || routine.methodName == name)) routine.stopped = true;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool stopped, finished;
        internal float waitUntil;
        internal int steppedAt;
        internal Coroutine waitFor;
        internal AsyncOperation waitOperation;

        internal bool Ready()
        {
            if (waitFor != null) return waitFor.finished || waitFor.stopped;
            if (waitOperation != null && !waitOperation.isDone) return false;
            return Time.time >= waitUntil;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
