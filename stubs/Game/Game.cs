// Stand-in for the game, its engine and its loader, which only run inside the game: the parts the plug-in uses.
using System;
using System.Linq;
using System.Reflection;
using BepInEx.Logging;
using UnityEngine;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Only null is false here; in Unity a destroyed object is false too.
		/// </summary>
		public static implicit operator bool(Object obj) => !(obj is null);
	}

	public class Component : Object { }

	public class MonoBehaviour : Component { }

	public sealed class GameObject : Object
	{
		private readonly Component[] components;

		public GameObject(params Component[] components) => this.components = components;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}
}

namespace RoR2
{
	public struct PickupIndex { }

	public class PickupPickerController : MonoBehaviour
	{
		public struct Option { }
	}

	public class OptionChestBehavior : MonoBehaviour
	{
		public GameObject pickupPrefab;
	}
}

namespace RoR2.Artifacts
{
	public static class CommandArtifactManager
	{
		public static GameObject commandCubePrefab;
	}
}

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BepInPlugin : Attribute
	{
		public BepInPlugin(string guid, string name, string version) => Name = name;

		public string Name { get; }
	}

	public abstract class BaseUnityPlugin : MonoBehaviour
	{
		protected BaseUnityPlugin() => Logger = new ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);

		protected ManualLogSource Logger { get; }
	}
}

namespace BepInEx.Logging
{
	public class ManualLogSource
	{
		private readonly string sourceName;

		public ManualLogSource(string sourceName) => this.sourceName = sourceName;

		/// <summary>
		/// Writes straight to the console, unlike BepInEx, which passes it to log listeners.
		/// </summary>
		public void LogWarning(object data) => Console.WriteLine($"[Warning:{sourceName}] {data}");
	}
}
