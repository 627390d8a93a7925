// Stand-in for the Unity engine (not Unity itself): this class is the stand-in's own, not Unity API.
// It is the host's handle on the player loop: it runs one frame with a given delta time (Start,
// Update, Invoke, coroutines, LateUpdate, end-of-frame Destroy), feeds the frame's input (touches
// and keys), holds prefabs outside the scene, and resets everything between runs. Behind it lies
// the object bookkeeping the rest of the stand-in shares: messages called by reflection, Instantiate
// and trigger overlaps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int Seed = 12345;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<(Object target, float time)> pendingDestroys = new List<(Object, float)>();
        static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static readonly SortedDictionary<int, Vector2> fingers = new SortedDictionary<int, Vector2>();
        static SortedDictionary<int, Vector2> previousFingers = new SortedDictionary<int, Vector2>();
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();
        internal static Touch[] frameTouches = new Touch[0];
        internal static Vector3 mousePosition;
        internal static bool mouseHeld, mouseDown;

        internal static float deltaTime, time, realtime, timeScale = 1f;
        internal static int frameCount;

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float time, repeatRate;
        }

        /// <summary>Exceptions the scripts' messages threw; Unity logs them and goes on, and so does this loop.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Set once Application.Quit has been called.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Unloads the scene (OnDisable and OnDestroy run), drops prefabs, and clears time, input, PlayerPrefs and the log of errors.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null)
                    DestroyNow(go);
            objects.Clear();
            scripts.Clear();
            pendingDestroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            overlapping.Clear();
            fingers.Clear();
            previousFingers.Clear();
            pendingKeys.Clear();
            frameKeys.Clear();
            frameTouches = new Touch[0];
            mousePosition = Vector3.zero;
            mouseHeld = mouseDown = false;
            deltaTime = time = realtime = 0f;
            timeScale = 1f;
            frameCount = 0;
            PlayerPrefs.DeleteAll();
            // Random is reseeded from the fixed Seed on every Reset, so each run repeats the same
            // draws; Unity seeds its generator differently on each launch.
            Random.generator = new System.Random(Seed);
            QuitRequested = false;
            Errors.Clear();
        }

        /// <summary>A prefab: a game object kept outside the scene. Its scripts get no messages until Instantiate copies it into the scene.</summary>
        public static GameObject Asset(string name)
        {
            GameObject go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        public static void TouchDown(int fingerId, Vector2 position) { fingers[fingerId] = position; }
        public static void TouchMove(int fingerId, Vector2 position) { fingers[fingerId] = position; }
        public static void TouchUp(int fingerId) { fingers.Remove(fingerId); }

        /// <summary>The key reads as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key) { pendingKeys.Add(key); }

        /// <summary>One finger put down and lifted at the same point, a frame each.</summary>
        public static void Tap(Vector2 position, float deltaTime = 1f / 60f)
        {
            int id = fingers.Count == 0 ? 0 : fingers.Keys.Max() + 1;
            TouchDown(id, position);
            Step(deltaTime);
            TouchUp(id);
            Step(deltaTime);
        }

        /// <summary>Runs frames of deltaTime until the given time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime)
                Step(deltaTime);
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Step(float dt = 1f / 60f)
        {
            frameCount++;
            realtime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            ReadInput();
            CheckTriggers();

            foreach (MonoBehaviour mb in scripts.ToList())
            {
                if (mb.started || !mb.awoken || !mb.onEnableSent || !IsLive(mb))
                    continue;
                mb.started = true;
                if (Send(mb, "Start", null) is IEnumerator routine)
                    StartCoroutine(mb, routine, "Start");
            }
            // Scripts get only Start, Update and LateUpdate here; no FixedUpdate is sent and no
            // physics step runs, whereas Unity calls FixedUpdate on its fixed timestep.
            RunMessage("Update");
            RunInvokes();
            RunCoroutines();
            RunMessage("LateUpdate");

            foreach (var pending in pendingDestroys.ToList())
            {
                if (pending.time > time)
                    continue;
                pendingDestroys.Remove(pending);
                DestroyNow(pending.target);
            }
            frameKeys = new HashSet<KeyCode>();
        }

        static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in scripts.ToList())
                if (mb.started && mb.onEnableSent && IsLive(mb))
                    Send(mb, message, null);
        }

        static void ReadInput()
        {
            frameKeys = new HashSet<KeyCode>(pendingKeys);
            pendingKeys.Clear();
            List<Touch> touches = new List<Touch>();
            foreach (var finger in fingers)
            {
                bool known = previousFingers.TryGetValue(finger.Key, out Vector2 before);
                TouchPhase phase = !known ? TouchPhase.Began : before == finger.Value ? TouchPhase.Stationary : TouchPhase.Moved;
                touches.Add(new Touch(finger.Key, finger.Value, known ? finger.Value - before : Vector2.zero, phase));
            }
            foreach (var finger in previousFingers)
                if (!fingers.ContainsKey(finger.Key))
                    touches.Add(new Touch(finger.Key, finger.Value, Vector2.zero, TouchPhase.Ended));
            frameTouches = touches.ToArray();

            // Touches also drive the mouse, as Unity does on a phone.
            bool held = fingers.Count > 0;
            mouseDown = held && !mouseHeld;
            mouseHeld = held;
            if (held)
                mousePosition = fingers.First().Value;
            previousFingers = new SortedDictionary<int, Vector2>(fingers);
        }

        // ---------------------------------------------------------------- objects and messages

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(go => !go.destroyed && InScene(go)).ToList();
        }

        static bool InScene(GameObject go) { return !go.transform.root.gameObject.isAsset; }

        static bool IsLive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy && InScene(mb.gameObject); }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                scripts.Add(mb);
                if (c.gameObject.activeInHierarchy && InScene(c.gameObject))
                    Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake", null);
            }
            if (mb.enabled && !mb.onEnableSent && IsLive(mb))
            {
                mb.onEnableSent = true;
                Send(mb, "OnEnable", null);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableSent)
                return;
            mb.onEnableSent = false;
            Send(mb, "OnDisable", null);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (!InScene(go))
                return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive)
                Activate(go);
            else if (!now && wasActive)
                Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy)
                    Wake(mb);
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, null);
                    Disable(mb);
                }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || !IsLive(mb))
                return;
            if (mb.enabled)
                Wake(mb);
            else
                Disable(mb);
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            pendingDestroys.Add((target, time + delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (target.destroyed)
                return;
            if (target is GameObject go)
            {
                foreach (GameObject part in go.Descendants(true).ToList())
                    foreach (Component c in part.components.ToList())
                        DestroyComponent(c);
                foreach (GameObject part in go.Descendants(true).ToList())
                {
                    part.destroyed = true;
                    objects.Remove(part);
                }
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
            }
            else if (target is Transform t)
                DestroyNow(t.gameObject);
            else if (target is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
                target.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed)
                return;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, null);
                CancelInvokes(mb, null);
                Disable(mb);
                if (mb.awoken)
                    Send(mb, "OnDestroy", null);
                scripts.Remove(mb);
            }
            c.destroyed = true;
        }

        static MethodInfo[] FindMethods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] found))
                return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract));
            found = list.ToArray();
            methodCache[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a script's method by name as Unity does; exceptions are logged, never thrown on.</summary>
        internal static object CallMethod(MonoBehaviour mb, string name, object arg, bool withArgument)
        {
            MethodInfo[] methods = FindMethods(mb.GetType(), name);
            MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? methods.FirstOrDefault();
            if (method == null)
                return null;
            try
            {
                return method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        static object Send(MonoBehaviour mb, string message, object arg)
        {
            return CallMethod(mb, message, arg, arg != null);
        }

        internal static bool SendMessageTo(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed && FindMethods(mb.GetType(), name).Length > 0)
                {
                    received = true;
                    CallMethod(mb, name, value, value != null);
                }
            return received;
        }

        // ---------------------------------------------------------------- Invoke and coroutines

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeatRate)
        {
            invokes.Add(new Timer { owner = mb, method = method, time = time + delay, repeatRate = repeatRate });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (Timer timer in invokes.Where(i => i.time <= time).OrderBy(i => i.time).ToList())
            {
                if (!invokes.Contains(timer))
                    continue;
                if (timer.repeatRate > 0)
                    timer.time += timer.repeatRate;
                else
                    invokes.Remove(timer);
                if (!timer.owner.destroyed)
                    CallMethod(timer.owner, timer.method, null, false);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && (methodName == null || c.methodName == methodName)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || frameCount < c.resumeFrame || time < c.resumeTime || (c.waitingFor != null && !c.waitingFor.done))
                    continue;
                c.waitingFor = null;
                Advance(c);
            }
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    more = false;
                    c.stack.Clear();
                    c.stack.Push(top);
                }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        coroutines.Remove(c);
                    }
                    continue;
                }
                c.resumeFrame = frameCount + 1;
                switch (top.Current)
                {
                    case WaitForSeconds wait:
                        c.resumeTime = time + wait.seconds;
                        return;
                    case Coroutine other:
                        c.waitingFor = other;
                        return;
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    // Any other yielded value, null included, resumes on the next frame's
                    // coroutine pass after Update; Unity's own WaitForEndOfFrame or
                    // WaitForFixedUpdate would instead resume at those points of the loop.
                    default:
                        return;
                }
            }
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, map);
            copy.name = source.name + "(Clone)";
            copy.isAsset = true;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields(pair.Key, pair.Value, map);
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            copy.transform.localScale = source.transform.lossyScale;
            copy.isAsset = false;
            if (copy.activeInHierarchy)
                Activate(copy);
            return map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, isAsset = true };
            if (!source.activeSelf)
                copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                if (cc is Behaviour behaviour)
                    behaviour.isEnabled = ((Behaviour)c).isEnabled;
                copy.components.Add(cc);
                if (cc is MonoBehaviour mb)
                    scripts.Add(mb);
                map[c] = cc;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.isAsset = false;
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
            }
            return copy;
        }

        static readonly object Skip = new object();

        /// <summary>Copies what Unity serializes: public or [SerializeField] fields of scripts; all state of the engine's own components.</summary>
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            bool engineType = source.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engineType && (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))))
                        continue;
                    object value = engineType ? f.GetValue(source) : CopyValue(f.GetValue(source), f.FieldType, map);
                    if (value != Skip)
                        f.SetValue(target, value);
                }
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null)
                return null;
            if (value is Object uo)
                return map.TryGetValue(uo, out Object mapped) ? mapped : uo;
            Type vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || value is string || vt.Namespace == "UnityEngine")
                return value;
            if (value is Array array)
            {
                Type element = vt.GetElementType();
                if (!Serializable(element))
                    return Skip;
                Array copy = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), element, map), i);
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = vt.GetGenericArguments()[0];
                if (!Serializable(element))
                    return Skip;
                IList copy = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, element, map));
                return copy;
            }
            if (!Serializable(vt))
                return Skip;
            object result = Activator.CreateInstance(vt, true);
            CopyFields(value, result, map);
            return result;
        }

        static bool Serializable(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine"
                || (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System"));
        }

        // ---------------------------------------------------------------- physics

        static IEnumerable<Collider> LiveColliders()
        {
            return SceneObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider>().Where(c => c.enabled && !c.destroyed)).ToList();
        }

        internal static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in LiveColliders())
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                if (Intersect(ray, min, max, out float distance) && distance <= maxDistance && distance < best)
                {
                    best = distance;
                    hit = new RaycastHit { collider = c, distance = distance, point = ray.GetPoint(distance) };
                }
            }
            return hit.collider != null;
        }

        static bool Intersect(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            float near = 0f, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return false;
            }
            // A ray that starts inside a box hits it at distance 0 here, while Unity's
            // Physics.Raycast does not detect a collider that contains the ray's origin.
            distance = near;
            return true;
        }

        static void CheckTriggers()
        {
            List<Collider> colliders = LiveColliders().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Only the trigger flag is checked, so two colliders with no Rigidbody still
                    // get OnTriggerEnter; in Unity's 3D physics, a trigger message needs a
                    // Rigidbody on at least one of the two.
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !Overlap(a, b))
                        continue;
                    now.Add((a, b));
                    if (overlapping.Contains((a, b)))
                        continue;
                    SendMessageTo(a.gameObject, "OnTriggerEnter", b);
                    SendMessageTo(b.gameObject, "OnTriggerEnter", a);
                }
            // A pair that stops overlapping just drops out of the set, so it can enter again
            // later; no OnTriggerStay or OnTriggerExit is ever sent, though Unity sends both.
            overlapping.Clear();
            overlapping.UnionWith(now);
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Bounds(out Vector3 aMin, out Vector3 aMax);
            b.Bounds(out Vector3 bMin, out Vector3 bMax);
            return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
        }
    }
}
