// Stand-in for the Unity engine's scene and player loop (not the engine): the host builds a scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Action> later = new List<Action>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		internal static bool loading;
		internal static int frame;
		internal static float scaledTime;

		public static bool quitRequested;
		public static readonly List<string> openedUrls = new List<string>();
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		/// <summary>The host builds the named scene's objects; Awake and OnEnable follow once it returns.</summary>
		public static Action<string> sceneBuilder;

		/// <summary>Runs the action on the next frame, after its Starts, as a plug-in's callback arrives.</summary>
		public static void Later(Action action)
		{
			later.Add(action);
		}

		/// <summary>
		/// The scene is replaced before this call returns, and old objects get only OnDisable;
		/// Unity finishes the load on a later frame and also sends OnDestroy.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && g.activeSelf) SetEnabled(g, false);
			objects.Clear();
			coroutines.Clear();
			loading = true;
			sceneBuilder(name);
			loading = false;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) SetEnabled(g, true);
		}

		public static void RunFrame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			scaledTime += Time.deltaTime;
			Action[] due = later.ToArray();
			later.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started) { b.started = true; Send(b, "Start"); }
			foreach (Action a in due) Run(a);
			foreach (MonoBehaviour b in Behaviours()) Send(b, "Update");
			Resume(false);
			Resume(true);
		}

		/// <summary>
		/// Unlike Unity's player, which closes after OnApplicationQuit, nothing stops here:
		/// quitRequested is only a flag, and frames can still be run.
		/// </summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationQuit");
			quitRequested = true;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void SetEnabled(GameObject g, bool on)
		{
			if (!g.activeSelf) return;
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				if (on)
				{
					if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
					Send(b, "OnEnable");
				}
				else
				{
					Send(b, "OnDisable");
					coroutines.RemoveAll(r => r.owner == b);
				}
			}
			foreach (Transform child in g.transform.children.ToArray()) SetEnabled(child.gameObject, on);
		}

		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
				messages[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) Run(() => m.Invoke(b, args));
		}

		/// <summary>As the engine does, an exception in a script is logged and the frame goes on.</summary>
		static void Run(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.Log(e is TargetInvocationException ? e.InnerException : e); }
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			coroutines.RemoveAll(c => c.owner == owner);
		}

		static void Step(Coroutine c)
		{
			bool more = false;
			Run(() => more = c.routine.MoveNext());
			if (!more) { coroutines.Remove(c); return; }
			c.frame = frame;
			WaitForSeconds w = c.routine.Current as WaitForSeconds;
			if (w != null) c.resumeAt = scaledTime + w.seconds;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c)) continue;
				// A yielded Coroutine, or any value not checked below, resumes on the next frame;
				// Unity instead waits for a yielded coroutine to finish.
				object wait = c.routine.Current;
				if ((wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (wait is WaitForSeconds && scaledTime < c.resumeAt) continue;
				if (wait is WaitWhile && ((WaitWhile)wait).predicate()) continue;
				if (!endOfFrame && c.frame == frame) continue;
				Step(c);
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float resumeAt;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class WaitWhile
	{
		internal Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
	}
}
