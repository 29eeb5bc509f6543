/*
 * Stores the plug-in's log source in a static field when Awake runs.
 */
using BepInEx;
using BepInEx.Logging;

namespace BossDropRewardDelay;

[BepInPlugin("BossDropRewardDelay", "BossDropRewardDelay", "1.0.0")]
public sealed class Plugin : BaseUnityPlugin
{
	internal static ManualLogSource Log;

	private void Awake()
	{
		Log = Logger;
	}
}
