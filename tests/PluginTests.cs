/*
 * Tests GameAssets' prefab lookups and DropEvent's bookkeeping against the stubbed game. The
 * constructor runs before every test under xUnit. It starts the plug-in so its log source exists,
 * resets GameAssets' static cache and empties the Addressables asset table. It then sends console
 * output into a StringWriter, so the warnings the stub log source prints can be read back.
 */
using System;
using System.IO;
using System.Reflection;
using RoR2;
using RoR2.Artifacts;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

namespace BossDropRewardDelay.Tests;

public class PluginTests
{
	private const string OptionPickupKey = "RoR2/DLC1/OptionPickup/OptionPickup.prefab";
	private readonly StringWriter log = new();

	public PluginTests()
	{
		// Starts the plug-in as the loader does, and forgets what GameAssets loaded before.
		typeof(Plugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Plugin(), null);
		// These fields are static, so without the resets a result from an earlier test would carry
		// into this one.
		typeof(GameAssets).GetField("optionPickupPrefab", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		typeof(GameAssets).GetField("triedToLoad", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Addressables.Assets.Clear();
		Console.SetOut(log);
	}

	[Fact]
	public void MissingOrbPrefabIsReportedOnce()
	{
		Assert.Null(GameAssets.OptionPickupPrefab);
		Assert.Contains("Could not find the Void Potential orb prefab", log.ToString());
		var logged = log.ToString();
		Assert.Null(GameAssets.OptionPickupPrefab);
		// Unchanged text proves the second read wrote no new warning.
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
		// Adding the same picker twice leaves a single entry.
		Assert.Single(drop.Cubes);
		// True selects the cube choices and false the orb choices.
		Assert.Same(drop.ChosenCubeItems, drop.ChosenFor(true));
		Assert.Same(drop.ChosenOrbItems, drop.ChosenFor(false));
	}

	[Fact]
	public void OrbPrefabIsLoadedByKeyAndKept()
	{
		var prefab = new GameObject();
		Addressables.Assets[OptionPickupKey] = prefab;
		Assert.Same(prefab, GameAssets.OptionPickupPrefab);
		// With the table empty, only a kept reference can still return the same prefab.
		Addressables.Assets.Clear();
		Assert.Same(prefab, GameAssets.OptionPickupPrefab);
	}

	[Fact]
	public void OrbPrefabFallsBackToTheChest()
	{
		var orb = new GameObject();
		// Only the chest is registered, so loading by the orb key fails and the chest's
		// pickupPrefab is expected instead.
		Addressables.Assets["RoR2/DLC1/OptionChest/OptionChest.prefab"] = new GameObject(new OptionChestBehavior { pickupPrefab = orb });
		Assert.Same(orb, GameAssets.OptionPickupPrefab);
		Assert.Contains($"Failed to load '{OptionPickupKey}'", log.ToString());
	}
}
