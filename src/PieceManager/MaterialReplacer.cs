/*
 * Keeps a map from prefab to shader type. After each ZNetScene.Awake, every material on that
 * prefab's renderers, children included, gets the shader found by name.
 */
using System;
using System.Collections.Generic;
using HarmonyLib;
using JetBrains.Annotations;
using UnityEngine;

namespace PieceManager;

/// <summary>
/// Gives the materials of registered prefabs one of the game's shaders when the scene wakes up.
/// </summary>
[PublicAPI]
public static class MaterialReplacer
{
	public enum ShaderType
	{
		CustomCreature,
	}

	private static readonly Dictionary<GameObject, ShaderType> objectsForShaderReplace = new();

	/// <summary>
	/// Registering the same object again replaces its shader type instead of adding a second entry.
	/// </summary>
	public static void RegisterGameObjectForShaderSwap(GameObject gameObject, ShaderType shaderType) => objectsForShaderReplace[gameObject] = shaderType;

	private static string ShaderName(ShaderType shaderType) => shaderType switch
	{
		ShaderType.CustomCreature => "Custom/Creature",
		_ => throw new ArgumentOutOfRangeException(nameof(shaderType)),
	};

	[HarmonyPatch(typeof(ZNetScene), nameof(ZNetScene.Awake))]
	private static class ReplaceShaders
	{
		private static void Postfix()
		{
			foreach (KeyValuePair<GameObject, ShaderType> entry in objectsForShaderReplace)
			{
				Shader shader = Shader.Find(ShaderName(entry.Value));
				foreach (Renderer renderer in entry.Key.GetComponentsInChildren<Renderer>())
				{
					// sharedMaterials are the material assets themselves, so every object that
					// uses them gets the new shader too.
					foreach (Material material in renderer.sharedMaterials)
					{
						material.shader = shader;
					}
				}
			}
		}
	}
}
