/*
 * Hooks the bazaar controller's Start so that, on the server only, extra interactables appear at
 * fixed coordinates: a gold chest paid for with a volatile battery, a cleansing shrine, a scrapper
 * and a lunar cauldron. Awake binds the config entries, and SpawnExpand reads them each time a
 * bazaar starts, so each object is spawned only when its entry is true. The static config fields
 * are the only state the two methods share.
 */
using BepInEx;
using BepInEx.Configuration;
using RoR2;
using RoR2.Navigation;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace BazaarExpand
{
// This attribute is required, and lists metadata for your plugin.
[BepInPlugin("com.ElroVik.BazaarExpand", "BazaarExpand", "2.0.0")]

public class BazaarExpand : BaseUnityPlugin
{
/// <summary>
/// Holds a world position and Euler angles for one spawned object. Only the scrapper and the
/// cauldron apply their rotation.
/// </summary>
internal class SpawnPoint
{
public Vector3 position;
public Vector3 rotation;
}        
        
        public void Awake()
        {
            
            // The config goes in its own file in the BepInEx config folder, and the true argument
            // saves that file when it is created.
            RoRConfig = new ConfigFile(BepInEx.Paths.ConfigPath + "\\BazaarExpand.cfg", true);
            cfgChest = RoRConfig.Bind<bool>("General", "Enable Golden Chest", true, "If enabled, there will spawn a Golden Chest that use battery in bazaar.");
            cfgPot = RoRConfig.Bind<bool>("General", "Enable CleanPot", true, "If enabled, there will spawn a Cleansing Pool in bazaar.");
            cfgScrapper = RoRConfig.Bind<bool>("General", "Enable Scrapper", true, "If enabled, there will spawn a Scrapper in bazaar.");
            cfgEnableCadulron = RoRConfig.Bind<bool>("Lunar Cadulron", "Enable Reforge Cadulron", true, "If enabled, there will spawn a Special Cadulron in bazaar.");
            cfgGtoW = RoRConfig.Bind<bool>("Lunar Cadulron", "GreenToWhite", true, "If enabled, you use Green Items reforge to 3 White Items instead of a red item.");
            // The default of 2 becomes the cauldron's cost. With GreenToWhite on, that means two
            // green items per use.
            cfgAmountTraded = RoRConfig.Bind<int>("Lunar Cadulron", "Items Amount Needed", 2,
                "Set the amount of items you need to reforge. I prefer you change it to 1 when you dont use GreenToWhite config");
            // The original Start runs first, so the bazaar is set up before anything is added.
            // Spawning is limited to the server because NetworkServer.Spawn needs server
            // authority.
            On.RoR2.BazaarController.Start += (orig, self) => {
                orig(self);
                if (NetworkServer.active)
            {
                SpawnExpand();
            }
            };

        }

        private void SpawnExpand()
        {  
         SpawnPoint chestPosition = new SpawnPoint(){position =new Vector3(-87.1f, -24f, -7.2f), rotation = new Vector3(0f,72.6f,0f)};   
         SpawnPoint potPosition = new SpawnPoint(){position =new Vector3(-65.7f, -23.5f, -18.9f), rotation = new Vector3(0f,72.6f,0f)};  
         SpawnPoint scrapperPosition = new SpawnPoint(){position = new Vector3(-82.1f, -23.7f, -5.2f), rotation = new Vector3(0f,72.6f,0f)};  
         SpawnPoint cadulronPosition = new SpawnPoint(){position = new Vector3(-132f, -25f, -29.7f), rotation = new Vector3(0f,72.6f,0f)};
         // Sacrifice is switched off while the objects are spawned. It is switched back on at the
         // end only if it was on at the start, so a run without it stays without it.
         ArtifactDef sacrificeArtifactDef = ArtifactCatalog.FindArtifactDef("Sacrifice");
        bool sacrificeEnabled = false;
        if (RunArtifactManager.instance.IsArtifactEnabled(sacrificeArtifactDef))
        {
        RunArtifactManager.instance.SetArtifactEnabledServer(sacrificeArtifactDef, false);
        sacrificeEnabled = true;
        }
        // Direct placement puts each spawned card at the exact position passed to DoSpawn instead
        // of searching for a node.
        DirectorPlacementRule directorPlacementRule = new DirectorPlacementRule();
        directorPlacementRule.placementMode = DirectorPlacementRule.PlacementMode.Direct;
        if (cfgChest.Value)
        {
        SpawnCard goldchest = LegacyResourcesAPI.Load<SpawnCard>("SpawnCards/InteractableSpawnCard/iscGoldChest");
        GameObject goldenchest = goldchest.DoSpawn(chestPosition.position, Quaternion.identity, new DirectorSpawnRequest(goldchest, directorPlacementRule, RoR2.Run.instance.runRNG)).spawnedInstance;                    
        // A cost of 1 with the battery cost type makes the chest take one volatile battery.
        // Setting tier3Chance to 1 and the other chances to 0 means every roll comes out red tier.
        goldenchest.GetComponent<PurchaseInteraction>().Networkcost = 1;
        goldenchest.GetComponent<PurchaseInteraction>().costType = CostTypeIndex.VolatileBattery;
        goldenchest.GetComponent<ChestBehavior>().tier1Chance = 0f;
        goldenchest.GetComponent<ChestBehavior>().tier2Chance = 0f;
        goldenchest.GetComponent<ChestBehavior>().tier3Chance = 1f;
        goldenchest.GetComponent<ChestBehavior>().lunarChance = 0f;
        NetworkServer.Spawn(goldenchest);
        }
        
        if (cfgPot.Value)
        {
            
        SpawnCard cleansingpool = LegacyResourcesAPI.Load<SpawnCard>("SpawnCards/InteractableSpawnCard/iscShrineCleanse");
        GameObject cleanPot = cleansingpool.DoSpawn(potPosition.position, Quaternion.identity,new DirectorSpawnRequest(cleansingpool, directorPlacementRule, RoR2.Run.instance.runRNG)).spawnedInstance;
        NetworkServer.Spawn(cleanPot);
        }
        
        if (cfgScrapper.Value)
        {
        SpawnCard infiScrapper = LegacyResourcesAPI.Load<SpawnCard>("SpawnCards/InteractableSpawnCard/iscScrapper");
        GameObject scrapper = infiScrapper.DoSpawn(scrapperPosition.position, Quaternion.identity,new DirectorSpawnRequest(infiScrapper, directorPlacementRule, RoR2.Run.instance.runRNG)).spawnedInstance;
        scrapper.transform.eulerAngles = scrapperPosition.rotation;
        NetworkServer.Spawn(scrapper);
        }
        
        if (cfgEnableCadulron.Value)
        {
        // The cauldron is instantiated from its prefab rather than through a spawn card, so the
        // placement rule does not apply to it.
        GameObject cadulron = Instantiate(LegacyResourcesAPI.Load<GameObject>("prefabs/networkedobjects/LunarCauldron, RedToWhite Variant"), cadulronPosition.position, Quaternion.identity);
        if (cfgGtoW.Value){
            // When GreenToWhite is off, the prefab's own cost type is kept and only the amount
            // changes.
            cadulron.GetComponent<PurchaseInteraction>().costType = CostTypeIndex.GreenItem;
        } 
        cadulron.GetComponent<PurchaseInteraction>().Networkcost = cfgAmountTraded.Value;
        cadulron.transform.eulerAngles = cadulronPosition.rotation;
        NetworkServer.Spawn(cadulron);   
        }
        
        if (sacrificeEnabled)
        {
        RunArtifactManager.instance.SetArtifactEnabledServer(sacrificeArtifactDef, true);
        }
        }

        /// <summary>
        /// These are set in Awake and read in SpawnExpand, so they must be bound before any bazaar
        /// starts.
        /// </summary>
        public static ConfigFile RoRConfig { get; set; }
        public static ConfigEntry<bool> cfgPot;
        public static ConfigEntry<bool> cfgScrapper;
        public static ConfigEntry<bool> cfgChest;
        public static ConfigEntry<bool> cfgEnableCadulron;
        public static ConfigEntry<bool> cfgGtoW;
        public static ConfigEntry<int> cfgAmountTraded;
}
}
