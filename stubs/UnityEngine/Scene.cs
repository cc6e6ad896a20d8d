// Stand-in for the Unity engine's scene and player loop (plain replacement; draws nothing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Invocation
    {
        public MonoBehaviour owner;
        public string method;
        public double due;
        public float rate;
    }

    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> timedDestroy = new List<KeyValuePair<Object, double>>();
        static readonly List<KeyValuePair<string, AsyncOperation>> pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
        static readonly Dictionary<Tuple<Type, string, Type>, MethodInfo> methodCache = new Dictionary<Tuple<Type, string, Type>, MethodInfo>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static int building;
        internal static bool inFrame;

        internal static void Clear()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.comps) c.destroyed = true;
            }
            objects.Clear();
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
            invokes.Clear();
            builders.Clear();
            destroyQueue.Clear();
            timedDestroy.Clear();
            pendingLoads.Clear();
            building = 0;
            inFrame = false;
        }

        // ---- registry and life cycle ----

        internal static void Register(GameObject go)
        {
            if (building > 0) return;
            go.inScene = true;
            objects.Add(go);
        }

        internal static void Adopt(GameObject root)
        {
            var list = new List<GameObject>();
            root.Collect(list, false);
            foreach (var g in list) { g.inScene = true; objects.Add(g); }
            if (root.activeInHierarchy) Activate(root);
        }

        internal static void Added(Component c)
        {
            if (c.go.inScene && c.go.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && !mb.awoken)
            {
                mb.awoken = true;
                CallLife(mb, "Awake");
            }
            var b = c as Behaviour;
            if (b != null && b.on && !c.destroyed && c.go.activeInHierarchy) SendEnabled(b, true);
        }

        // OnEnable / OnDisable, each once per change.
        static void SendEnabled(Behaviour b, bool on)
        {
            if (b.enableSent == on) return;
            b.enableSent = on;
            if (b is MonoBehaviour) CallLife((MonoBehaviour)b, on ? "OnEnable" : "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            if (!go.inScene || go.destroyed) return;
            bool now = go.activeInHierarchy;
            if (was == now) return;
            if (now) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
                if (!c.destroyed && go.activeInHierarchy) Wake(c);
            foreach (var child in go.tr.children.ToArray())
                if (child.go.activeFlag && go.activeInHierarchy) Activate(child.go);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
            {
                if (c is MonoBehaviour) StopCoroutines(co => co.owner == c);
                if (c is Behaviour) SendEnabled((Behaviour)c, false);
            }
            foreach (var child in go.tr.children.ToArray())
                if (child.go.activeFlag) Deactivate(child.go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.go == null || !b.go.inScene || b.destroyed || !b.go.activeInHierarchy) return;
            var mb = b as MonoBehaviour;
            if (mb != null && !mb.awoken) return;
            SendEnabled(b, b.on);
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.on && mb.awoken && mb.go.inScene && mb.go.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours(string method)
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                foreach (var c in go.comps)
                {
                    var mb = c as MonoBehaviour;
                    if (mb != null && (method == null || LifeMethod(mb.GetType(), method) != null)) list.Add(mb);
                }
            return list;
        }

        // ---- the frame ----

        internal static void Frame(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            GUI.BeginFrame();
            inFrame = true;
            try
            {
                foreach (var mb in Behaviours(null))
                {
                    if (mb.started || !Live(mb)) continue;
                    mb.started = true;
                    var r = CallLife(mb, "Start") as IEnumerator;
                    if (r != null) StartCoroutine(mb, r, "Start");
                }
                foreach (var mb in Behaviours("Update")) if (mb.started && Live(mb)) CallLife(mb, "Update");
                foreach (var mb in Behaviours("LateUpdate")) if (mb.started && Live(mb)) CallLife(mb, "LateUpdate");
                // Coroutines that wait on null, WaitForSeconds, an AsyncOperation, a WWW or
                // another coroutine resume here, after every LateUpdate; Unity resumes these after
                // Update and before LateUpdate.
                RunCoroutines(false);
                RunInvokes();
                GUI.inGUI = true;
                // OnGUI is called once per frame here, with no GUI events. Unity calls it several
                // times per frame, once per event, such as layout and repaint.
                try { foreach (var mb in Behaviours("OnGUI")) if (Live(mb)) CallLife(mb, "OnGUI"); }
                finally { GUI.inGUI = false; }
                RunCoroutines(true);
                ProcessDestroys();
                var loads = pendingLoads.ToArray();
                pendingLoads.Clear();
                foreach (var l in loads) DoLoad(l.Key, l.Value);
            }
            finally
            {
                inFrame = false;
                Input.EndFrame();
                GUI.EndFrame();
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0f) timedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeD + t));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            foreach (var p in timedDestroy.ToArray())
                if (Time.timeD + 1e-5 >= p.Value)
                {
                    timedDestroy.Remove(p);
                    if (!destroyQueue.Contains(p.Key)) destroyQueue.Add(p.Key);
                }
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var go = o as GameObject;
            var comp = o as Component;
            if (go != null)
            {
                if (!go.inScene) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
                var list = new List<GameObject>();
                go.Collect(list, false);
                foreach (var g in list)
                    foreach (var c in g.comps.ToArray())
                        if (c is Behaviour && !c.destroyed) SendEnabled((Behaviour)c, false);
                foreach (var g in list)
                    foreach (var c in g.comps.ToArray())
                    {
                        var mb = c as MonoBehaviour;
                        if (mb != null && mb.awoken && !mb.destroyed) CallLife(mb, "OnDestroy");
                    }
                if (go.tr.parentTr != null) go.tr.parentTr.children.Remove(go.tr);
                go.tr.parentTr = null;
                foreach (var g in list)
                {
                    g.destroyed = true;
                    foreach (var c in g.comps) c.destroyed = true;
                }
                objects.RemoveAll(g => g.destroyed);
            }
            else if (comp != null)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
                var mb = comp as MonoBehaviour;
                if (comp.go.inScene)
                {
                    if (comp is Behaviour) SendEnabled((Behaviour)comp, false);
                    if (mb != null && mb.awoken) CallLife(mb, "OnDestroy");
                }
                comp.destroyed = true;
                comp.go.comps.Remove(comp);
            }
            else o.destroyed = true;
            StopCoroutines(co => co.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        // ---- levels ----

        internal static AsyncOperation RequestLoad(string name)
        {
            var op = new AsyncOperation();
            if (name == null || !builders.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return op;
            }
            if (inFrame) pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            else DoLoad(name, op);
            return op;
        }

        static void DoLoad(string name, AsyncOperation op)
        {
            foreach (var root in objects.Where(g => g.tr.parentTr == null && !g.keep).ToArray()) DestroyNow(root);
            builders[name]();
            op.Complete();
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (mb.destroyed || !mb.go.inScene || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, method = method };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var co in coroutines.ToArray())
                if (match(co)) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var cur = top.Current;
                var nested = cur as IEnumerator;
                if (nested != null) { co.stack.Push(nested); continue; }
                co.wait = cur;
                co.waitFrame = Time.frameCount;
                var w = cur as WaitForSeconds;
                if (w != null) co.waitUntil = Time.timeD + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.wait is WaitForEndOfFrame) return true;
            if (Time.frameCount <= co.waitFrame) return false;
            if (co.wait is WaitForSeconds) return Time.timeD + 1e-5 >= co.waitUntil;
            if (co.wait is AsyncOperation) return ((AsyncOperation)co.wait).isDone;
            if (co.wait is WWW) return ((WWW)co.wait).isDone;
            if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.inScene) { Finish(co); continue; }
                if ((co.wait is WaitForEndOfFrame) != endOfFrame || !Ready(co)) continue;
                Step(co);
            }
        }

        // ---- invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = mb, method = method, due = Time.timeD + time, rate = rate });
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (Time.timeD + 1e-5 < inv.due) continue;
                if (inv.rate > 0f) inv.due += inv.rate; else invokes.Remove(inv);
                var m = LifeMethod(inv.owner.GetType(), inv.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.owner, m, null);
            }
        }

        // ---- reflection and messages ----

        static IEnumerable<MethodInfo> Methods(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(AnyInstance))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) yield return m;
        }

        internal static MethodInfo LifeMethod(Type type, string name)
        {
            var key = Tuple.Create(type, name, typeof(void));
            MethodInfo m;
            if (!methodCache.TryGetValue(key, out m))
            {
                m = Methods(type, name).FirstOrDefault(x => x.GetParameters().Length == 0);
                methodCache[key] = m;
            }
            return m;
        }

        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            var key = Tuple.Create(type, name, value == null ? typeof(object) : value.GetType());
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            var all = Methods(type, name).ToList();
            if (value != null)
                m = all.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (m == null) m = all.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null && value == null) m = all.FirstOrDefault();
            methodCache[key] = m;
            return m;
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m, object value)
        {
            object[] args = null;
            var ps = m.GetParameters();
            if (ps.Length == 1)
            {
                var pt = ps[0].ParameterType;
                args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        static object CallLife(MonoBehaviour mb, string name)
        {
            var m = LifeMethod(mb.GetType(), name);
            return m == null ? null : Call(mb, m, null);
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (var go in targets.ToArray())
            {
                // Objects that are inactive still get the message here, as long as they are in the
                // scene and not destroyed; Unity sends no messages to inactive objects.
                if (go.destroyed || !go.inScene) continue;
                foreach (var c in go.comps.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    var m = FindMethod(mb.GetType(), name, value);
                    if (m == null) continue;
                    found = true;
                    var r = Call(mb, m, value) as IEnumerator;
                    if (r != null) StartCoroutine(mb, r, name);
                }
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void SendAll(string name, object value)
        {
            foreach (var go in objects.ToArray())
                foreach (var c in go.comps.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    var m = FindMethod(mb.GetType(), name, value);
                    if (m != null) Call(mb, m, value);
                }
        }
    }
}
