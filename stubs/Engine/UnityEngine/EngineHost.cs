// Stand-in for the engine's own player loop (stand-in only): scene and asset builders, what placeholders hold, blank sprites' sizes, frames, key presses, the live objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		sealed class Invocation
		{
			internal MonoBehaviour m_target;
			internal string m_method;
			internal float m_time;
		}

		sealed class PendingDestroy
		{
			internal Object m_target;
			internal float m_time;
		}

		sealed class PendingLoad
		{
			internal string m_name;
			internal LoadSceneMode m_mode;
			internal AsyncOperation m_operation;
		}

		static readonly List<string> s_sceneNames = new List<string>();
		static readonly Dictionary<string, Action> s_sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<string, Action<Object>> s_assetBuilders = new Dictionary<string, Action<Object>>();
		static readonly List<Regex> s_notHeld = new List<Regex>();
		internal static readonly List<Type> s_notHeldScripts = new List<Type>();
		static readonly List<string> s_toggleGroups = new List<string>();
		static KeyCode s_key;
		static int s_keyFrame = -1;
		static List<GameObject> s_objects = new List<GameObject>();
		static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<Invocation> s_invokes = new List<Invocation>();
		static List<PendingDestroy> s_destroys = new List<PendingDestroy>();
		static List<PendingLoad> s_loads = new List<PendingLoad>();
		static int s_building;
		static bool s_lookingAsBuilt;
		static int s_deferred;
		static int s_nextSceneHandle;
		internal static int s_frame;
		internal static bool s_quit;
		internal static List<SceneData> LoadedScenes = new List<SceneData>();
		internal static SceneData ActiveSceneData;
		internal static SceneData DontDestroyScene;

		static EngineHost()
		{
			Reset();
		}

		/// <summary>What a scene of that name holds: the builder creates its objects when the scene loads.</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!s_sceneBuilders.ContainsKey(name))
				s_sceneNames.Add(name);
			s_sceneBuilders[name] = build;
		}

		/// <summary>What an asset of that name (a prefab, or a bundle or folder and the assets it holds) holds, built by the start when the asset is first loaded (a folder: each time it is loaded whole).</summary>
		public static void RegisterAsset(string name, Action<Object> build)
		{
			s_assetBuilders[name] = build;
		}

		/// <summary>
		/// What the placeholders don't hold, as the real scenes and prefabs don't: the children and roots, as
		/// path tails (regular expressions), that the code builds itself or another scene holds. A lookup of
		/// one answers null until it is there.
		/// </summary>
		public static void NotHeld(params string[] paths)
		{
			foreach (string path in paths)
				s_notHeld.Add(new Regex("(^|/)(" + path + ")$"));
		}

		/// <summary>A script that no placeholder holds but the registered assets that add it.</summary>
		public static void NotHeld(Type script)
		{
			s_notHeldScripts.Add(script);
		}

		/// <summary>
		/// The containers, by name, whose toggles the prefabs keep in one ToggleGroup: a toggle a placeholder conjures joins
		/// its placeholder parent's group where the parent is so named (the group conjured then) or already holds one.
		/// </summary>
		public static void ToggleGroups(params string[] names)
		{
			s_toggleGroups.AddRange(names);
		}

		/// <summary>
		/// A look-up of what the code built (a test's): while it runs, no root and no root's child is made up that
		/// neither the code nor the start has built or asked for (a popup looked for under another root than the one
		/// the code put it under); the parts of what is there stay held, as its prefab holds them.
		/// </summary>
		public static T AsBuilt<T>(Func<T> lookup)
		{
			s_lookingAsBuilt = true;
			try
			{
				return lookup();
			}
			finally
			{
				s_lookingAsBuilt = false;
			}
		}

		/// <summary>The size of a blank sprite, as its missing picture has it: declared by the start in the sprite's builder (RegisterAsset).</summary>
		public static void SpriteSize(Sprite sprite, int width, int height)
		{
			sprite.texture = new Texture2D(width, height);
			sprite.rect = new Rect(0f, 0f, width, height);
		}

		/// <summary>The key is down during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			s_key = key;
			s_keyFrame = s_frame + 1;
		}

		/// <summary>An empty world: no objects, scenes, builders, pending work; time at zero.</summary>
		public static void Reset()
		{
			s_sceneNames.Clear();
			s_sceneBuilders.Clear();
			s_assetBuilders.Clear();
			s_notHeld.Clear();
			s_notHeldScripts.Clear();
			s_toggleGroups.Clear();
			s_keyFrame = -1;
			// 앞 세계의 것들은 없어진 것으로 읽힌다, 그것을 쥔 static 들에게도 (the last world's objects read as destroyed, to the statics that hold them too)
			foreach (GameObject go in s_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components)
					c.m_destroyed = true;
			}
			s_objects = new List<GameObject>();
			s_coroutines = new List<Coroutine>();
			s_invokes = new List<Invocation>();
			s_destroys = new List<PendingDestroy>();
			s_loads = new List<PendingLoad>();
			s_building = 0;
			s_deferred = 0;
			s_frame = 0;
			s_quit = false;
			Time.Reset();
			PlayerPrefs.Unload();
			DontDestroyScene = new SceneData { m_name = "DontDestroyOnLoad", m_handle = -1, m_buildIndex = -1, m_loaded = true };
			ActiveSceneData = new SceneData { m_name = "", m_handle = ++s_nextSceneHandle, m_buildIndex = -1, m_loaded = true };
			LoadedScenes = new List<SceneData> { ActiveSceneData };
		}

		/// <summary>Frames until Application.Quit or the limit, paced so that game time does not outrun the clock.</summary>
		public static void Run(int maxFrames)
		{
			Stopwatch clock = Stopwatch.StartNew();
			double elapsed = 0.0;
			for (int i = 0; i < maxFrames && !s_quit; i++)
			{
				elapsed += Time.FrameStep;
				Step();
				int wait = (int)((elapsed - clock.Elapsed.TotalSeconds) * 1000.0);
				if (wait > 0)
					Thread.Sleep(wait);
			}
		}

		/// <summary>One frame.</summary>
		public static void Step()
		{
			s_frame++;
			Time.Advance();
			ProcessLoads();

			foreach (MonoBehaviour mb in EnabledBehaviours())
			{
				if (!mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed)
				{
					mb.m_started = true;
					SendMessage(mb, "Start");
				}
			}
			SendToStarted("FixedUpdate");
			ResumeCoroutines(typeof(WaitForFixedUpdate));
			SendToStarted("Update");
			foreach (Object agent in FindObjects(typeof(NavMeshAgent)))
				if (((NavMeshAgent)agent).enabled)
					((NavMeshAgent)agent).Tick(Time.deltaTime);
			// 모델들: 애니메이터와 그들이 닿는 트리거 (the models: their animators and the triggers they reach)
			foreach (Object o in FindObjects(typeof(Animator)))
				if (((Animator)o).enabled)
					((Animator)o).Tick(Time.deltaTime);
			Physics.Tick();
			RunInvokes();
			ResumeCoroutines(null);
			SendToStarted("LateUpdate");
			ResumeCoroutines(typeof(WaitForEndOfFrame));
			ProcessDestroys();
		}

		static List<MonoBehaviour> EnabledBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_onEnabled)
						list.Add(mb);
				}
			}
			return list;
		}

		static void SendToStarted(string message)
		{
			foreach (MonoBehaviour mb in EnabledBehaviours())
				if (mb.m_started && mb.m_onEnabled && !mb.m_destroyed)
					SendMessage(mb, message);
		}

		// ---- objects ----

		internal static IEnumerable<GameObject> LiveObjects() { return s_objects.ToArray(); }

		internal static void Register(GameObject go, Type transformType)
		{
			if (s_building > 0)
				go.m_placeholder = true;
			Component.s_attaching = go;
			go.m_transform = (Transform)Activator.CreateInstance(transformType, true);
			go.m_components.Add(go.m_transform);
			if (!go.m_asset)
			{
				go.m_scene = ActiveSceneData;
				s_objects.Add(go);
			}
		}

		internal static GameObject CreateAsset(string name)
		{
			return new GameObject(name, true, true, typeof(RectTransform));
		}

		internal static void BuildAsset(string name, Object asset)
		{
			Action<Object> build;
			if (s_assetBuilders.TryGetValue(name, out build))
				build(asset is Component ? ((Component)asset).gameObject : asset);
		}

		// 빈 자리가 그 이름을 가지는가: parent 가 null 이면 뿌리 (whether a placeholder holds that child; a root when parent is null)
		internal static bool Holds(Transform parent, string name)
		{
			// 테스트의 찾기에는 아무도 만들지 않은 뿌리와 뿌리의 자식이 없다 (to a test's look-up, no root and no root's child that nobody built)
			if (s_lookingAsBuilt && (parent == null || parent.m_parent == null))
				return false;
			string path = name;
			for (Transform t = parent; t != null; t = t.m_parent)
				path = t.name + "/" + path;
			return !s_notHeld.Exists(r => r.IsMatch(path));
		}

		// null: any key (Input.anyKeyDown)
		internal static bool KeyDown(KeyCode? key)
		{
			return (key == null || key == s_key) && s_keyFrame == s_frame;
		}

		internal static Transform CreatePlaceholderChild(Transform parent, string name)
		{
			GameObject go = new GameObject(name, true, parent.m_gameObject.m_asset, typeof(RectTransform));
			go.m_transform.m_parent = parent;
			parent.m_children.Add(go.m_transform);
			return go.m_transform;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in s_objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.m_components.ToArray())
					if (type.IsInstanceOfType(c) && !c.m_destroyed)
						yield return c;
			}
		}

		internal static GameObject FindGameObject(string path)
		{
			string trimmed = path.TrimStart('/');
			int slash = trimmed.IndexOf('/');
			string first = slash < 0 ? trimmed : trimmed.Substring(0, slash);
			GameObject found = null;
			bool inactive = false;
			foreach (GameObject go in s_objects)
			{
				if (go.name != first || go.m_destroyed)
					continue;
				if (!go.activeInHierarchy)
				{
					inactive = true;
					continue;
				}
				// 이름이 같은 뿌리가 여러 씬에 있으면 나중에 올라온 씬의 것 (of roots in several scenes, the one of the scene loaded last)
				if (found == null || go.m_transform.m_parent == null && (found.m_transform.m_parent != null || LoadedScenes.IndexOf(go.m_scene) > LoadedScenes.IndexOf(found.m_scene)))
					found = go;
			}
			// 씬은 만들어지지 않았다: 없는 것은 빈 자리로; 꺼진 것과 빈 자리에 없는 것은 엔진처럼 찾지 못한다
			// (an unwritten scene holds what is asked for; an inactive one, or one no placeholder holds, is not found, as in the engine)
			if (found == null && (inactive || !Holds(null, first)))
				return null;
			if (found == null)
				found = new GameObject(first, true, false, typeof(RectTransform));
			if (slash < 0)
				return found;
			Transform t = found.m_transform.Find(trimmed.Substring(slash + 1));
			return t == null ? null : t.m_gameObject;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform))
				return null;
			if (type == typeof(RectTransform))
				return ToRectTransform(go);
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (require.m_Type0 != null && go.GetComponent(require.m_Type0) == null)
					AddComponent(go, require.m_Type0);
			Component.s_attaching = go;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
			c.m_gameObject = go;
			go.m_components.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null)
				Refresh(b);
			return c;
		}

		internal static Component AddBlank(GameObject go, Type type)
		{
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
				return null;
			Component c = AddComponent(go, type);
			// 빈 토글은 그 빈 부모의 ToggleGroup 에, 빈 ToggleGroup 은 그 빈 자식들의 토글을 (a conjured toggle joins its placeholder parent's group, a conjured group takes in its placeholder children's toggles)
			Transform parent = go.m_transform.m_parent;
			if (c is UI.Toggle && parent != null && parent.m_gameObject.m_placeholder && (s_toggleGroups.Contains(parent.name) || Held<UI.ToggleGroup>(parent.m_gameObject) != null))
				((UI.Toggle)c).group = parent.GetComponent<UI.ToggleGroup>();
			if (c is UI.ToggleGroup)
				foreach (Transform child in go.m_transform.m_children)
					if (child.m_gameObject.m_placeholder && Held<UI.Toggle>(child.m_gameObject) != null)
						Held<UI.Toggle>(child.m_gameObject).group = (UI.ToggleGroup)c;
			return c;
		}

		static T Held<T>(GameObject go) where T : Component
		{
			return (T)go.m_components.Find(c => c is T && !c.m_destroyed);
		}

		static RectTransform ToRectTransform(GameObject go)
		{
			RectTransform rt = go.m_transform as RectTransform;
			if (rt != null)
				return rt;
			Transform old = go.m_transform;
			Component.s_attaching = go;
			rt = (RectTransform)Activator.CreateInstance(typeof(RectTransform), true);
			rt.m_parent = old.m_parent;
			rt.m_children = old.m_children;
			rt.m_localPosition = old.m_localPosition;
			rt.m_localRotation = old.m_localRotation;
			rt.m_localScale = old.m_localScale;
			if (old.m_parent != null)
				old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
			foreach (Transform child in rt.m_children)
				child.m_parent = rt;
			go.m_components[go.m_components.IndexOf(old)] = rt;
			go.m_transform = rt;
			old.m_destroyed = true;
			return rt;
		}

		// ---- life cycle ----

		internal static void Refresh(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || s_deferred > 0 || mb.m_destroyed || mb.m_gameObject.m_asset)
				return;
			GameObject go = mb.m_gameObject;
			if (go.activeInHierarchy && !mb.m_awoken)
			{
				mb.m_awoken = true;
				SendMessage(mb, "Awake");
				if (mb.m_destroyed)
					return;
			}
			bool active = go.activeInHierarchy;
			bool enable = active && mb.m_enabled && mb.m_awoken;
			if (enable && !mb.m_onEnabled)
			{
				mb.m_onEnabled = true;
				SendMessage(mb, "OnEnable");
			}
			else if (!enable && mb.m_onEnabled)
			{
				mb.m_onEnabled = false;
				SendMessage(mb, "OnDisable");
			}
			if (!active)
				StopCoroutines(mb, c => true);
		}

		internal static void RefreshTree(GameObject go)
		{
			if (s_deferred > 0 || go.m_asset)
				return;
			foreach (Component c in go.m_components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null)
					Refresh(b);
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
				RefreshTree(child.m_gameObject);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo method;
			if (s_methods.TryGetValue(key, out method))
				return method;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && (method == null || m.GetParameters().Length == 0))
						method = m;
				}
				if (method != null)
					break;
			}
			s_methods[key] = method;
			return method;
		}

		// argument: the value for the type of the method's parameter, if it takes one; without it, only a method without one is called
		static void SendMessage(MonoBehaviour mb, string message, Func<Type, object> argument = null)
		{
			MethodInfo method = FindMethod(mb.GetType(), message);
			ParameterInfo[] ps = method == null ? null : method.GetParameters();
			if (method == null || ps.Length != 0 && argument == null)
				return;
			try
			{
				IEnumerator routine = method.Invoke(mb, ps.Length == 0 ? null : new[] { argument(ps[0].ParameterType) }) as IEnumerator;
				if (routine != null)
					StartCoroutine(mb, routine, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Exception(e.InnerException);
			}
		}

		// 객체의 스크립트마다 그 이름의 메서드를 (each script of the object that has the method: animation events, triggers)
		internal static void SendToScripts(GameObject go, string methodName, Func<Type, object> argument)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour && !c.m_destroyed)
					SendMessage((MonoBehaviour)c, methodName, argument);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (owner.m_destroyed || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_owner = owner, m_root = routine, m_methodName = methodName };
			c.m_stack.Push(routine);
			s_coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.m_wait = null;
			while (!c.m_done)
			{
				if (c.m_stack.Count == 0 || c.m_owner.m_destroyed)
				{
					c.m_done = true;
					return;
				}
				IEnumerator top = c.m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.Exception(e);
					c.m_done = true;
					return;
				}
				if (c.m_done)
					return;
				if (!more)
				{
					c.m_stack.Pop();
					continue;
				}
				object yielded = top is CustomYieldInstruction ? null : top.Current;
				c.m_resumeFrame = s_frame;
				if (yielded == null)
					return;
				WaitForSeconds seconds = yielded as WaitForSeconds;
				if (seconds != null)
				{
					c.m_wait = seconds;
					c.m_resumeTime = Time.time + seconds.m_seconds;
					return;
				}
				IEnumerator nested = yielded as IEnumerator;
				if (nested != null)
				{
					c.m_stack.Push(nested);
					continue;
				}
				Coroutine other = yielded as Coroutine;
				if (other != null && other.m_done)
					continue;
				c.m_wait = yielded;
				return;
			}
		}

		static bool Ready(Coroutine c, Type phase)
		{
			object wait = c.m_wait;
			if (phase != null)
				return wait != null && wait.GetType() == phase;
			if (c.m_resumeFrame >= s_frame || wait is WaitForFixedUpdate || wait is WaitForEndOfFrame)
				return false;
			if (wait == null)
				return true;
			if (wait is WaitForSeconds)
				return Time.time >= c.m_resumeTime;
			Coroutine other = wait as Coroutine;
			if (other != null)
				return other.m_done;
			AsyncOperation operation = wait as AsyncOperation;
			if (operation != null)
				return operation.isDone;
			return true;
		}

		static void ResumeCoroutines(Type phase)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done)
					continue;
				if (c.m_owner.m_destroyed)
				{
					c.m_done = true;
					continue;
				}
				if (Ready(c, phase))
					Advance(c);
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_coroutines)
				if (c.m_owner == (object)owner && !c.m_done && match(c))
					c.m_done = true;
		}

		// ---- Invoke ----

		internal static void Invoke(MonoBehaviour target, string method, float time)
		{
			s_invokes.Add(new Invocation { m_target = target, m_method = method, m_time = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_invokes.RemoveAll(i => i.m_target == (object)target && (method == null || i.m_method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation invocation in s_invokes.ToArray())
			{
				if (invocation.m_time > Time.time || !s_invokes.Contains(invocation))
					continue;
				s_invokes.Remove(invocation);
				if (!invocation.m_target.m_destroyed)
					SendMessage(invocation.m_target, invocation.m_method);
			}
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_destroys.Add(new PendingDestroy { m_target = obj, m_time = Time.time + t });
		}

		static void ProcessDestroys()
		{
			foreach (PendingDestroy pending in s_destroys.ToArray())
			{
				if (pending.m_time > Time.time)
					continue;
				s_destroys.Remove(pending);
				DestroyNow(pending.m_target);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
				return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go.m_transform, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components.ToArray())
						Disable(c);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components.ToArray())
						Finish(c);
				foreach (GameObject g in tree)
				{
					g.m_destroyed = true;
					s_objects.Remove(g);
				}
				if (go.m_transform.m_parent != null)
					go.m_transform.m_parent.m_children.Remove(go.m_transform);
				go.m_transform.m_parent = null;
			}
			else if (component != null)
			{
				if (component is Transform)
					return;
				Disable(component);
				Finish(component);
				component.m_gameObject.m_components.Remove(component);
			}
			else
				obj.m_destroyed = true;
		}

		static void Collect(Transform t, List<GameObject> tree)
		{
			tree.Add(t.m_gameObject);
			foreach (Transform child in t.m_children)
				Collect(child, tree);
		}

		static void Disable(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.m_onEnabled)
			{
				mb.m_onEnabled = false;
				SendMessage(mb, "OnDisable");
			}
		}

		static void Finish(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb, x => true);
				CancelInvoke(mb, null);
				if (mb.m_awoken && !mb.m_destroyed)
					SendMessage(mb, "OnDestroy");
			}
			c.m_destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null || original.m_destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component)
				source = ((Component)original).m_gameObject;
			if (source == null)
			{
				Object copy = original.CloneShallow();
				copy.m_instanceId = Object.NextInstanceId();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			s_deferred++;
			GameObject root;
			try
			{
				root = CloneTree(source, map, pairs);
				root.name = source.name + "(Clone)";
				foreach (KeyValuePair<Component, Component> pair in pairs)
					CopyFields(pair.Key, pair.Value, map, 0);
				if (parent != null)
					root.m_transform.SetParent(parent, worldPositionStays);
				if (position.HasValue)
					root.m_transform.position = position.Value;
				if (rotation.HasValue)
					root.m_transform.rotation = rotation.Value;
			}
			finally
			{
				s_deferred--;
			}
			RefreshTree(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.name, source.m_placeholder, false, source.m_transform.GetType());
			go.m_activeSelf = source.m_activeSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.m_transform] = go.m_transform;
			pairs.Add(new KeyValuePair<Component, Component>(source.m_transform, go.m_transform));
			foreach (Component c in source.m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component.s_attaching = go;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				go.m_components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in source.m_transform.m_children)
			{
				GameObject childCopy = CloneTree(child.m_gameObject, map, pairs);
				childCopy.m_transform.m_parent = go.m_transform;
				go.m_transform.m_children.Add(childCopy.m_transform);
			}
			return go;
		}

		// 엔진은 직렬화된 값만 복사한다 (the engine copies serialized state: the engine's own components whole, scripts' public and [SerializeField] fields)
		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = source.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.Name == "m_parent" || field.Name == "m_children" || field.IsInitOnly || (field.Attributes & FieldAttributes.NotSerialized) != 0)
						continue;
					if (t.Assembly != engine && !field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
						continue;
					object copy;
					if (TryCopyValue(field.GetValue(source), field.FieldType, map, depth, out copy))
						field.SetValue(target, copy);
				}
			}
			Behaviour b = source as Behaviour;
			if (b != null)
				((Behaviour)target).m_enabled = b.m_enabled;
		}

		// 직렬화되지 않는 값은 복사본에 그 초기값이 남는다 (what is not serialized keeps the copy's own initial value)
		static bool TryCopyValue(object value, Type type, Dictionary<Object, Object> map, int depth, out object copy)
		{
			copy = value;
			if (typeof(Delegate).IsAssignableFrom(type) || typeof(IDictionary).IsAssignableFrom(type))
				return false;
			if (value == null || type.IsValueType || value is string)
				return true;
			Object obj = value as Object;
			if (obj != null)
			{
				Object mapped;
				if (map.TryGetValue(obj, out mapped))
					copy = mapped;
				return true;
			}
			if (depth > 7)
				return false;
			Array array = value as Array;
			if (array != null)
			{
				Array items = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					object item;
					if (!TryCopyValue(array.GetValue(i), type.GetElementType(), map, depth + 1, out item))
						return false;
					items.SetValue(item, i);
				}
				copy = items;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type itemType = type.GetGenericArguments()[0];
				IList items = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object itemCopy;
					if (!TryCopyValue(item, itemType, map, depth + 1, out itemCopy))
						return false;
					items.Add(itemCopy);
				}
				copy = items;
				return true;
			}
			Type valueType = value.GetType();
			if (valueType.Assembly == typeof(Object).Assembly || !valueType.IsSerializable || valueType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
				return false;
			copy = Activator.CreateInstance(valueType, true);
			CopyFields(value, copy, map, depth + 1);
			return true;
		}

		sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			internal static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Object x, Object y) { return ReferenceEquals(x, y); }
			public int GetHashCode(Object obj) { return obj.m_instanceId; }
		}

		// ---- scenes ----

		internal static string SceneNameAt(int buildIndex)
		{
			return buildIndex >= 0 && buildIndex < s_sceneNames.Count ? s_sceneNames[buildIndex] : buildIndex.ToString();
		}

		internal static AsyncOperation LoadScene(string name, LoadSceneMode mode)
		{
			AsyncOperation operation = new AsyncOperation();
			s_loads.Add(new PendingLoad { m_name = name, m_mode = mode, m_operation = operation });
			return operation;
		}

		static void ProcessLoads()
		{
			foreach (PendingLoad load in s_loads.ToArray())
			{
				s_loads.Remove(load);
				BuildScene(load.m_name, load.m_mode);
				load.m_operation.m_done = true;
			}
		}

		static void BuildScene(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in s_objects.ToArray())
					if (!go.m_destroyed && go.m_transform.m_parent == null && go.m_scene != DontDestroyScene)
						DestroyNow(go);
				foreach (SceneData data in LoadedScenes)
					data.m_loaded = false;
				LoadedScenes.Clear();
				Time.LevelLoaded();
			}
			SceneData scene = new SceneData { m_name = name, m_handle = ++s_nextSceneHandle, m_buildIndex = s_sceneNames.IndexOf(name), m_loaded = true };
			LoadedScenes.Add(scene);
			SceneData previous = ActiveSceneData;
			ActiveSceneData = scene;
			int first = s_objects.Count;
			Action build;
			s_building++;
			s_deferred++;
			try
			{
				if (s_sceneBuilders.TryGetValue(name, out build) && build != null)
					build();
			}
			catch (Exception e)
			{
				Debug.Exception(e);
			}
			finally
			{
				s_building--;
				s_deferred--;
			}
			if (mode == LoadSceneMode.Additive && previous != null && previous.m_loaded)
				ActiveSceneData = previous;
			List<GameObject> created = s_objects.GetRange(first, s_objects.Count - first);
			foreach (GameObject go in created)
				if (go.m_transform.m_parent == null && !go.m_destroyed)
					RefreshTree(go);
		}

		internal static void UnloadScene(SceneData scene)
		{
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && go.m_transform.m_parent == null && go.m_scene == scene)
					DestroyNow(go);
			scene.m_loaded = false;
			LoadedScenes.Remove(scene);
			if (ActiveSceneData == scene && LoadedScenes.Count > 0)
				ActiveSceneData = LoadedScenes[0];
		}
	}
}
