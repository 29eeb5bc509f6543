using System;
using System.IO;
using System.Reflection;
using RoR2;
using RoR2.Artifacts;
using UnityEngine;
using Xunit;

namespace BossDropRewardDelay.Tests;

public class PluginTests
{
	private readonly StringWriter log = new();

	public PluginTests()
	{
		// Starts the plug-in as the loader does, and forgets what GameAssets loaded before.
		typeof(Plugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Plugin(), null);
		typeof(GameAssets).GetField("optionPickupPrefab", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		typeof(GameAssets).GetField("triedToLoad", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Console.SetOut(log);
	}

	[Fact]
	public void MissingOrbPrefabIsReportedOnce()
	{
		Assert.Null(GameAssets.OptionPickupPrefab);
		Assert.Contains("Could not find the Void Potential orb prefab", log.ToString());
		var logged = log.ToString();
		Assert.Null(GameAssets.OptionPickupPrefab);
		Assert.Equal(logged, log.ToString());
	}

	[Fact]
	public void CommandCubePrefabComesFromTheArtifactManager()
	{
		CommandArtifactManager.commandCubePrefab = new GameObject();
		Assert.Same(CommandArtifactManager.commandCubePrefab, GameAssets.CommandCubePrefab);
	}

	[Fact]
	public void DropEventHoldsEachCubeOnceAndKeepsChoicesApart()
	{
		var drop = new DropEvent();
		var picker = new PickupPickerController();
		drop.Cubes.Add(picker);
		drop.Cubes.Add(picker);
		Assert.Single(drop.Cubes);
		Assert.Same(drop.ChosenCubeItems, drop.ChosenFor(true));
		Assert.Same(drop.ChosenOrbItems, drop.ChosenFor(false));
	}
}
