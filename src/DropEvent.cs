using System.Collections.Generic;
using RoR2;

namespace BossDropRewardDelay;

/// <summary>One boss's drop moment. Multiple pickers open at the same instant; we resolve their
/// per-player items together and spawn them together.</summary>
internal sealed class DropEvent
{
    public readonly List<PickupPickerController> Pickers = [];
    public bool CommandArtifact;
    public bool CubesAvailable;
    /// <summary>
    /// A set, so registering the same picker twice adds it only once.
    /// </summary>
    public readonly HashSet<PickupPickerController> Cubes = [];
    public PickupPickerController.Option[] GreenOptions;
    public PickupPickerController.Option[] BossOptions;
    public bool OrbsAvailable;
    public bool GreenAsCommand;
    public bool GreenAsOrbs;
    public readonly List<PickupIndex> ChosenCubeItems = [];
    public readonly List<PickupIndex> ChosenOrbItems = [];

    /// <summary>
    /// Picks the list a player's choice is recorded in: true gives the cube list, false the orb
    /// list.
    /// </summary>
    public List<PickupIndex> ChosenFor(bool isCube) => isCube ? ChosenCubeItems : ChosenOrbItems;
}
