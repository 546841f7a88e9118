// Does the host's part: loads the plug-in, hosts a run and enters the Bazaar.
using System;
using System.Linq;
using RoR2;
using UnityEngine.Networking;

// Start invokes whatever hooks were added to On.RoR2.BazaarController.Start, so it runs after
// Awake.
new BazaarExpand.BazaarExpand().Awake();
Run.instance = new Run();
var sacrifice = ArtifactCatalog.FindArtifactDef("Sacrifice");
// Sacrifice is turned on only when the command line contains the word "sacrifice".
RunArtifactManager.instance.SetArtifactEnabledServer(sacrifice, args.Contains("sacrifice"));
// Passing "client" clears NetworkServer.active, so the run acts as a non-host.
NetworkServer.active = !args.Contains("client");
// Anything handed to NetworkServer.Spawn during Start lands in the spawned list that the loop
// prints.
new BazaarController().Start();
foreach (var o in NetworkServer.spawned)
{
    var p = o.transform.position;
    var cost = o.GetComponent<PurchaseInteraction>();
    var chest = o.GetComponent<ChestBehavior>();
    // Stub GetComponent creates an empty component when none exists, so missing parts print as
    // zeros.
    Console.WriteLine($"{o.name} at {p.x} {p.y} {p.z}, turned {o.transform.eulerAngles.y}, costs {cost.Networkcost} {cost.costType}, tiers {chest.tier1Chance} {chest.tier2Chance} {chest.tier3Chance} {chest.lunarChance}");
}
Console.WriteLine($"{NetworkServer.spawned.Count} spawned; Sacrifice on: {RunArtifactManager.instance.IsArtifactEnabled(sacrifice)}");
