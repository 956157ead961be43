// Stand-in for the Unity engine's object model: plain C# objects, no engine behind them. GameObject keeps real
// components and never calls Awake or Start on them: the host calls those where the engine would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
	private string m_objectName = "";

	public virtual string name
	{
		get => m_objectName;
		set => m_objectName = value;
	}

	/// <summary>
	/// Only a null check here, unlike Unity, where a destroyed object also converts to false.
	/// </summary>
	public static implicit operator bool(Object obj) => obj is not null;

	public static GameObject Instantiate(GameObject original)
	{
		GameObject clone = new(original.name + "(Clone)");
		clone.transform.position = original.transform.position;
		foreach (Component component in original.GetComponentsInChildren<Component>().Where(c => c is not Transform))
		{
			// MemberwiseClone copies fields shallowly, so arrays stay shared with the original,
			// unlike Unity, which copies serialized fields into new components.
			clone.Add(component.Clone());
		}

		return clone;
	}
}

public sealed class GameObject : Object
{
	private readonly List<Component> m_components = new();

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
	}

	public Transform transform { get; }

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public Component AddComponent(Type componentType) => Add((Component)Activator.CreateInstance(componentType));

	public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();

	public Component GetComponent(Type componentType) => m_components.FirstOrDefault(componentType.IsInstanceOfType);

	public T[] GetComponentsInChildren<T>() => m_components.OfType<T>().ToArray();

	internal Component Add(Component component)
	{
		component.gameObject = this;
		m_components.Add(component);
		return component;
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }

	public Transform transform => gameObject.transform;

	public override string name
	{
		get => gameObject.name;
		set => gameObject.name = value;
	}

	internal Component Clone() => (Component)MemberwiseClone();
}

public class Transform : Component
{
	public Vector3 position { get; set; }
}

public class MonoBehaviour : Component
{
}

public class ScriptableObject : Object
{
	public static T CreateInstance<T>() where T : ScriptableObject, new() => new();
}

public struct Vector3
{
	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
}
