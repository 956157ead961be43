// Stand-in for the Unity engine's renderers, materials and shaders: names only, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Renderer : Component
{
	public Material[] sharedMaterials = Array.Empty<Material>();
}

public class Material : Object
{
	public Material(Shader shader) => this.shader = shader;

	public Shader shader { get; set; }
}

public class Shader : Object
{
	private static readonly Dictionary<string, Shader> s_shaders = new();

	public static Shader Find(string name)
	{
		if (!s_shaders.TryGetValue(name, out Shader shader))
		{
			s_shaders[name] = shader = new Shader { name = name };
		}

		return shader;
	}
}
