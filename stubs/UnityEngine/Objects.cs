// Stand-in for the Unity engine's objects and components (not the engine): only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			// Every object gets a RectTransform here, where Unity gives a new GameObject a plain
			// Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (!Engine.loading && activeInHierarchy && b != null)
			{
				b.awoken = true;
				Engine.Send(b, "Awake");
				Engine.Send(b, "OnEnable");
			}
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			if (was && !Engine.loading) Engine.SetEnabled(this, false);
			activeSelf = value;
			if (activeInHierarchy && !Engine.loading) Engine.SetEnabled(this, true);
		}

		/// <summary>Finds an active object by name, as the engine does.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localScale = new Vector3(1, 1, 1);

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Reparenting sends no messages here, even under an inactive parent, where Unity sends
		/// OnDisable.
		/// </summary>
		public void SetParent(Transform parent)
		{
			if (this.parent != null) this.parent.children.Remove(this);
			this.parent = parent;
			if (parent != null) parent.children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Start(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopAll(this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
