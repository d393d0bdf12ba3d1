// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): a plain version that lets the game's scripts run. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool Dead => destroyed;

		public static implicit operator bool(Object o) => o is not null && !o.Dead;

		public override string ToString() => name;

		/// <summary>Copies a GameObject with its components and children; references inside the
		/// copy point at the copy, as the engine does.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			// Only a GameObject can be copied in this stub, and passing a component throws
			// InvalidCastException. Unity instead copies the component's whole object and returns
			// the copied component.
			var copy = ((GameObject)original).Clone(null, map);
			foreach (var component in map.Values.OfType<Component>())
				component.Remap(map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy;
		}

		/// <summary>
		/// Destroying a component throws InvalidCastException in this stub, unlike Unity, which
		/// removes just that component from its object.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy((GameObject)obj, t);

		public static Object FindObjectOfType(Type type) =>
			Engine.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;

		public string tag = "Untagged";

		public Transform transform { get; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.all.Add(this);
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal bool InScene => !destroyed && !transform.root.gameObject.prefab;

		public void SetActive(bool value)
		{
			active = value;
			if (value && InScene)
				Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T[] GetComponentsInChildren<T>() =>
			Hierarchy().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		internal IEnumerable<GameObject> Hierarchy() =>
			new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Hierarchy()));

		/// <summary>Calls the method of that name on every script of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, value);
		}

		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();

		internal GameObject Clone(Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(name) { tag = tag, active = active };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.CopyFrom(transform, parent);
			foreach (var component in components.Where(c => !(c is Transform)))
			{
				var clone = component.Copy();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (var child in transform.children)
				child.gameObject.Clone(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		internal override bool Dead => gameObject.destroyed;

		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var found = t.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default;
		}

		internal virtual Component Copy() => (Component)MemberwiseClone();

		internal void Remap(Dictionary<object, object> map)
		{
			for (var type = GetType(); type != typeof(Component); type = type.BaseType)
				foreach (var field in type.GetFields(Engine.Members | System.Reflection.BindingFlags.DeclaredOnly))
				{
					var value = field.GetValue(this);
					if (value != null && !field.IsInitOnly && map.TryGetValue(value, out var copy))
						field.SetValue(this, copy);
				}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));

		public void Invoke(string methodName, float time) => StartCoroutine(InvokeLater(methodName, time));

		IEnumerator InvokeLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
		}

		internal override Component Copy()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Coroutine
	{
	}

	/// <summary>Keeps position and Euler angles local to the parent; children follow their parent.</summary>
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localEuler;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get; private set; }

		public Transform root => parent == null ? this : parent.root;

		public Vector3 localEulerAngles
		{
			get => new Quaternion(localEuler).eulerAngles;
			set => localEuler = value;
		}

		public Quaternion rotation
		{
			// Unity composes parent and local rotations as quaternions. This stub adds their Euler
			// angles, which gives the same result when, for example, both turn only about y.
			get => new Quaternion(parent == null ? localEuler : parent.rotation.euler + localEuler);
			set => localEuler = parent == null ? value.euler : value.euler - parent.rotation.euler;
		}

		public Vector3 position
		{
			// The parent's localScale never enters the world position here. In Unity, a parent
			// scaled by 2 doubles the child's offset.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : parent.rotation.Unrotate(value - parent.position);
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void Rotate(Vector3 eulerAngles) => localEuler += eulerAngles;

		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		public void SetParent(Transform newParent)
		{
			var (worldPosition, worldRotation) = (position, rotation);
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			(position, rotation) = (worldPosition, worldRotation);
		}

		internal void CopyFrom(Transform source, Transform newParent)
		{
			(localPosition, localEuler, localScale, parent) = (source.localPosition, source.localEuler, source.localScale, newParent);
			newParent?.children.Add(this);
		}

		internal void Detach() => parent?.children.Remove(this);
	}
}
