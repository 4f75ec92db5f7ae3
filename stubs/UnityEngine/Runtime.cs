// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The engine's inner workings: object registry, messages, activation, coroutines, invokes, destroys, scenes.
    internal static class Engine
    {
        internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public double due; }
        sealed class DestroyEntry { public Object obj; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<DestroyEntry> destroys = new List<DestroyEntry>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly List<(int index, AsyncOperation op)> pendingLoads = new List<(int, AsyncOperation)>();
        internal static bool inBuilder;
        internal static double time;
        internal static int frame;
        internal static int currentScene = -1;

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        // ---- messages by reflection ----

        // argCount: 0 or 1 = exactly that many parameters; -1 = either (0 first).
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out var found)) return found;
            MethodInfo best = null;
            for (Type t = type; t != null && best == null; t = t.BaseType)
            {
                var ms = t.GetMethods(All).Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToList();
                best = argCount >= 0
                    ? ms.FirstOrDefault(m => m.GetParameters().Length == argCount)
                    : ms.FirstOrDefault(m => m.GetParameters().Length == 0) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 1);
            }
            methodCache[key] = best;
            return best;
        }

        /// <summary>
        /// Exceptions from game methods are not wrapped and escape the engine call (Step,
        /// SetActive, Instantiate and the rest), halting the rest of that frame in this stub,
        /// unlike Unity, which logs the exception and goes on calling other behaviours.
        /// </summary>
        static object Call(MethodInfo m, object target, object[] args) =>
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Message(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return;
            if (Call(m, mb, null) is IEnumerator e) StartCoroutine(mb, e, name);
        }

        // As in Unity, an inactive object receives no messages; disabled behaviours on an active one do.
        internal static void SendMessage(GameObject go, string name, bool hasValue, object value)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                var m = hasValue ? FindMethod(mb.GetType(), name, 1) ?? FindMethod(mb.GetType(), name, 0) : FindMethod(mb.GetType(), name, -1);
                if (m == null) continue;
                object[] args = null;
                if (m.GetParameters().Length == 1)
                {
                    Type pt = m.GetParameters()[0].ParameterType;
                    args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
                }
                if (Call(m, mb, args) is IEnumerator e) StartCoroutine(mb, e, name);
            }
        }

        // ---- hierarchy and activation ----

        internal static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject>();
            void Walk(GameObject g) { list.Add(g); foreach (var c in g.transform.children.ToArray()) Walk(c.go); }
            Walk(root);
            return list;
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (inBuilder || mb.destroyed || !mb.go.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Message(mb, "Awake"); }
            if (mb.enabledFlag && !mb.enableCalled && !mb.destroyed && mb.go.activeInHierarchy)
            {
                mb.enableCalled = true;
                Message(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.enableCalled) return;
            mb.enableCalled = false;
            Message(mb, "OnDisable");
        }

        internal static void ActivateObject(GameObject g)
        {
            if (inBuilder) return;
            foreach (var c in g.comps.ToArray())
            {
                if (!g.activeInHierarchy) return;
                if (c is MonoBehaviour mb) Activate(mb);
                else if (c is AudioSource a) a.AwakePlay();
            }
        }

        static void DeactivateObject(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb);
                    StopCoroutines(mb, co => true);
                }
        }

        internal static void ActivateTree(GameObject root)
        {
            foreach (var g in Subtree(root)) if (g.activeInHierarchy) ActivateObject(g);
        }

        // Runs a change to the hierarchy and sends OnEnable/OnDisable where activeInHierarchy changed.
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            var sub = Subtree(root);
            var before = sub.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < sub.Count; i++)
            {
                bool now = sub[i].activeInHierarchy;
                if (before[i] && !now) DeactivateObject(sub[i]);
                else if (!before[i] && now) ActivateObject(sub[i]);
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfFlag == value) return;
            ChangeHierarchy(go, () => go.activeSelfFlag = value);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.destroyed) return;
            if (mb.enabledFlag) Activate(mb);
            else Deactivate(mb);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var go in objects.ToArray())
                foreach (var c in go.comps.ToArray())
                    if (c is MonoBehaviour mb) yield return mb;
        }

        static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.started && mb.enabledFlag && mb.go.activeInHierarchy;

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 pos, Quaternion rot)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.go;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(srcRoot, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
            root.name = srcRoot.name + "(Clone)";
            Transform t = root.transform, st = srcRoot.transform;
            if (setPose)
            {
                t.position = pos;
                t.rotation = rot;
            }
            else if (!(parent is null))
            {
                t.parentT = parent; parent.children.Add(t);
            }
            else
            {
                t.lp = st.position;
                t.lr = st.rotation;
            }
            if (root.activeInHierarchy) ActivateTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.activeSelfFlag = src.activeSelfFlag;
            Transform st = src.transform, t = g.transform;
            t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
            map[src] = g;
            map[st] = t;
            for (int i = 1; i < src.comps.Count; i++)
            {
                var c = (Component)Activator.CreateInstance(src.comps[i].GetType(), true);
                c.go = g;
                g.comps.Add(c);
                map[src.comps[i]] = c;
            }
            foreach (var child in st.children)
            {
                GameObject cg = CloneTree(child.go, map);
                cg.transform.parentT = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        static readonly HashSet<Type> engineBases = new HashSet<Type>
            { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            // Copies every instance field, private and unserialized ones included, and deep-copies
            // dictionaries, stacks, queues and sets. Unity's Instantiate copies only serialized
            // fields, so other private fields keep their initial values there.
            for (Type t = src.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
            if (src is Behaviour b) ((Behaviour)dst).enabledFlag = b.enabledFlag;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
            Type type = v.GetType();
            if (type.IsArray)
            {
                var a = (Array)v;
                var n = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (!type.IsGenericType) return v;
            Type def = type.GetGenericTypeDefinition();
            if (def == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) l.Add(CopyValue(e, map));
                return l;
            }
            if (def == typeof(Dictionary<,>))
            {
                var d = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in (IDictionary)v) d[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                return d;
            }
            if (def == typeof(Stack<>) || def == typeof(Queue<>) || def == typeof(HashSet<>))
            {
                var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type.GetGenericArguments()));
                foreach (var e in (IEnumerable)v) items.Add(CopyValue(e, map));
                if (def == typeof(Stack<>)) ArrayList.Adapter(items).Reverse();
                return Activator.CreateInstance(type, items);
            }
            return v;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (!mb.go.activeInHierarchy)
            {
                Console.WriteLine("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine, method = method };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, string method, bool hasValue, object value)
        {
            var m = hasValue ? FindMethod(mb.GetType(), method, 1) ?? FindMethod(mb.GetType(), method, 0) : FindMethod(mb.GetType(), method, 0);
            if (m == null) throw new MissingMethodException(mb.GetType().Name, method);
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            return StartCoroutine(mb, (IEnumerator)Call(m, mb, args), method);
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines) if (ReferenceEquals(co.owner, mb) && which(co)) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = frame;
            co.waitUntil = 0;
            bool more;
            // An exception thrown inside a coroutine stops it and is rethrown to the caller here,
            // whereas Unity logs it and stops only that coroutine.
            try { more = co.routine.MoveNext(); }
            catch { co.done = true; throw; }
            if (!more) { co.done = true; return; }
            if (co.done) return;
            // Only WaitForSeconds delays a coroutine in this stub. Any other yielded value, such
            // as a nested coroutine, WaitForEndOfFrame or WaitUntil, resumes it on the next frame,
            // while Unity waits for the nested routine, the end of the frame or the condition.
            switch (co.routine.Current)
            {
                case WaitForSeconds w: co.waitUntil = time + w.seconds; break;
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (co.lastFrame == frame) continue;
                if (time + 1e-5 < co.waitUntil) continue;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay) =>
            invokes.Add(new InvokeEntry { owner = mb, method = method, due = time + delay });

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (time + 1e-5 < inv.due) continue;
                invokes.Remove(inv);
                var m = FindMethod(inv.owner.GetType(), inv.method, 0);
                if (m == null) Console.WriteLine("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(m, inv.owner, null);
            }
        }

        // ---- Destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            destroys.Add(new DestroyEntry { obj = obj });
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.obj, true);
            }
        }

        internal static void DestroyNow(Object obj, bool messages)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var sub = Subtree(go);
                if (messages)
                {
                    foreach (var g in sub) if (g.activeInHierarchy) DeactivateObject(g);
                }
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                foreach (var g in sub)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                    foreach (var c in g.comps) Retire(c);
                }
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is ignored without a message here. Unity also refuses it
                // but logs an error.
                if (c is Transform) return;
                if (messages && c is MonoBehaviour mb)
                {
                    Deactivate(mb);
                }
                c.go.comps.Remove(c);
                Retire(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>
        /// Marks the component destroyed and drops its coroutines and pending invokes, but never
        /// sends OnDestroy, which Unity sends to behaviours that were awoken.
        /// </summary>
        static void Retire(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, co => true);
                invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            }
        }

        // ---- frames and scenes ----

        internal static void LoadSceneNow(int index)
        {
            if (!scenes.TryGetValue(index, out var build)) throw new InvalidOperationException("Scene " + index + " is not registered with StandInHost.RegisterScene.");
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT is null && !go.keep) DestroyNow(go, true);
            currentScene = index;
            inBuilder = true;
            try { build(); }
            finally { inBuilder = false; }
            foreach (var go in objects.ToArray()) if (go.activeInHierarchy) ActivateObject(go);
        }

        internal static void Step()
        {
            frame++;
            time += StandInHost.FrameTime;
            for (int pass = 0; pass < 100; pass++)
            {
                var todo = Behaviours().Where(mb => !mb.started && mb.awoken && mb.enabledFlag && mb.go.activeInHierarchy).ToList();
                if (todo.Count == 0) break;
                foreach (var mb in todo)
                    if (!mb.started && !mb.destroyed && mb.enabledFlag && mb.go.activeInHierarchy) { mb.started = true; Message(mb, "Start"); }
            }
            // FixedUpdate is sent exactly once per frame here. Unity sends it zero or more times
            // per frame, depending on its fixed timestep.
            foreach (var mb in Behaviours()) if (Running(mb)) Message(mb, "FixedUpdate");
            foreach (var go in objects.ToArray())
                foreach (var agent in go.GetComponents<AI.NavMeshAgent>()) agent.Move(Time.deltaTime);
            // This stub sends no LateUpdate, which Unity sends after all Update calls.
            foreach (var mb in Behaviours()) if (Running(mb)) Message(mb, "Update");
            RunCoroutines();
            RunInvokes();
            // OnGUI is sent once per frame here. Unity calls it several times a frame, once per
            // GUI event such as layout and repaint.
            foreach (var mb in Behaviours()) if (Running(mb)) Message(mb, "OnGUI");
            foreach (var mb in Behaviours()) if (mb is UI.Graphic g && Running(g)) g.Draw();
            RunDestroys();
            var loads = pendingLoads.ToList();
            foreach (var load in loads)
            {
                pendingLoads.Remove(load);
                LoadSceneNow(load.index);
                load.op.isDone = true; load.op.progress = 1f;
            }
        }

        internal static void Reset()
        {
            foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.parentT is null) DestroyNow(go, false);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            scenes.Clear();
            pendingLoads.Clear();
            inBuilder = false;
            time = 0;
            frame = 0;
            currentScene = -1;
        }
    }
}
