// Plain stand-in for the Unity engine (which can't run here): the engine's player loop, driven by the host.
// It keeps the live objects, calls the MonoBehaviour messages as Unity does, runs one fixed 1/60 s frame per
// Step(), builds scenes and prefabs from the builders the host registers, copies objects for Instantiate and
// ends them for Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>Every exception caught in a message, coroutine or SendMessage, and every Debug.LogError.</summary>
        public static readonly List<string> Errors = new List<string>();

        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> s_PrefabBuilders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> s_PrefabCache = new Dictionary<string, Object>();

        internal static readonly List<GameObject> s_SceneObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Component> s_Tickers = new List<Component>();
        static readonly List<MonoBehaviour> s_BuildCreated = new List<MonoBehaviour>();
        static readonly List<Object> s_PendingDestroys = new List<Object>();

        static string s_PendingScene;
        static AsyncOperation s_PendingSceneOp;
        internal static string s_ActiveScene = "";
        static int s_SceneBuildDepth;
        static int s_AssetBuildDepth;
        static bool s_Quiet;

        // ------------------------------------------------------------------ host-facing driver

        /// <summary>Registers the code that builds a scene (SceneManager.LoadScene runs it).</summary>
        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        /// <summary>Registers the code that builds the asset Resources.Load(path) returns (built once, lazily).</summary>
        public static void RegisterPrefab(string path, Func<Object> build) { s_PrefabBuilders[path] = build; }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();

            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (IsLive(mb) && !mb.m_Started)
                {
                    mb.m_Started = true;
                    CallMessage(mb, "Start", null, null);
                }
            }
            // FixedUpdate runs exactly once per Step, whatever Time.fixedDeltaTime holds. Unity
            // may run it zero or several times in a frame, depending on how much time has passed.
            RunUpdatePass("FixedUpdate");
            RunUpdatePass("Update");
            foreach (Component c in s_Tickers.ToArray())
            {
                if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy)
                    continue;
                Behaviour b = c as Behaviour;
                if (!ReferenceEquals(b, null) && !b.m_Enabled)
                    continue;
                c.EngineTick(Time.deltaTime);
            }
            RunCoroutines(false);
            RunUpdatePass("LateUpdate");
            RunCoroutines(true);

            ProcessDestroys();
            EndContacts();
            if (s_PendingScene != null)
            {
                string scene = s_PendingScene;
                AsyncOperation op = s_PendingSceneOp;
                s_PendingScene = null;
                s_PendingSceneOp = null;
                // A load requested during a frame happens at the end of that same Step, and its
                // AsyncOperation is completed at once. In Unity, an asynchronous load may take
                // several frames before isDone turns true.
                LoadSceneNow(scene, op);
                ProcessDestroys();
            }
            s_SceneObjects.RemoveAll(go => go.m_Destroyed);
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            s_Tickers.RemoveAll(c => c.m_Destroyed);
        }

        /// <summary>Runs ceil(seconds * 60) frames.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 60.0 - 1e-4);
            for (int i = 0; i < frames; i++)
                Step();
        }

        /// <summary>Sends OnApplicationPause(paused) to every live behaviour.</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (IsLive(mb))
                    CallMessage(mb, "OnApplicationPause", typeof(bool), paused);
            }
        }

        /// <summary>Sends OnApplicationQuit to every live behaviour.</summary>
        public static void SendApplicationQuit()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (IsLive(mb))
                    CallMessage(mb, "OnApplicationQuit", null, null);
            }
        }

        /// <summary>Every live scene GameObject (active or not), in creation order. Assets are not listed.</summary>
        public static List<GameObject> AllLiveObjects
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (GameObject go in s_SceneObjects)
                {
                    if (!go.m_Destroyed)
                        list.Add(go);
                }
                return list;
            }
        }

        /// <summary>
        /// Ends every object (don't-destroy ones too; their exceptions are swallowed), drops everything pending,
        /// the prefab cache (the builders stay registered), and resets Time, Input, the scene name, Random and Errors.
        /// </summary>
        public static void Reset()
        {
            s_Quiet = true;
            try
            {
                // Rounds, because OnDisable/OnDestroy code may make new objects (which are ended too).
                for (int round = 0; round < 10 && s_SceneObjects.Exists(go => !go.m_Destroyed); round++)
                {
                    foreach (GameObject go in s_SceneObjects.ToArray())
                    {
                        if (!go.m_Destroyed && ReferenceEquals(go.m_Transform.m_Parent, null))
                            DestroyNow(go);
                    }
                    foreach (GameObject go in s_SceneObjects.ToArray())
                    {
                        if (!go.m_Destroyed)
                            DestroyNow(go);
                    }
                }
            }
            finally
            {
                s_Quiet = false;
            }
            s_SceneObjects.Clear();
            s_Behaviours.Clear();
            s_Tickers.Clear();
            s_BuildCreated.Clear();
            s_PendingDestroys.Clear();
            s_PendingScene = null;
            s_PendingSceneOp = null;
            s_Contacts.Clear();
            s_Coroutines.Clear();
            s_PrefabCache.Clear();
            s_SceneBuildDepth = 0;
            s_AssetBuildDepth = 0;
            s_ActiveScene = "";
            Time.Reset();
            Input.Reset();
            TouchScreenKeyboard.Reset();
            Screen.Reset();
            Physics.Reset();
            Random.InitState(0);
            PlayerPrefs.Invalidate();
            Errors.Clear();
        }

        // ------------------------------------------------------------------ objects and components

        internal static bool IsLive(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_Live; }

        static bool CanSendMessages(GameObject go) { return !go.m_IsAsset && s_SceneBuildDepth == 0; }

        internal static void InitGameObject(GameObject go, bool rectTransform)
        {
            go.m_IsAsset = s_AssetBuildDepth > 0;
            Transform t = rectTransform ? new RectTransform() : new Transform();
            t.m_GameObject = go;
            go.m_Transform = t;
            go.m_Components.Add(t);
            if (!go.m_IsAsset)
                s_SceneObjects.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (ReferenceEquals(go, null) || go.m_Destroyed)
                throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (type == typeof(RectTransform))
            {
                if (!(go.m_Transform is RectTransform))
                    ReplaceWithRectTransform(go);
                return go.m_Transform;
            }
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters
                || typeof(Transform).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent asking for invalid type" + (type == null ? "" : " '" + type.Name + "'"));
                return null;
            }
            Component c;
            try
            {
                // [RequireComponent] and [DisallowMultipleComponent] are not looked at here. Unity
                // adds the required components first and refuses a duplicate of a disallowed one.
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException ?? e);
                return null;
            }
            Attach(go, c);
            if (c.NeedsRectTransform && !(go.m_Transform is RectTransform))
                ReplaceWithRectTransform(go);
            MonoBehaviour mb = c as MonoBehaviour;
            if (!ReferenceEquals(mb, null) && CanSendMessages(go) && go.activeInHierarchy)
                Wake(mb);
            return c;
        }

        static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (!ReferenceEquals(mb, null) && (s_SceneBuildDepth > 0 || s_AssetBuildDepth > 0))
                s_BuildCreated.Add(mb);
            if (go.m_IsAsset)
                return;
            if (!ReferenceEquals(mb, null))
                s_Behaviours.Add(mb);
            if (c is Animation || c is AudioSource)
                s_Tickers.Add(c);
        }

        // Adding a UI graphic turns the plain Transform into a RectTransform with the same values and place.
        static void ReplaceWithRectTransform(GameObject go)
        {
            Transform old = go.m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = go;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (!ReferenceEquals(old.m_Parent, null))
            {
                int index = old.m_Parent.m_Children.IndexOf(old);
                old.m_Parent.m_Children[index] = rt;
            }
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = rt;
                rt.m_Children.Add(child);
            }
            old.m_Children.Clear();
            old.m_Parent = null;
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
        }

        internal static void MarkDontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null) && target is Component)
                go = ((Component)target).m_GameObject;
            if (ReferenceEquals(go, null) || go.m_Destroyed)
                return;
            if (!ReferenceEquals(go.m_Transform.m_Parent, null))
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroyOnLoad = true;
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool firstOnly)
        {
            foreach (GameObject go in s_SceneObjects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    if (firstOnly)
                        yield break;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                        if (firstOnly)
                            yield break;
                    }
                }
            }
        }

        // Behaviours of a GameObject and everything below it, parents first, components in order.
        static List<MonoBehaviour> CollectBehaviours(GameObject root)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            CollectBehaviours(root, list);
            return list;
        }

        static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
        {
            foreach (Component c in go.m_Components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!ReferenceEquals(mb, null) && !mb.m_Destroyed)
                    list.Add(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children)
                CollectBehaviours(child.m_GameObject, list);
        }

        // ------------------------------------------------------------------ activation and messages

        // Awake (once, when first active in hierarchy), then OnEnable if enabled.
        static void Wake(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
                return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                CallMessage(mb, "Awake", null, null);
            }
            UpdateLive(mb);
        }

        // Sends OnEnable / OnDisable when "enabled and active in hierarchy" changes for an awoken behaviour.
        internal static void UpdateLive(MonoBehaviour mb)
        {
            if (!mb.m_Awoken || s_SceneBuildDepth > 0 || ReferenceEquals(mb.m_GameObject, null) || mb.m_GameObject.m_IsAsset)
                return;
            bool should = !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
            if (should && !mb.m_Live)
            {
                mb.m_Live = true;
                CallMessage(mb, "OnEnable", null, null);
            }
            else if (!should && mb.m_Live)
            {
                mb.m_Live = false;
                CallMessage(mb, "OnDisable", null, null);
            }
        }

        internal static void OnActiveInHierarchyChanged(GameObject go, bool nowActive)
        {
            if (go.m_IsAsset)
                return;
            List<MonoBehaviour> list = CollectBehaviours(go);
            if (nowActive)
            {
                if (s_SceneBuildDepth > 0)
                    return;
                foreach (MonoBehaviour mb in list)
                    Wake(mb);
            }
            else
            {
                foreach (MonoBehaviour mb in list)
                {
                    StopAllCoroutines(mb);
                    UpdateLive(mb);
                }
            }
        }

        // After a scene builder: every behaviour gets what it is owed (Awake, OnEnable), in creation order.
        static void Reconcile()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed)
                    continue;
                if (mb.m_GameObject.activeInHierarchy)
                    Wake(mb);
                else
                    UpdateLive(mb);
            }
        }

        sealed class MessageTarget
        {
            public MethodInfo Method;
            public int ArgCount;
        }

        static readonly Dictionary<(Type, string, Type), MessageTarget> s_MessageCache = new Dictionary<(Type, string, Type), MessageTarget>();

        // The message method by name on the runtime type or a base type (any visibility), exact parameters.
        static MessageTarget FindMessage(Type type, string name, Type argType)
        {
            (Type, string, Type) key = (type, name, argType);
            MessageTarget target;
            if (s_MessageCache.TryGetValue(key, out target))
                return target;
            Type[] parameters = argType == null ? Type.EmptyTypes : new[] { argType };
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, parameters, null);
                if (m != null && !m.IsGenericMethodDefinition)
                {
                    target = new MessageTarget { Method = m, ArgCount = parameters.Length };
                    break;
                }
            }
            s_MessageCache[key] = target;
            return target;
        }

        // Calls a message if the behaviour has it (for a message with an argument, also the form without one).
        internal static bool CallMessage(MonoBehaviour mb, string name, Type argType, object arg)
        {
            if (mb.m_Destroyed)
                return false;
            MessageTarget target = FindMessage(mb.GetType(), name, argType);
            if (target == null && argType != null)
                target = FindMessage(mb.GetType(), name, null);
            if (target == null)
                return false;
            Invoke(mb, target.Method, target.ArgCount == 0 ? null : new[] { arg });
            return true;
        }

        static void Invoke(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            try
            {
                object result = method.Invoke(mb, args);
                IEnumerator routine = result as IEnumerator;
                // Any message that returns an IEnumerator is run as a coroutine, Update and Awake
                // included. Unity accepts this for Start but refuses it for Awake and the update
                // messages.
                if (routine != null)
                    StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException ?? e);
            }
        }

        internal static void SendMessage(GameObject go, string methodName, object value, SendMessageOptions options)
        {
            if (!go.activeInHierarchy)
                return;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (ReferenceEquals(mb, null) || mb.m_Destroyed)
                    continue;
                MethodInfo m = FindSendMessageTarget(mb.GetType(), methodName, value);
                if (m == null)
                    continue;
                received = true;
                Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static MethodInfo FindSendMessageTarget(Type type, string name, object value)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                MethodInfo noArg = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                        return m;
                    if (ps.Length == 0)
                        noArg = m;
                }
                if (noArg != null)
                    return noArg;
            }
            return null;
        }

        static void RunUpdatePass(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (IsLive(mb) && mb.m_Started)
                    CallMessage(mb, message, null, null);
            }
        }

        internal static void ReportException(Exception e)
        {
            if (s_Quiet)
                return;
            string line = "Exception: " + e.GetType().Name + ": " + e.Message;
            Console.WriteLine(line);
            string trace = e.StackTrace;
            if (trace != null)
            {
                int shown = 0;
                foreach (string stackLine in trace.Split('\n'))
                {
                    string s = stackLine.Trim();
                    if (s.Length == 0 || s.StartsWith("at System.Reflection.", StringComparison.Ordinal)
                        || s.StartsWith("at System.RuntimeMethodHandle.", StringComparison.Ordinal))
                        continue;
                    Console.WriteLine("  " + s);
                    if (++shown == 2)
                        break;
                }
            }
            Errors.Add(line);
        }

        internal static void RecordError(string line)
        {
            if (!s_Quiet)
                Errors.Add(line);
        }

        // ------------------------------------------------------------------ destroy

        internal static void QueueDestroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed)
                return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            GameObject go = obj as GameObject;
            if (ReferenceEquals(go, null) && obj is Component)
                go = ((Component)obj).m_GameObject;
            if (!ReferenceEquals(go, null) && go.m_IsAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (!s_PendingDestroys.Contains(obj))
                s_PendingDestroys.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (s_PendingDestroys.Count > 0)
            {
                Object[] batch = s_PendingDestroys.ToArray();
                s_PendingDestroys.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
                return;
            GameObject go = obj as GameObject;
            if (!ReferenceEquals(go, null))
            {
                DestroyTree(go);
                Transform t = go.m_Transform;
                if (!ReferenceEquals(t.m_Parent, null))
                {
                    t.m_Parent.m_Children.Remove(t);
                    t.m_Parent = null;
                }
                return;
            }
            Component c = obj as Component;
            if (!ReferenceEquals(c, null))
            {
                if (c is Transform)
                    return;
                EndComponent(c);
                if (!ReferenceEquals(c.m_GameObject, null))
                    c.m_GameObject.m_Components.Remove(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (!child.m_GameObject.m_Destroyed)
                    DestroyTree(child.m_GameObject);
            }
            foreach (Component c in go.m_Components.ToArray())
                EndComponent(c);
            go.m_Destroyed = true;
        }

        static void EndComponent(Component c)
        {
            if (c.m_Destroyed)
                return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (!ReferenceEquals(mb, null))
            {
                StopAllCoroutines(mb);
                if (mb.m_Live)
                {
                    mb.m_Live = false;
                    CallMessage(mb, "OnDisable", null, null);
                }
                if (mb.m_Awoken)
                    CallMessage(mb, "OnDestroy", null, null);
                StopAllCoroutines(mb);
            }
            c.m_Destroyed = true;
        }

        // ------------------------------------------------------------------ scenes and prefabs

        internal static AsyncOperation RequestSceneLoad(string name)
        {
            if (name == null || !s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            s_PendingScene = name;
            s_PendingSceneOp = new AsyncOperation();
            return s_PendingSceneOp;
        }

        static void LoadSceneNow(string name, AsyncOperation op)
        {
            foreach (GameObject go in s_SceneObjects.ToArray())
            {
                if (!go.m_Destroyed && ReferenceEquals(go.m_Transform.m_Parent, null) && !go.m_DontDestroyOnLoad)
                    DestroyNow(go);
            }
            s_SceneObjects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            s_ActiveScene = name;
            RunBuilder(() => { s_Scenes[name](); return null; }, ref s_SceneBuildDepth);
            Reconcile();
            if (op != null)
                op.Complete();
        }

        internal static Object LoadResource(string path)
        {
            if (path == null)
                return null;
            Object asset;
            if (s_PrefabCache.TryGetValue(path, out asset))
                return asset;
            Func<Object> build;
            if (!s_PrefabBuilders.TryGetValue(path, out build))
                return null;
            asset = RunBuilder(build, ref s_AssetBuildDepth);
            s_PrefabCache[path] = asset;
            return asset;
        }

        static Object RunBuilder(Func<Object> build, ref int depth)
        {
            Object result = null;
            depth++;
            try
            {
                result = build();
            }
            catch (Exception e)
            {
                ReportException(e);
            }
            finally
            {
                depth--;
            }
            MonoBehaviour[] created = s_BuildCreated.ToArray();
            s_BuildCreated.Clear();
            foreach (MonoBehaviour mb in created)
                ApplySerializedDefaults(mb);
            return result;
        }

        // ------------------------------------------------------------------ Instantiate

        internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (ReferenceEquals(srcGo, null) && ReferenceEquals(srcComp, null))
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if (ReferenceEquals(srcGo, null))
                srcGo = srcComp.m_GameObject;

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(srcGo, null, map, pairs);
            root.name = srcGo.name + "(Clone)";
            Transform st = srcGo.m_Transform;
            root.m_Transform.m_LocalPosition = placed ? position : st.position;
            root.m_Transform.m_LocalRotation = placed ? rotation.Normalized() : st.rotation;
            root.m_Transform.m_LocalScale = st.m_LocalScale;
            foreach (KeyValuePair<Component, Component> pair in pairs)
                CopyFields(pair.Key, pair.Value, map);
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                pair.Value.OnCloned(pair.Key);
                MonoBehaviour mb = pair.Value as MonoBehaviour;
                if (!ReferenceEquals(mb, null))
                    ApplySerializedDefaults(mb);
            }
            if (CanSendMessages(root) && root.activeInHierarchy)
            {
                foreach (MonoBehaviour mb in CollectBehaviours(root))
                    Wake(mb);
            }
            return ReferenceEquals(srcComp, null) ? root : map[srcComp];
        }

        static GameObject CopyTree(GameObject src, Transform parentCopy, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            Transform st = src.m_Transform;
            GameObject dst = st is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.SetActiveRaw(src.activeSelf);
            Transform dt = dst.m_Transform;
            map[src] = dst;
            map[st] = dt;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            if (!ReferenceEquals(parentCopy, null))
            {
                dt.m_Parent = parentCopy;
                parentCopy.m_Children.Add(dt);
            }
            foreach (Component c in src.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component nc;
                try
                {
                    nc = (Component)Activator.CreateInstance(c.GetType(), true);
                }
                catch (TargetInvocationException e)
                {
                    ReportException(e.InnerException ?? e);
                    continue;
                }
                Attach(dst, nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in st.m_Children.ToArray())
            {
                if (!child.m_GameObject.m_Destroyed)
                    CopyTree(child.m_GameObject, dt, map, pairs);
            }
            return dst;
        }

        static readonly Assembly s_EngineAssembly = typeof(Object).Assembly;

        // Game scripts: Unity-serialized fields only. The stand-in's own components: all their state.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Behaviour sb = src as Behaviour;
            if (!ReferenceEquals(sb, null))
                ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineLevel = t.Assembly == s_EngineAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!engineLevel && !IsSerializedField(f))
                        continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map, engineLevel));
                }
            }
        }

        static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            // Only the field's modifiers and attributes are checked, not its type. A public
            // Dictionary, interface or delegate field therefore counts as serialized and
            // Instantiate copies it, although Unity does not serialize such types and leaves them
            // at the copy's own initial value.
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static object Remap(object value, Dictionary<Object, Object> map, bool engineLevel)
        {
            if (value == null)
                return null;
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < array.Length; i++)
                        copy.SetValue(Remap(array.GetValue(i), map, engineLevel), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(Remap(item, map, engineLevel));
                return list;
            }
            if (engineLevel && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                return Activator.CreateInstance(type, value);
            // Every other value, including an instance of a [Serializable] class, is shared by
            // reference between the original and the copy. Unity's Instantiate gives the copy its
            // own deep copy of such objects.
            return value;
        }

        // As Unity's serializer leaves them: a scene or prefab object's serialized strings, arrays, lists and
        // [Serializable] class fields are never null (empty ones instead).
        static void ApplySerializedDefaults(MonoBehaviour mb)
        {
            if (mb.GetType().Assembly == s_EngineAssembly)
                return;
            FillDefaults(mb, mb.GetType(), 0);
        }

        static void FillDefaults(object target, Type type, int depth)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly == s_EngineAssembly)
                    break;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!IsSerializedField(f))
                        continue;
                    Type ft = f.FieldType;
                    object value = f.GetValue(target);
                    if (value != null)
                    {
                        // Nested [Serializable] objects are filled only to six levels below the
                        // script, whereas Unity's serializer goes down to a depth of ten.
                        if (depth < 6 && IsSerializableClass(ft))
                            FillDefaults(value, ft, depth + 1);
                        continue;
                    }
                    if (ft == typeof(string))
                        f.SetValue(target, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1 && IsSerializableElement(ft.GetElementType()))
                        f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableElement(ft.GetGenericArguments()[0]))
                        f.SetValue(target, Activator.CreateInstance(ft));
                    else if (depth < 6 && IsSerializableClass(ft) && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        object created = Activator.CreateInstance(ft, true);
                        FillDefaults(created, ft, depth + 1);
                        f.SetValue(target, created);
                    }
                }
            }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
                && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                && !IsSystemType(t);
        }

        static bool IsSerializableElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsValueType)
                return t.Assembly == s_EngineAssembly || t.IsDefined(typeof(SerializableAttribute), false);
            return IsSerializableClass(t);
        }

        static bool IsSystemType(Type t)
        {
            string ns = t.Namespace ?? "";
            return ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal) || t.Assembly == typeof(object).Assembly;
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
