// Stand-in for the Unity engine (the player loop): the one world of objects, lifecycle messages, invokes, coroutines,
// destruction, scenes, and the frame step that the example and the tests call in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class InvokeEntry { public MonoBehaviour owner; public string method; public float remaining, repeat; public int frame; }
        class Timed { public Object target; public float remaining; }

        static List<GameObject> world = new List<GameObject>();
        static List<InvokeEntry> invokes = new List<InvokeEntry>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Timed> timedDestroys = new List<Timed>();
        static List<Object> pendingDestroys = new List<Object>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<string> loadedScenes = new List<string>();
        static Queue<string> scenesToLoad = new Queue<string>();
        static string buildingScene;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static float fixedTime;

        /// <summary>Every line that Debug.Log wrote, and every error, since the last reset.</summary>
        public static List<string> Log = new List<string>();
        public static List<string> Errors = new List<string>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Ends every object, timer and stand-in state: the next scene load is a fresh boot.</summary>
        public static void Reset()
        {
            foreach (GameObject g in world.ToList()) Destroy(g, 0);
            DestroyPending();
            world.Clear(); invokes.Clear(); coroutines.Clear(); timedDestroys.Clear(); touching.Clear();
            loadedScenes.Clear(); scenesToLoad.Clear(); Log.Clear(); Errors.Clear();
            Time.Reset(); Input.Set(Vector2.zero, false); Physics.gravity = new Vector3(0, -9.81f, 0); fixedTime = 0;
            PlayerPrefs.DeleteAll(); Social.ResetStandIn();
            LeanTween.ResetStandIn();
            Soomla.Store.StoreEvents.ResetStandIn(); Soomla.Store.StoreInfo.ResetStandIn(); Soomla.Store.StoreInventory.ResetStandIn();
            Heyzap.HeyzapAds.ResetStandIn(); Heyzap.HZBannerAd.ResetStandIn(); Heyzap.HZVideoAd.ResetStandIn(); Heyzap.HZInterstitialAd.ResetStandIn();
            Facebook.Unity.FB.ResetStandIn(); Supersonic.Agent.ResetStandIn();
        }

        /// <summary>Where the pointer is (screen pixels) and whether button 0 is held, for the frames that follow.</summary>
        public static void SetPointer(Vector2 screenPosition, bool held) { Input.Set(screenPosition, held); }

        /// <summary>Sends OnApplicationPause to every live behaviour, as the phone does on leaving or coming back.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (Behaviour b in Behaviours()) Call(b, "OnApplicationPause", paused);
        }

        /// <summary>Runs frames of 1/60 s for the given real seconds.</summary>
        public static void Run(float seconds)
        {
            // Every frame here lasts exactly 1/60 s, and the frame count is rounded: Run(0.5f)
            // gives 30 steps. Unity's frames vary in length.
            for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Step(1 / 60f);
        }

        public static void Step(float seconds)
        {
            while (scenesToLoad.Count > 0) BuildScene(scenesToLoad.Dequeue());
            Time.Advance(seconds);
            fixedTime += Time.deltaTime;
            // Catch-up is capped at 50 fixed steps a frame, and any time left over stays in
            // fixedTime for later frames. Unity limits this through Time.maximumDeltaTime.
            for (int n = 0; fixedTime >= Time.fixedDeltaTime && n < 50; n++)
            {
                fixedTime -= Time.fixedDeltaTime;
                foreach (Behaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
                PhysicsStep(Time.fixedDeltaTime);
            }
            foreach (Behaviour b in Behaviours()) if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            foreach (Behaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (Behaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            LeanTween.update();
            RunCoroutines(true);
            foreach (Timed t in timedDestroys.ToList())
            {
                t.remaining -= Time.deltaTime;
                if (t.remaining <= 0) { timedDestroys.Remove(t); Destroy(t.target, 0); }
            }
            DestroyPending();
            Input.EndFrame();
        }

        /// <summary>The objects of the world that are not destroyed.</summary>
        public static IEnumerable<GameObject> Live() { return world.Where(g => !g.destroyed); }
        static List<Behaviour> Behaviours() { return world.Where(g => !g.destroyed).SelectMany(g => g.components).OfType<Behaviour>().ToList(); }

        internal static void Register(GameObject g)
        {
            world.Add(g);
            g.scene = buildingScene ?? loadedScenes.FirstOrDefault();
        }

        // ---- messages ----
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        /// <summary>Calls a message if the behaviour has it; an exception is logged and the loop goes on, as in Unity.</summary>
        internal static void Call(Behaviour b, string message, params object[] args)
        {
            if (!(b is MonoBehaviour)) return;
            MethodInfo m = Method(b.GetType(), message);
            // A message is called only when its parameter count matches exactly. So an
            // OnCollisionEnter declared without the Collision parameter is never called here,
            // though Unity calls that form too.
            if (m == null || m.GetParameters().Length != args.Length) return;
            try
            {
                object result = m.Invoke(b, args);
                if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine, null);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e)
        {
            string line = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
            Errors.Add(line);
            Console.Error.WriteLine(line);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is Behaviour b) || b.awoken || c.gameObject.prefab || !c.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.isEnabled && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            foreach (GameObject o in Hierarchy(g).ToList())
            {
                if (!o.active && o != g) continue;
                foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
                {
                    if (nowActive) { if (!b.awoken) Awaken(b); else if (b.isEnabled) Call(b, "OnEnable"); }
                    else
                    {
                        if (b.awoken && b.isEnabled) Call(b, "OnDisable");
                        if (b is MonoBehaviour mb) StopCoroutines(mb, null);
                    }
                }
            }
        }

        static IEnumerable<GameObject> Hierarchy(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToList()) foreach (GameObject d in Hierarchy(c.gameObject)) yield return d;
        }

        // ---- Instantiate ----
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component from) CopyFields(from, (Component)kv.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (GameObject g in Hierarchy(copy).ToList()) foreach (Component c in g.components.ToList()) Awaken(c);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active, prefabPath = original.prefabPath };
            map[original] = copy;
            if (original.transform is RectTransform) copy.transform.BecomeRect();
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            return copy;
        }

        /// <summary>Public and [SerializeField] fields of scripts, every field of engine parts; references inside the copied tree point at the copies.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Transform) && (f.Name == "parentTransform" || f.Name == "children")) continue;
                    bool own = engine || t.Assembly == typeof(Engine).Assembly;
                    if (!own && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.Name == "awoken" || f.Name == "started" || f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is UI.UnityEvent e) v = new UI.UnityEvent { call = e.call, owner = (UI.Button)to };
                    else if (v is IList list && !(v is Array) && !own) { IList l = (IList)Activator.CreateInstance(v.GetType()); foreach (object i in list) l.Add(i is Object io && map.TryGetValue(io, out Object m2) ? m2 : i); v = l; }
                    // An array field ends up as the same array object in both, so the original and
                    // the copy share it, and its elements are not remapped to the copies. Unity's
                    // Instantiate gives the copy its own array.
                    f.SetValue(to, v);
                }
            }
        }

        // ---- Destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0) { timedDestroys.Add(new Timed { target = obj, remaining = t }); return; }
            if (obj is GameObject g) g.destroying = true;
            if (!pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
        }

        static void DestroyPending()
        {
            while (pendingDestroys.Count > 0)
            {
                Object obj = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                if (!obj) continue;
                if (obj is GameObject g)
                {
                    foreach (GameObject o in Hierarchy(g).Reverse().ToList()) foreach (Component c in o.components.ToList()) DestroyComponent(c);
                    foreach (GameObject o in Hierarchy(g).ToList()) { o.destroyed = true; world.Remove(o); }
                    if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
                }
                else DestroyComponent((Component)obj);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b && b.awoken)
            {
                if (b.isEnabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
            if (c is MonoBehaviour mb) { CancelInvoke(mb, null); StopCoroutines(mb, null); }
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, remaining = time, repeat = repeat, frame = Time.frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.frame >= Time.frameCount) continue;
                if (!i.owner) { invokes.Remove(i); continue; }
                i.remaining -= Time.deltaTime;
                if (i.remaining > 0) continue;
                if (i.repeat > 0) i.remaining += i.repeat; else invokes.Remove(i);
                MethodInfo m = Method(i.owner.GetType(), i.method);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called."); continue; }
                try { m.Invoke(i.owner, null); }
                catch (TargetInvocationException e) { LogException(e.InnerException); }
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { owner = owner, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner) && (name == null || c.methodName == name)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (endOfFrame != c.waiting is WaitForEndOfFrame || (!endOfFrame && c.frame == Time.frameCount)) continue;
                if (c.waiting is WaitForSeconds && Time.time < c.resumeAt) continue;
                if (c.waiting is Coroutine inner && !inner.done) continue;
                Advance(c);
            }
        }

        static void Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            try
            {
                while (c.stack.Count > 0)
                {
                    IEnumerator top = c.stack.Peek();
                    if (!top.MoveNext()) { c.stack.Pop(); continue; }
                    if (c.done) return;
                    object y = top.Current;
                    if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                    c.waiting = y;
                    if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                    return;
                }
            }
            catch (Exception e) { LogException(e); }
            c.done = true;
            coroutines.Remove(c);
        }

        // ---- scenes ----
        internal static void LoadScene(string name, bool additive)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it was not registered."); return; }
            if (!additive)
            {
                foreach (string s in loadedScenes.ToList()) UnloadScene(s);
            }
            scenesToLoad.Enqueue(name);
        }

        static void BuildScene(string name)
        {
            loadedScenes.Add(name);
            buildingScene = name;
            try { scenes[name](); }
            finally { buildingScene = null; }
        }

        internal static void UnloadScene(string name)
        {
            foreach (GameObject g in world.Where(g => g.scene == name && g.transform.parentTransform == null).ToList()) Destroy(g, 0);
            loadedScenes.Remove(name);
        }

        // ---- physics ----
        static void PhysicsStep(float dt)
        {
            // Bodies move by plain Euler steps with no drag or constraints, and nothing stops them
            // passing through each other, unlike Unity's physics, which resolves contacts.
            foreach (Rigidbody rb in world.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
            {
                if (rb.useGravity) rb.velocity += Physics.gravity * dt;
                rb.transform.position += rb.velocity * dt;
                Vector3 w = rb.angularVelocity;
                if (w.magnitude > 0) rb.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * rb.transform.rotation;
            }
            // OnCollisionEnter on both sides when two colliders, one of them on a body, start to overlap.
            List<Collider> colliders = world.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
            // Every collider is treated as an unrotated box from Collider.bounds. A pair counts
            // only if one of the two has a Rigidbody on its own GameObject, whereas Unity also
            // uses a body on a parent and the collider's real shape. The contact point is the
            // midpoint of the two box centres.
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Vector3 point = (a.bounds.center + b.bounds.center) / 2, normal = (a.bounds.center - b.bounds.center).normalized;
                    foreach (Behaviour s in a.GetComponents<Behaviour>()) Call(s, "OnCollisionEnter", new Collision(b.gameObject, new ContactPoint(point, normal)));
                    foreach (Behaviour s in b.GetComponents<Behaviour>()) Call(s, "OnCollisionEnter", new Collision(a.gameObject, new ContactPoint(point, -normal)));
                }
            // Only entering is reported: there is no OnCollisionStay, OnCollisionExit or trigger
            // message. Pairs that stop overlapping drop out of the set, so a later overlap sends
            // OnCollisionEnter again.
            touching = now;
        }
    }
}
