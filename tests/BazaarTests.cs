/*
 * Drives the plug-in against the stubs, with all tests sharing one setup. The static constructor
 * writes a settings file that turns the scrapper off and sets the cauldron amount to 3. It then
 * calls Awake once, so every test works on the same config entries. Each test sets those entries
 * directly, then calls Enter. Enter clears the spawned list, sets host status and Sacrifice, runs
 * the Bazaar hook and returns what was spawned.
 */
using System.IO;
using System.Linq;
using BepInEx;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using static BazaarExpand.BazaarExpand;

public class BazaarTests
{
    /// <summary>
    /// Field initializers run before the static constructor body, so ConfigPath points at a fresh
    /// temp folder before Awake reads its file.
    /// </summary>
    static readonly string file = Path.Combine(Paths.ConfigPath = Directory.CreateTempSubdirectory().FullName, "BazaarExpand.cfg");
    static readonly ArtifactDef sacrifice = ArtifactCatalog.FindArtifactDef("Sacrifice");

    static BazaarTests()
    {
        // Only these two keys are preset; the Settings test expects every other entry to be
        // written with its default.
        File.WriteAllText(file, "[General]\nEnable Scrapper = false\n[Lunar Cadulron]\nItems Amount Needed = 3");
        new BazaarExpand.BazaarExpand().Awake();
        Run.instance = new Run();
    }

    static GameObject[] Enter(bool host, bool sacrificeOn)
    {
        NetworkServer.spawned.Clear();
        NetworkServer.active = host;
        RunArtifactManager.instance.SetArtifactEnabledServer(sacrifice, sacrificeOn);
        new BazaarController().Start();
        // Whatever the hook does with Sacrifice, it must end in the state the caller set.
        Assert.Equal(sacrificeOn, RunArtifactManager.instance.IsArtifactEnabled(sacrifice));
        return NetworkServer.spawned.ToArray();
    }

    /// <summary>
    /// Both parts come from the same PurchaseInteraction; the stub gives zero and None if none was
    /// set.
    /// </summary>
    static (int, CostTypeIndex) Cost(GameObject o) => (o.GetComponent<PurchaseInteraction>().Networkcost, o.GetComponent<PurchaseInteraction>().costType);

    [Fact]
    public void Settings()
    {
        // Lines follow Bind order, and only key lines contain " = ", which drops section headers
        // and descriptions.
        Assert.Equal(new[] { "Enable Golden Chest = true", "Enable CleanPot = true", "Enable Scrapper = false", "Enable Reforge Cadulron = true", "GreenToWhite = true", "Items Amount Needed = 3" },
            File.ReadAllLines(file).Where(l => l.Contains(" = ")));
    }

    [Fact]
    public void HostGetsAllFour()
    {
        cfgChest.Value = cfgPot.Value = cfgScrapper.Value = cfgEnableCadulron.Value = cfgGtoW.Value = true;
        cfgAmountTraded.Value = 2;
        var s = Enter(true, true);
        // Four objects give x, y, z and yaw each, in spawn order.
        Assert.Equal(new[] { -87.1f, -24, -7.2f, 0, -65.7f, -23.5f, -18.9f, 0, -82.1f, -23.7f, -5.2f, 72.6f, -132, -25, -29.7f, 72.6f },
            s.SelectMany(o => new[] { o.transform.position.x, o.transform.position.y, o.transform.position.z, o.transform.eulerAngles.y }));
        var chest = s[0].GetComponent<ChestBehavior>();
        Assert.Equal(new[] { 0, 0, 1f, 0 }, new[] { chest.tier1Chance, chest.tier2Chance, chest.tier3Chance, chest.lunarChance });
        Assert.Equal((1, CostTypeIndex.VolatileBattery), Cost(s[0]));
        // With GreenToWhite on, the cauldron at index 3 asks for the two items set above, paid in
        // green items.
        Assert.Equal((2, CostTypeIndex.GreenItem), Cost(s[3]));
    }

    [Fact]
    public void Branches()
    {
        cfgChest.Value = cfgScrapper.Value = cfgGtoW.Value = false;
        cfgPot.Value = cfgEnableCadulron.Value = true;
        cfgAmountTraded.Value = 3;
        var s = Enter(true, false);
        // With GreenToWhite off, the cauldron spawns as the red variant and costs the three items
        // set above with no cost type.
        Assert.Equal(new[] { "iscShrineCleanse", "LunarCauldron, RedToWhite Variant" }, s.Select(o => o.name));
        Assert.Equal((3, CostTypeIndex.None), Cost(s[1]));
        cfgChest.Value = cfgScrapper.Value = true;
        cfgPot.Value = cfgEnableCadulron.Value = false;
        Assert.Equal(new[] { "iscGoldChest", "iscScrapper" }, Enter(true, false).Select(o => o.name));
        // A client spawns nothing, even with Sacrifice on.
        Assert.Empty(Enter(false, true));
    }
}
