// Plain stand-in for Risk of Rain 2 and its MMHOOK On hooks: only what the plug-in calls.
using System.Collections.Generic;
using UnityEngine;

namespace RoR2
{
public class BazaarController { public void Start() => On.RoR2.BazaarController.start(this); }
public class ArtifactDef { }

public static class ArtifactCatalog
{
    static readonly Dictionary<string, ArtifactDef> defs = new Dictionary<string, ArtifactDef>();
    /// <summary>
    /// An unknown name creates and caches a new def here; in RoR2 an unknown name returns null.
    /// </summary>
    public static ArtifactDef FindArtifactDef(string name) => defs.TryGetValue(name, out ArtifactDef def) ? def : defs[name] = new ArtifactDef();
}

public class RunArtifactManager
{
    public static RunArtifactManager instance = new RunArtifactManager();
    readonly HashSet<ArtifactDef> enabled = new HashSet<ArtifactDef>();
    public bool IsArtifactEnabled(ArtifactDef def) => enabled.Contains(def);
    public void SetArtifactEnabledServer(ArtifactDef def, bool on) { if (on) enabled.Add(def); else enabled.Remove(def); }
}

public class Xoroshiro128Plus { }
public class Run { public static Run instance; public Xoroshiro128Plus runRNG = new Xoroshiro128Plus(); }
public class DirectorPlacementRule { public PlacementMode placementMode; public enum PlacementMode { Direct } }
public class DirectorSpawnRequest { public DirectorSpawnRequest(SpawnCard card, DirectorPlacementRule rule, Xoroshiro128Plus rng) { } }

public class SpawnCard : Object
{
    public struct SpawnResult { public GameObject spawnedInstance; }
    public SpawnResult DoSpawn(Vector3 position, Quaternion rotation, DirectorSpawnRequest request) => new SpawnResult { spawnedInstance = Instantiate(new GameObject { name = name }, position, rotation) };
}

public static class LegacyResourcesAPI { public static T Load<T>(string path) where T : Object, new() => new T { name = path.Substring(path.LastIndexOf('/') + 1) }; }
public enum CostTypeIndex { None, GreenItem, VolatileBattery }
public class PurchaseInteraction { public int Networkcost; public CostTypeIndex costType; }
public class ChestBehavior { public float tier1Chance, tier2Chance, tier3Chance, lunarChance; }
}

namespace RoR2.Navigation { public class NodeGraph { } }

namespace On.RoR2
{
public static class BazaarController
{
    public delegate void orig_Start(global::RoR2.BazaarController self);
    public delegate void hook_Start(orig_Start orig, global::RoR2.BazaarController self);
    internal static orig_Start start = self => { };
    /// <summary>
    /// Remove does nothing in this stub, while MMHOOK's remove accessor unhooks the handler.
    /// </summary>
    public static event hook_Start Start { add { orig_Start orig = start; start = self => value(orig, self); } remove { } }
}
}
