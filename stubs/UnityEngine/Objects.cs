// Stand-in for the game engine's object model (UnityEngine): game objects, components, behaviours and
// the lifecycle messages the engine sends them. Written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string can be set as a tag here, where Unity throws for a tag that is not defined in
		/// its tag list.
		/// </summary>
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Engine.ActivationChanged(this, !was);
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (c is MonoBehaviour mb)
			{
				Engine.behaviours.Add(mb);
				if (!Engine.loading && activeInHierarchy)
					Engine.Wake(mb);
			}
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
					Engine.Send(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.root == routine).ToList())
				c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this).ToList())
				c.Stop();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 pos = position;
				float angle = rotation.angle;
				Vector3 scale = lossyScale;
				parentTransform?.children.Remove(this);
				bool was = gameObject.activeInHierarchy;
				parentTransform = value;
				value?.children.Add(this);
				localPosition = value == null ? pos : value.InverseTransformPoint(pos);
				localRotation = Quaternion.Euler(0, 0, angle - (value == null ? 0 : value.rotation.angle));
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				if (was != gameObject.activeInHierarchy)
					Engine.ActivationChanged(gameObject, !was);
			}
		}

		static float Div(float a, float b) => b == 0 ? a : a / b;

		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 TransformPoint(Vector3 v)
		{
			Vector3 p = localPosition + localRotation.Rotate(new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z));
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 p = (parentTransform == null ? w : parentTransform.InverseTransformPoint(w)) - localPosition;
			p = Quaternion.Euler(0, 0, -localRotation.angle).Rotate(p);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => Quaternion.Euler(0, 0, localRotation.angle + (parentTransform == null ? 0 : parentTransform.rotation.angle));
			set => localRotation = Quaternion.Euler(0, 0, value.angle - (parentTransform == null ? 0 : parentTransform.rotation.angle));
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		/// <summary>
		/// Only the z angle is applied and the x and y angles are ignored, unlike Unity, which
		/// rotates about all three axes.
		/// </summary>
		public void Rotate(Vector3 euler)
		{
			localRotation = Quaternion.Euler(0, 0, localRotation.angle + euler.z);
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
