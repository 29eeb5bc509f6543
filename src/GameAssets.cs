/*
 * Finds the prefab used for Void Potential orb drops and exposes the Command cube prefab.
 * OptionPickupPrefab tries the Option Pickup Addressables asset first, then the pickupPrefab field
 * on the Option Chest's OptionChestBehavior, and caches whichever it finds. LoadAddressable does
 * the synchronous load through reflection and turns any failure into null with a warning.
 */
using System.Linq;
using System.Reflection;
using RoR2;
using RoR2.Artifacts;
using UnityEngine;

namespace BossDropRewardDelay;

internal static class GameAssets
{
	private const string OptionPickupKey = "RoR2/DLC1/OptionPickup/OptionPickup.prefab";
	private const string OptionChestKey  = "RoR2/DLC1/OptionChest/OptionChest.prefab";

	// Loaded lazily from the Option Pickup prefab (or from the Option Chest behaviour).
	private static GameObject optionPickupPrefab;
	/// <summary>
	/// Makes the lookup and its warning happen once only: after a failed attempt the getter returns
	/// null without retrying.
	/// </summary>
	private static bool triedToLoad;

	public static GameObject OptionPickupPrefab
	{
		get
		{
			// Unity's bool check treats a destroyed object as missing, so a destroyed cached
			// prefab falls through to the triedToLoad check and yields null.
			if (optionPickupPrefab) { return optionPickupPrefab; }
			if (triedToLoad) { return null; }
			triedToLoad = true;
			optionPickupPrefab = LoadAddressable(OptionPickupKey);
			if (!optionPickupPrefab)
			{
				// Fall back to whatever the game uses for void (potential) orbs.
				var chestPrefab = LoadAddressable(OptionChestKey);
				var chestBehaviour = chestPrefab ? chestPrefab.GetComponent<OptionChestBehavior>() : null;
				// The field is looked up by name across public and non-public instance members. If
				// no such field exists, GetField returns null and the fallback finds nothing.
				var pickupField = typeof(OptionChestBehavior).GetField("pickupPrefab",
					BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (chestBehaviour && pickupField != null)
				{
					optionPickupPrefab = pickupField.GetValue(chestBehaviour) as GameObject;
				}
			}
			if (!optionPickupPrefab)
			{
				Plugin.Log.LogWarning("Could not find the Void Potential orb prefab; Void Potential orb drops are disabled.");
			}
			return optionPickupPrefab;
		}
	}

	public static GameObject CommandCubePrefab => CommandArtifactManager.commandCubePrefab;

	// Load an Addressables asset synchronously via reflection (avoids a hard dependency on the
	// Unity.Addressables assembly, which isn't referenced at build time).
	private static GameObject LoadAddressable(string key)
	{
		try
		{
			// Find Addressables.LoadAssetAsync<GameObject>(object) by reflection.
			var addressableType = System.Type.GetType("UnityEngine.AddressableAssets.Addressables, Unity.Addressables");
			if (addressableType == null) { return null; }
			// Picks the generic overload whose single parameter is an object key, skipping the
			// other LoadAssetAsync overloads.
			var method = addressableType.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(m => m.Name == "LoadAssetAsync" && m.IsGenericMethodDefinition
					&& m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(object));
			if (method == null) { return null; }
			var generic = method.MakeGenericMethod(typeof(GameObject));
			var handle = generic.Invoke(null, [key]);
			// WaitForCompletion blocks until the asynchronous handle finishes, so the asset comes
			// back within this call.
			var waitMethod = handle.GetType().GetMethod("WaitForCompletion", BindingFlags.Public | BindingFlags.Instance);
			return waitMethod?.Invoke(handle, null) as GameObject;
		}
		catch (System.Exception ex)
		{
			// GetBaseException unwraps the TargetInvocationException thrown by the reflective
			// Invoke, so the log shows the inner cause.
			Plugin.Log.LogWarning($"Failed to load '{key}': {ex.GetBaseException().Message}");
			return null;
		}
	}
}
