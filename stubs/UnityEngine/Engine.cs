// Stand-in for the Unity engine (not Unity itself). This is the host side, the part the engine
// does by itself: the frame loop, lifecycle messages, coroutines and invokes, plain 2D physics
// with trigger messages and solid bodies landing on solid colliders, taps and keys, prefab
// templates, scene loads and a reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Real seconds per frame; also the physics step.</summary>
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static int invokeOrder, frameCount;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static float fixedAccumulator;
        static int pendingScene = -1;

        internal class PendingInvoke { public MonoBehaviour owner; public string name; public float at; public int order; }

        /// <summary>Analytics events the game sent, in order.</summary>
        public static readonly List<(string name, IDictionary<string, object> data)> AnalyticsEvents = new List<(string, IDictionary<string, object>)>();
        /// <summary>Exceptions thrown by the game's scripts; like Unity, the engine logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        // ---- host calls ----

        /// <summary>Runs one frame of 0.02 s real time.</summary>
        public static void Frame()
        {
            frameCount++;
            Input.BeginFrame();
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            SendStarts();
            fixedAccumulator += Time.deltaTime;
            while (Time.timeScale > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                FixedStep();
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            foreach (var mb in Behaviours().ToList())
                if (mb.started && IsLive(mb)) Send(mb, "Update");
            ResumeCoroutines(fixedStep: false);
            RunInvokes();
            EndOfFrame();
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Frame();
        }

        /// <summary>Taps (mouse button 0) at a screen point; the next frame sees it.</summary>
        public static void Tap(Vector2 screenPoint) => Input.Queue(screenPoint, null);
        /// <summary>Presses a key; the next frame sees it.</summary>
        public static void Press(KeyCode key) => Input.Queue(null, key);

        /// <summary>A prefab template: an object outside the scene that never runs; its copies do.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isTemplate = true };

        public static void SetSystemLanguage(SystemLanguage language) => Application.systemLanguage = language;

        /// <summary>Sends OnApplicationPause to every running script, as the engine does when the app is paused or resumed.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var mb in Behaviours().ToList())
                if (IsLive(mb)) Send(mb, "OnApplicationPause", paused);
        }

        static PointerEventData drag;

        /// <summary>Presses on the target and drags the pointer to a screen point over some frames; the drag lasts until Release.</summary>
        public static void Drag(GameObject target, Vector2 from, Vector2 to, int frames = 5)
        {
            drag = new PointerEventData { position = from };
            foreach (var h in target.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(drag);
            for (int i = 1; i <= frames; i++)
            {
                drag.position = from + (to - from) * (i / (float)frames);
                foreach (var h in target.GetComponents<IDragHandler>()) h.OnDrag(drag);
                Frame();
            }
        }

        /// <summary>Lifts the pointer that Drag holds down.</summary>
        public static void Release(GameObject target)
        {
            foreach (var h in target.GetComponents<IEndDragHandler>()) h.OnEndDrag(drag);
        }

        /// <summary>A blank sprite standing in for missing art.</summary>
        public static Sprite Sprite(string name) => new Sprite { name = name };
        public static Material Material(string name) => new Material { name = name };

        /// <summary>Forgets every object, time, input, scene, saved prefs and recorded events.</summary>
        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); touching.Clear();
            AnalyticsEvents.Clear(); Errors.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; fixedAccumulator = 0; frameCount = 0;
            Input.Reset(); PlayerPrefs.DeleteAll(); AudioListener.pause = false;
            Screen.SetResolution(720, 1280, true);
            Application.systemLanguage = SystemLanguage.English;
            SceneManagement.SceneManager.Reset();
            pendingScene = -1;
            // Reseeding with 0 makes every run after a Reset draw the same numbers, unlike Unity,
            // which seeds its generator from a varying value at startup.
            Random.InitState(0);
        }

        // ---- objects and lifecycle ----

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed);
        static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>();
        static bool IsLive(MonoBehaviour mb) => !mb.destroyed && mb.enabledValue && mb.owner.activeInHierarchy;

        static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var g in Hierarchy(child.gameObject)) yield return g;
        }

        internal static Component AddComponent(GameObject go, Type type, bool announce)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            go.components.Add(c);
            if (announce && c is MonoBehaviour mb && go.activeInHierarchy) Activate(mb);
            return c;
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabledValue && !mb.destroyed && mb.owner.activeInHierarchy) SendEnable(mb);
        }

        internal static void SendEnable(MonoBehaviour mb)
        {
            if (mb.enableSent) return;
            mb.enableSent = true;
            Send(mb, "OnEnable");
        }

        internal static void SendDisable(MonoBehaviour mb)
        {
            if (!mb.enableSent) return;
            mb.enableSent = false;
            Send(mb, "OnDisable");
        }

        /// <summary>After an object's own or inherited active state may have changed.</summary>
        internal static void ActivationChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before == after) return;
            foreach (var g in Hierarchy(go).ToList())
            {
                if (!g.activeSelfValue && !ReferenceEquals(g, go)) continue;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed) continue;
                    if (after && g.activeInHierarchy) Activate(mb);
                    else if (!after)
                    {
                        SendDisable(mb);
                        coroutines.RemoveAll(c => ReferenceEquals(c.owner, mb));
                    }
                }
            }
        }

        static void SendStarts()
        {
            foreach (var mb in Behaviours().ToList())
                if (!mb.started && IsLive(mb)) { mb.started = true; Send(mb, "Start"); }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name);
            return methodCache[(type, name)] = m;
        }

        /// <summary>Calls a script's message by name, if it has one; exceptions are logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            var m = FindMethod(mb.GetType(), message);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Log(e.InnerException); }
        }

        static void Log(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine($"[engine] {e.GetType().Name}: {e.Message}\n{e.StackTrace}");
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) { Log(new MissingMethodException(mb.GetType().Name, name)); return null; }
            var routine = (IEnumerator)m.Invoke(mb, withArg ? new[] { arg } : null);
            return StartCoroutine(mb, routine, name);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (!mb.owner.activeInHierarchy || mb.destroyed)
            {
                Log(new InvalidOperationException($"Coroutine '{name}' couldn't be started because '{mb.name}' is inactive"));
                return null;
            }
            var co = new Coroutine { owner = mb, name = name };
            co.routine = routine;
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool moved;
            try { moved = co.routine.MoveNext(); }
            catch (Exception e) { Log(e); moved = false; }
            if (!coroutines.Contains(co)) return;
            if (!moved) { coroutines.Remove(co); return; }
            object y = co.routine.Current;
            co.waitingFor = y is WaitForSeconds w ? (object)(Time.time + w.seconds) : y;
            co.yieldFrame = frameCount;
        }

        static void ResumeCoroutines(bool fixedStep)
        {
            foreach (var co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                object w = co.waitingFor;
                bool ready = fixedStep ? w is WaitForFixedUpdate
                    : w is float at ? Time.time >= at - 1e-5f
                    : !(w is WaitForFixedUpdate) && frameCount > co.yieldFrame;
                if (ready) Step(co);
            }
        }

        static void RunInvokes()
        {
            while (true)
            {
                var next = invokes.Where(i => i.at <= Time.time + 1e-5f).OrderBy(i => i.at).ThenBy(i => i.order).FirstOrDefault();
                if (next == null) return;
                invokes.Remove(next);
                if (next.owner.destroyed) continue;
                Send(next.owner, next.name);
            }
        }

        // ---- physics ----

        static void FixedStep()
        {
            Time.deltaTime = Time.fixedDeltaTime;
            foreach (var mb in Behaviours().ToList())
                if (mb.started && IsLive(mb)) Send(mb, "FixedUpdate");
            foreach (var rb in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
            {
                if (!rb.isKinematic) rb.velocity += new Vector2(0, -9.81f * rb.gravityScale * Time.fixedDeltaTime);
                rb.transform.position += (Vector3)(rb.velocity * Time.fixedDeltaTime);
            }
            Land();
            Triggers();
            ResumeCoroutines(fixedStep: true);
        }

        static List<Collider2D> LiveColliders() => SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabledValue).ToList();

        /// <summary>A falling body whose solid collider overlaps a solid one with no body is set on top of it.</summary>
        static void Land()
        {
            // Unlike Unity's 2D physics, which resolves contacts between all bodies and sends
            // OnCollisionEnter2D and related messages, this only lifts a falling dynamic body onto
            // the top of the first overlapping solid collider that has no body. No collision
            // messages are sent, and bodies never push one another or stop sideways.
            var live = LiveColliders();
            var solids = live.Where(c => !c.isTrigger && c.owner.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (var own in live.Where(c => !c.isTrigger))
            {
                var rb = own.owner.GetComponent<Rigidbody2D>();
                var solid = solids.FirstOrDefault(s => Collider2D.Overlap(own, s));
                if (rb == null || rb.isKinematic || rb.velocity.y >= 0 || solid == null) continue;
                rb.transform.position += new Vector3(0, solid.Center.y + solid.HalfExtents.y - (own.Center.y - own.HalfExtents.y), 0);
                rb.velocity = new Vector2(rb.velocity.x, 0);
            }
        }

        /// <summary>
        /// Unity sends trigger messages only when one collider of a pair is a trigger and one of
        /// the two objects has a Rigidbody2D. This pairs every two overlapping enabled colliders on
        /// different active objects, solid or trigger, with or without a body.
        /// </summary>
        static void Triggers()
        {
            var live = LiveColliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (!ReferenceEquals(live[i].owner, live[j].owner) && Collider2D.Overlap(live[i], live[j]))
                        now.Add((live[i], live[j]));
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                touching.Remove(pair);
                Notify(pair, "OnTriggerExit2D");
            }
            foreach (var pair in now)
            {
                if (!Valid(pair)) continue;
                bool entered = touching.Add(pair);
                Notify(pair, entered ? "OnTriggerEnter2D" : "OnTriggerStay2D");
            }
        }

        static bool Valid((Collider2D a, Collider2D b) p) => p.a.enabledValue && p.b.enabledValue && p.a.owner.activeInHierarchy && p.b.owner.activeInHierarchy;

        static void Notify((Collider2D a, Collider2D b) pair, string message)
        {
            // Like Unity, trigger messages reach disabled scripts too, while their object is active.
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                foreach (var mb in self.owner.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && self.owner.activeInHierarchy && (message == "OnTriggerExit2D" || Valid(pair)))
                        Send(mb, message, other);
        }

        internal static Collider2D[] OverlapCircle(Vector2 point, float radius) =>
            LiveColliders().Where(c => c.OverlapsCircle(point, radius)).ToArray();

        // ---- end of frame: destroys and scene loads ----

        internal static void LoadScene(int index) => pendingScene = index;

        static void EndOfFrame()
        {
            foreach (var o in destroyQueue.Where(o => o.destroyAt <= Time.time + 1e-5f).ToList())
            {
                destroyQueue.Remove(o);
                DestroyNow(o);
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                foreach (var go in SceneObjects().Where(g => !g.isTemplate && g.transform.parent is null && !IsUnderTemplate(g)).ToList())
                    DestroyNow(go);
                destroyQueue.Clear();
                SceneManagement.SceneManager.Loaded(index);
            }
        }

        static bool IsUnderTemplate(GameObject g)
        {
            for (var t = g.transform; t != null; t = t.parent) if (t.gameObject.isTemplate) return true;
            return false;
        }

        /// <summary>
        /// Unity calls OnDestroy on the scripts of a destroyed object or component. This stub sends
        /// only OnDisable, to scripts whose OnEnable was sent, so OnDestroy never runs here,
        /// whether from Destroy or from a scene load.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.owner.activeInHierarchy && mb.enabledValue) SendDisable(mb);
                Forget(c);
                c.owner.components.Remove(c);
                return;
            }
            var go = o as GameObject ?? ((Component)o).gameObject;
            bool wasActive = go.activeInHierarchy;
            var all = Hierarchy(go).ToList();
            if (wasActive)
                foreach (var g in all)
                    if (g.activeInHierarchy)
                        foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) SendDisable(mb);
            go.transform.parentValue?.children.Remove(go.transform);
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var comp in g.components) Forget(comp);
                objects.Remove(g);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            coroutines.RemoveAll(co => ReferenceEquals(co.owner, c));
            invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
            touching.RemoveWhere(p => ReferenceEquals(p.Item1, c) || ReferenceEquals(p.Item2, c));
        }

        // ---- Instantiate ----

        /// <summary>Copies an object with its children and components, pointing references inside the copy at the copies.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var sourceRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copyRoot = CopyTree(sourceRoot, null, map);
            copyRoot.name = sourceRoot.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copyRoot.transform.localPosition = sourceRoot.transform.position;
            copyRoot.transform.rotation = sourceRoot.transform.rotation;
            copyRoot.transform.localScale = sourceRoot.transform.lossyScale;
            if (position.HasValue) copyRoot.transform.position = position.Value;
            if (rotation.HasValue) copyRoot.transform.rotation = rotation.Value;
            if (copyRoot.activeInHierarchy) ActivationChanged(copyRoot, false);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = false };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) { copy.transform.parentValue = parent; parent.children.Add(copy.transform); }
            foreach (var c in source.components)
                if (!(c is Transform) && !c.destroyed) map[c] = AddComponent(copy, c.GetType(), false);
            foreach (var child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            copy.activeSelfValue = source.activeSelfValue;
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity's Instantiate also copies a game script's private fields marked
                    // SerializeField. Here a game script's private fields are never copied,
                    // whatever their attributes, so the copy keeps the values its initializers and
                    // AddComponent gave them.
                    if (f.Attributes.HasFlag(FieldAttributes.NotSerialized) || f.IsInitOnly || !(f.IsPublic || engineType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case string s: return s;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var l = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) l.Add(Remap(item, map));
                    return l;
            }
            if (value.GetType().IsValueType) return value;
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
        }
    }
}
