// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), with only the members the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Gone { get { return destroyed; } }

		public static Object Instantiate(Object original)
		{
			return Host.Clone(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Host.Clone(original);
			Transform t = ((copy as GameObject) ?? ((Component)copy).gameObject).transform;
			t.position = position;
			t.localRotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			// For a component this dooms its whole GameObject, while Unity's Destroy on a
			// component removes only that component.
			if (obj != null)
				Host.doomed.Add(new KeyValuePair<GameObject, double>((obj as GameObject) ?? ((Component)obj).gameObject, Host.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as GameObject) ?? ((Component)target).gameObject).Root.kept = true;
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.Gone;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool kept, asset;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		[NonSerialized] public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal GameObject Root { get { return transform.parent == null ? this : transform.parent.gameObject.Root; } }

		internal bool InScene { get { return !destroyed && !Root.asset; } }

		public void SetActive(bool value)
		{
			// Only the flag changes; Unity also calls OnEnable or OnDisable on the object's
			// scripts.
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Host.Wake(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T)
					return c as T;
			return null;
		}

		public void SendMessage(string methodName)
		{
			Host.Send(this, methodName, null);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.objects.FindLast(o => o.InScene && o.activeInHierarchy && o.tag == tag);
		}

		public static GameObject Find(string name)
		{
			return Host.objects.Find(o => o.InScene && o.activeInHierarchy && o.name == name);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public override string name { get { return go.name; } set { go.name = value; } }

		internal override bool Gone { get { return go == null || go.destroyed; } }

		public T GetComponent<T>() where T : class
		{
			return go.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			// Inactive children are searched too, whereas Unity's GetComponentInChildren skips
			// inactive objects by default.
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				if (found == null)
					found = child.GetComponentInChildren<T>();
			return found;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		[NonSerialized] internal bool started;

		public bool isActiveAndEnabled { get { return enabled && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Host.Begin(new Host.Routine { owner = this, it = routine });
		}

		public void StartCoroutine(string methodName)
		{
			Host.Begin(new Host.Routine { owner = this, name = methodName, it = (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null) });
		}

		public void StopCoroutine(string methodName)
		{
			Host.routines.ForEach(r => r.done |= r.owner == this && r.name == methodName);
		}

		public void StopAllCoroutines()
		{
			Host.routines.ForEach(r => r.done |= r.owner == this);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			// Runs as a coroutine, so StopAllCoroutines ends it here; in Unity only CancelInvoke
			// stops InvokeRepeating.
			StartCoroutine(Repeat(methodName, time, repeatRate));
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Host.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position and scale, as in the engine.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position, scale = lossyScale;
				SetParent(value);
				position = world;
				localScale = Vector3.Scale(scale, Inverse(parent == null ? Vector3.one : parent.lossyScale));
			}
		}

		internal void SetParent(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		public Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			// The parent's rotation plays no part here, unlike Unity, which rotates the local
			// offset by it.
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : Vector3.Scale(value - parent.position, Inverse(parent.lossyScale)); }
		}

		static Vector3 Inverse(Vector3 v)
		{
			return new Vector3(v.x == 0 ? 0 : 1 / v.x, v.y == 0 ? 0 : 1 / v.y, v.z == 0 ? 0 : 1 / v.z);
		}

		public Transform FindChild(string name)
		{
			return children.Find(c => c.name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
