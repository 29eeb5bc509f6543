// Does the mod loader's part: creates the plug-in and wakes it.
using System;
using System.Reflection;
using BossDropRewardDelay;

typeof(Plugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Plugin(), null);
Console.WriteLine("BossDropRewardDelay plug-in loaded.");
