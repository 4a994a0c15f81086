/*
 * Declares the plugin's settings as static BepInEx config entries and binds them all in a single
 * pass through InitConfigs. The settings are grouped into sections for general options, chests,
 * lights, auto-feed, scarecrow, seed bed, boar roaster and picture frames. Each entry is bound
 * with Jotunn's BindConfigInOrder extension, and every int and float entry also gets an
 * AcceptableValueRange. Many entries are then wired through SettingChanged to one of four
 * CoreWoodPlugin handlers, while the rest are only seen by code that reads their Value. The fields
 * are null until InitConfigs has run, so it must be called with the plugin's ConfigFile before
 * anything reads them.
 */
using BepInEx.Configuration;
using Jotunn.Extensions;

namespace CoreWoodExtras
{
    /// <summary>
    /// Every setting is a public static field, so any part of the plugin can read a value without
    /// passing the ConfigFile around, and each entry exists once per process.
    /// </summary>
    internal static class MainConfig
    {
        /// <summary>
        /// Nothing in this class reacts to a change of this entry, and its description asks for a
        /// restart instead.
        /// </summary>
        public static ConfigEntry<bool> modEnabled;
        public static ConfigEntry<bool> disableHDTextures;
        public static ConfigEntry<bool> toiletEffects;
        public static ConfigEntry<bool> enableElevators;
        public static ConfigEntry<bool> autoTriggers;
        public static ConfigEntry<bool> traderEnabled;
        /// <summary>
        /// These are grid sizes for the plain, private and stacked chests. Columns are limited to
        /// 1..8 and rows to 1..10, so one chest holds between 1 and 80 slots. The default of 6
        /// columns by 4 rows gives 24.
        /// </summary>
        public static ConfigEntry<int> chestColumns;
        public static ConfigEntry<int> chestRows;
        public static ConfigEntry<int> chestPrivateColumns;
        public static ConfigEntry<int> chestPrivateRows;
        public static ConfigEntry<int> chestStackedColumns;
        public static ConfigEntry<int> chestStackedRows;
        /// <summary>
        /// Despite the field name, this is bound under the key DisableHotbarNaming, and turning it
        /// on disables naming from the hotbar rather than enabling anything.
        /// </summary>
        public static ConfigEntry<bool> chestStackedHotbar;
        /// <summary>
        /// Each light type from here down has the same three entries: an intensity limited to
        /// 0.1..4, a range limited to 1..20 and a ShadowsType. All three are routed to
        /// OnLightConfigChanged.
        /// </summary>
        public static ConfigEntry<float> skullLightIntensity;
        public static ConfigEntry<float> skullLightRange;
        public static ConfigEntry<ShadowsType> skullLightShadows;
        public static ConfigEntry<float> chandelierLightIntensity;
        public static ConfigEntry<float> chandelierLightRange;
        public static ConfigEntry<ShadowsType> chandelierLightShadows;
        public static ConfigEntry<float> wallLightIntensity;
        public static ConfigEntry<float> wallLightRange;
        public static ConfigEntry<ShadowsType> wallLightShadows;
        public static ConfigEntry<float> surtlingLanternLightIntensity;
        public static ConfigEntry<float> surtlingLanternLightRange;
        public static ConfigEntry<ShadowsType> surtlingLanternLightShadows;
        public static ConfigEntry<float> surtlingSingleLightIntensity;
        public static ConfigEntry<float> surtlingSingleLightRange;
        public static ConfigEntry<ShadowsType> surtlingSingleLightShadows;
        public static ConfigEntry<float> surtlingDoubleLightIntensity;
        public static ConfigEntry<float> surtlingDoubleLightRange;
        public static ConfigEntry<ShadowsType> surtlingDoubleLightShadows;
        public static ConfigEntry<float> lavaLightIntensity;
        public static ConfigEntry<float> lavaLightRange;
        public static ConfigEntry<ShadowsType> lavaLightShadows;
        public static ConfigEntry<float> crystalLightIntensity;
        public static ConfigEntry<float> crystalLightRange;
        public static ConfigEntry<ShadowsType> crystalLightShadows;
        public static ConfigEntry<float> ropeLightIntensity;
        public static ConfigEntry<float> ropeLightRange;
        public static ConfigEntry<ShadowsType> ropeLightShadows;
        public static ConfigEntry<float> brazierLightIntensity;
        public static ConfigEntry<float> brazierLightRange;
        public static ConfigEntry<ShadowsType> brazierLightShadows;
        public static ConfigEntry<float> beaconLightIntensity;
        public static ConfigEntry<float> beaconLightRange;
        public static ConfigEntry<ShadowsType> beaconLightShadows;
        /// <summary>
        /// The auto-feed search radius and the cooldown between checks have no change handler in
        /// this class, so only code that reads Value sees new values.
        /// </summary>
        public static ConfigEntry<float> ContainerRange;
        public static ConfigEntry<float> FeedCheckCooldown;
        public static ConfigEntry<bool> TroughAutoCollectEnabled;
        public static ConfigEntry<bool> EnableProtectionToggle;
        public static ConfigEntry<bool> ShowForcefield;
        /// <summary>
        /// The seed bed entries below are bound without any SettingChanged subscription.
        /// </summary>
        public static ConfigEntry<float> SeedBedGerminationDuration;
        public static ConfigEntry<bool> SeedBedAutoHarvest;
        public static ConfigEntry<bool> SeedBedAutoStore;
        public static ConfigEntry<bool> SeedBedAutoReplant;
        public static ConfigEntry<float> SeedBedChestRange;
        public static ConfigEntry<float> SeedBedHarvestDelay;
        public static ConfigEntry<float> SeedBedFarmingExp;
        public static ConfigEntry<float> SeedBedHerbalistExp;
        public static ConfigEntry<float> HogRoastCookDuration;
        /// <summary>
        /// This is the only string entry, so it has no range. Per its description, an empty value
        /// makes the boar roaster always show.
        /// </summary>
        public static ConfigEntry<string> HogRoastRequiredKey;
        /// <summary>
        /// Per its description, turning this off stops picture frames from downloading linked
        /// images, while images from the Images folder still show.
        /// </summary>
        public static ConfigEntry<bool> pictureFrameWebImages;

        /// <summary>
        /// These are the shadow choices for every light section. The members are numbered 0, 1 and
        /// 2 in declaration order, the same order as Unity's LightShadows None, Hard and Soft.
        /// BepInEx writes enum settings to the file by name, so a saved value stops parsing if its
        /// member is renamed.
        /// </summary>
        public enum ShadowsType
        {
            None,
            Hard,
            Soft
        }

        /// <summary>
        /// Binds every entry against the given ConfigFile and subscribes the change handlers. The
        /// section and key strings identify each entry in the saved file. Changing either one makes
        /// BepInEx treat the entry as a new setting, and the user's old value is left behind. Each
        /// handler is attached right after its entry is bound, because the field is null until
        /// BindConfigInOrder returns.
        /// </summary>
        public static void InitConfigs(ConfigFile config)
        {
            // Passes false after the description, as disableHDTextures does, while toiletEffects,
            // the elevator entries and the trader entry pass true.
            modEnabled = config.BindConfigInOrder("General Settings", "Enable Plugin", true,
                "Enable the CoreWoodExtras plugin.\n" +
                "(Restart required. It is read before connecting to a server, so it is a local setting).\n",
                false);

            // Per its description, turning this on switches texture filtering from trilinear to
            // point.
            disableHDTextures = config.BindConfigInOrder("General Settings", "Disable HD", false,
                "Enabling this will set the textures look more vanilla like.\n" +
                "(using point filter instead of trilinear).\n",
                false);
            disableHDTextures.SettingChanged += CoreWoodPlugin.OnMainConfigChanged;

            // This entry shares OnMainConfigChanged with disableHDTextures, so that one handler
            // runs when either value changes.
            toiletEffects = config.BindConfigInOrder("General Settings", "Toilet Effects", true,
                "Enable the toilet effects.\n",
                true);
            toiletEffects.SettingChanged += CoreWoodPlugin.OnMainConfigChanged;

            // Neither elevator entry nor the trader entry has a handler here, so code using them
            // has to read Value when it needs it.
            enableElevators = config.BindConfigInOrder("General Settings", "Enable Elevators", true,
                "If Off, elevators are hidden from the build menu and placed elevators do not move.\n",
                true);

            autoTriggers = config.BindConfigInOrder("General Settings", "Automatic Elevators", true,
                "If On, elevators will move automatically when a player steps on it.\n",
                true);

            traderEnabled = config.BindConfigInOrder("General Settings", "Enable Trader", true,
                "Enable Burt the barman.\n",
                true);

            // Passes three true flags and a 1..8 range. BepInEx clamps a value outside the range
            // to the nearest bound, so 12 becomes 8 and 0 becomes 1.
            chestColumns = config.BindConfigInOrder("Chest Settings", "Chest Columns", 6,
                "Amount of columns for core wood chest container.\n" +
                "(Restart or rebuild chest).\n",
                true, true, true,
                new AcceptableValueRange<int>(1, 8));
            // All seven chest entries share OnChestConfigChanged. Per the descriptions, an
            // existing chest only picks up a new size after a restart or a rebuild.
            chestColumns.SettingChanged += CoreWoodPlugin.OnChestConfigChanged;

            // Rows allow up to 10, two more than the column limit, so the tallest grid is 8 by 10.
            chestRows = config.BindConfigInOrder("Chest Settings", "Chest Rows", 4,
                "Amount of rows for core wood chest container.\n" +
                "(Restart or rebuild chest).\n",
                true, true, true,
                new AcceptableValueRange<int>(1, 10));
            chestRows.SettingChanged += CoreWoodPlugin.OnChestConfigChanged;

            chestPrivateColumns = config.BindConfigInOrder("Chest Settings", "Private Chest Columns", 6,
                "Amount of columns for Private core wood chest container.\n" +
                "(Restart or rebuild chest).\n",
                true, true, true,
                new AcceptableValueRange<int>(1, 8));
            chestPrivateColumns.SettingChanged += CoreWoodPlugin.OnChestConfigChanged;

            chestPrivateRows = config.BindConfigInOrder("Chest Settings", "Private Chest Rows", 4,
                "Amount of rows for Private core wood chest container.\n" +
                "(Restart or rebuild chest).\n",
                true, true, true,
                new AcceptableValueRange<int>(1, 10));
            chestPrivateRows.SettingChanged += CoreWoodPlugin.OnChestConfigChanged;

            // The stacked chest keys have no spaces, unlike the other chest keys. These keys are
            // the names stored in the file, so they must stay exactly as written to keep saved
            // values.
            chestStackedColumns = config.BindConfigInOrder("Chest Settings", "StackedChestColumns", 6,
                "Amount of columns for Stacked core wood chest container.\n" +
                "(Restart or rebuild chest).\n",
                true, true, true,
                new AcceptableValueRange<int>(1, 8));
            chestStackedColumns.SettingChanged += CoreWoodPlugin.OnChestConfigChanged;

            chestStackedRows = config.BindConfigInOrder("Chest Settings", "StackedChestRows", 4,
                "Amount of rows for Stacked core wood chest container.\n" +
                "(Restart or rebuild chest).\n",
                true, true, true,
                new AcceptableValueRange<int>(1, 10));
            chestStackedRows.SettingChanged += CoreWoodPlugin.OnChestConfigChanged;

            // This is a flag, not a size, but it still goes through the chest handler.
            chestStackedHotbar = config.BindConfigInOrder("Chest Settings", "DisableHotbarNaming", false,
                "Enabling this will disable auto naming from hotbar.\n",
                false);
            chestStackedHotbar.SettingChanged += CoreWoodPlugin.OnChestConfigChanged;

            // The lowest allowed intensity is 0.1, so a light can be dimmed but never set to zero
            // through these entries.
            skullLightIntensity = config.BindConfigInOrder("Skull Light Settings", "Skulls Intensity", 1f,
                "The intensity of the Skull lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(0.1f, 4f));
            skullLightIntensity.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            // The skull default range of 6 is the smallest of all the light defaults; most of the
            // other lights default to 12.
            skullLightRange = config.BindConfigInOrder("Skull Light Settings", "Skulls Range", 6f,
                "The range of the Skull lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(1, 20));
            skullLightRange.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            // The ShadowsType entries carry no range, because the enum itself limits the choice to
            // its three members.
            skullLightShadows = config.BindConfigInOrder("Skull Light Settings", "Skulls Shadow Type", ShadowsType.Soft,
                "Set Skull lighting Shadows.\n",
                false);
            skullLightShadows.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            // The chandelier's default intensity of 1.8 sits between the skull's 1 and the
            // surtling lights' 2.
            chandelierLightIntensity = config.BindConfigInOrder("Chandelier Light Settings", "Chandelier Intensity", 1.8f,
                "The intensity of the Chandelier lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(0.1f, 4f));
            chandelierLightIntensity.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            chandelierLightRange = config.BindConfigInOrder("Chandelier Light Settings", "Chandelier Range", 12f,
                "The range of the Chandelier lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(1, 20));
            chandelierLightRange.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            chandelierLightShadows = config.BindConfigInOrder("Chandelier Light Settings", "Chandelier Shadow Type", ShadowsType.Soft,
                "Set Chandelier lighting Shadows.\n",
                false);
            chandelierLightShadows.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            wallLightIntensity = config.BindConfigInOrder("Wall Light Settings", "Wall Light Intensity", 1.5f,
                "The intensity of the Wall lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(0.1f, 4f));
            wallLightIntensity.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            wallLightRange = config.BindConfigInOrder("Wall Light Settings", "Wall Light Range", 12f,
                "The range of the Wall lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(1, 20));
            wallLightRange.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            wallLightShadows = config.BindConfigInOrder("Wall Light Settings", "Wall Light Shadow Type", ShadowsType.Soft,
                "Set Wall lighting Shadows.\n",
                false);
            wallLightShadows.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            // The three surtling light sections default to intensity 2 and range 15, the widest
            // default range of any light.
            surtlingLanternLightIntensity = config.BindConfigInOrder("Surtling Lantern Light Settings", "Surtling Lantern Intensity", 2f,
                "The intensity of the Surtling Lantern lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(0.1f, 4f));
            surtlingLanternLightIntensity.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            surtlingLanternLightRange = config.BindConfigInOrder("Surtling Lantern Light Settings", "Surtling Lantern Range", 15f,
                "The range of the Surtling Lantern lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(1, 20));
            surtlingLanternLightRange.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            surtlingLanternLightShadows = config.BindConfigInOrder("Surtling Lantern Light Settings", "Surtling Lantern Shadow Type", ShadowsType.Soft,
                "Set Surtling Lantern lighting Shadows.\n",
                false);
            surtlingLanternLightShadows.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            surtlingSingleLightIntensity = config.BindConfigInOrder("Surtling Single Light Settings", "Surtling Single Intensity", 2f,
                "The intensity of the Surtling Single Lamppost lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(0.1f, 4f));
            surtlingSingleLightIntensity.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            surtlingSingleLightRange = config.BindConfigInOrder("Surtling Single Light Settings", "Surtling Single Range", 15f,
                "The range of the Surtling Single Lamppost lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(1, 20));
            surtlingSingleLightRange.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            surtlingSingleLightShadows = config.BindConfigInOrder("Surtling Single Light Settings", "Surtling Single Shadow Type", ShadowsType.Soft,
                "Set Surtling Single Lamppost lighting Shadows.\n",
                false);
            surtlingSingleLightShadows.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            surtlingDoubleLightIntensity = config.BindConfigInOrder("Surtling Double Light Settings", "Surtling Double Intensity", 2f,
                "The intensity of the Surtling Double Lamppost lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(0.1f, 4f));
            surtlingDoubleLightIntensity.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            surtlingDoubleLightRange = config.BindConfigInOrder("Surtling Double Light Settings", "Surtling Double Range", 15f,
                "The range of the Surtling Double Lamppost lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(1, 20));
            surtlingDoubleLightRange.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            surtlingDoubleLightShadows = config.BindConfigInOrder("Surtling Double Light Settings", "Surtling Double Shadow Type", ShadowsType.Soft,
                "Set Surtling Double Lamppost lighting Shadows.\n",
                false);
            surtlingDoubleLightShadows.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            // Lava, crystal, rope and beacon lights default to a range of 12, while intensity
            // defaults to 1.5 for lava and rope and to 2 for crystal and beacon.
            lavaLightIntensity = config.BindConfigInOrder("Lava Light Settings", "Lava Light Intensity", 1.5f,
                "The intensity of the Lava Light lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(0.1f, 4f));
            lavaLightIntensity.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            lavaLightRange = config.BindConfigInOrder("Lava Light Settings", "Lava Light Range", 12f,
                "The range of the Lava Light lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(1, 20));
            lavaLightRange.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            lavaLightShadows = config.BindConfigInOrder("Lava Light Settings", "Lava Light Shadow Type", ShadowsType.Soft,
                "Set Lava Light Shadows.\n",
                false);
            lavaLightShadows.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            crystalLightIntensity = config.BindConfigInOrder("Crystal Light Settings", "Crystal Light Intensity", 2f,
                "The intensity of the Crystal Light lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(0.1f, 4f));
            crystalLightIntensity.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            crystalLightRange = config.BindConfigInOrder("Crystal Light Settings", "Crystal Light Range", 12f,
                "The range of the Crystal Light lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(1, 20));
            crystalLightRange.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            crystalLightShadows = config.BindConfigInOrder("Crystal Light Settings", "Crystal Light Shadow Type", ShadowsType.Soft,
                "Set Crystal Light Shadows.\n",
                false);
            crystalLightShadows.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            ropeLightIntensity = config.BindConfigInOrder("Rope Light Settings", "Rope Light Intensity", 1.5f,
                "The intensity of the Rope Light lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(0.1f, 4f));
            ropeLightIntensity.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            ropeLightRange = config.BindConfigInOrder("Rope Light Settings", "Rope Light Range", 12f,
                "The range of the Rope Light lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(1, 20));
            ropeLightRange.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            ropeLightShadows = config.BindConfigInOrder("Rope Light Settings", "Rope Light Shadow Type", ShadowsType.Soft,
                "Set Rope Light Shadows.\n",
                false);
            ropeLightShadows.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            // The brazier defaults to a range of 10, below the 12 used by most other lights.
            brazierLightIntensity = config.BindConfigInOrder("Brazier Light Settings", "Brazier Light Intensity", 2f,
                "The intensity of the Brazier lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(0.1f, 4f));
            brazierLightIntensity.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            brazierLightRange = config.BindConfigInOrder("Brazier Light Settings", "Brazier Light Range", 10f,
                "The range of the Brazier lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(1, 20));
            brazierLightRange.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            brazierLightShadows = config.BindConfigInOrder("Brazier Light Settings", "Brazier Light Shadow Type", ShadowsType.Soft,
                "Set Brazier Light Shadows.\n",
                false);
            brazierLightShadows.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            beaconLightIntensity = config.BindConfigInOrder("Beacon Light Settings", "Beacon Light Intensity", 2f,
                "The intensity of the Beacon lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(0.1f, 4f));
            beaconLightIntensity.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            beaconLightRange = config.BindConfigInOrder("Beacon Light Settings", "Beacon Light Range", 12f,
                "The range of the Beacon lighting.\n",
                false, true, true,
                new AcceptableValueRange<float>(1, 20));
            beaconLightRange.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            beaconLightShadows = config.BindConfigInOrder("Beacon Light Settings", "Beacon Light Shadow Type", ShadowsType.Soft,
                "Set Beacon Light Shadows.\n",
                false);
            beaconLightShadows.SettingChanged += CoreWoodPlugin.OnLightConfigChanged;

            // The radius runs from 1 to 50 and defaults to 15. Per its description, the trough
            // auto-collect below reuses this same radius for items on the ground.
            ContainerRange = config.BindConfigInOrder("Auto-Feed Settings", "Container Range", 15f,
                "Defines the range in meters within which containers are checked for food items.\n",
                true, true, true,
                new AcceptableValueRange<float>(1f, 50f));

            // The cooldown is limited to 0.5..60 seconds. A 2-second cooldown allows at most 30
            // checks a minute, and the 0.5 floor allows up to 120.
            FeedCheckCooldown = config.BindConfigInOrder("Auto-Feed Settings", "Feed Check Cooldown", 2f,
                "Cooldown in seconds between feed checks. Checks only occur when the pet is hungry.\n",
                true, true, true,
                new AcceptableValueRange<float>(0.5f, 60f));

            // Passes false after the description, like the local-style General entries, and has no
            // change handler.
            TroughAutoCollectEnabled = config.BindConfigInOrder("Auto-Feed Settings", "Trough Auto Collect", true,
                "If On, feeding troughs automatically pick up items they accept that are dropped on the ground within 'Container Range'.\n",
                false);

            // Both scarecrow entries route to OnScarecrowConfigChanged. Per the descriptions,
            // turning this one off disables the scarecrow entirely, while ShowForcefield only
            // hides the forcefield.
            EnableProtectionToggle = config.BindConfigInOrder("Scarecrow Settings", "Enable Protection Toggle", true,
                "If On, the scarecrow protection can be toggled on and off. If Off, the scarecrow does nothing (no forcefield, no interaction).\n",
                true);
            EnableProtectionToggle.SettingChanged += CoreWoodPlugin.OnScarecrowConfigChanged;

            ShowForcefield = config.BindConfigInOrder("Scarecrow Settings", "Show Forcefield", true,
                "If Off, the scarecrow forcefield is hidden but still active.\n",
                false);
            ShowForcefield.SettingChanged += CoreWoodPlugin.OnScarecrowConfigChanged;

            // Germination is limited to 60..5000 seconds. The default of 4000 is about 67 minutes,
            // and the 60 floor means at least one minute.
            SeedBedGerminationDuration = config.BindConfigInOrder("Seed Bed Settings", "Germination Duration", 4000f,
                "How many seconds it takes for seeds to finish germinating in the seed bed.\n" +
                "(What can be germinated is set in BepInEx/config/CoreWoodExtras/SeedBedItems.json).\n",
                true, true, true,
                new AcceptableValueRange<float>(60f, 5000f));

            // Auto Harvest, Auto Store and Auto Replant pass nothing after the description, so
            // they take BindConfigInOrder's default flags and have neither a range nor a handler.
            SeedBedAutoHarvest = config.BindConfigInOrder("Seed Bed Settings", "Auto Harvest", false,
                "If On, the seed bed harvests itself as soon as the seeds finish germinating, " +
                "and the produce appears at the seed bed.\n" +
                "(No Farming or Herbalist XP is given for automatic harvests).\n");

            // This defaults to on, but per its description it only acts when Auto Harvest is on,
            // and Auto Harvest defaults to off.
            SeedBedAutoStore = config.BindConfigInOrder("Seed Bed Settings", "Auto Store", true,
                "If On, produce from an automatic harvest is stored in a feeding trough first (for food the " +
                "trough accepts), otherwise in the nearest chest with room, instead of dropping at the seed bed.\n" +
                "(Needs 'Auto Harvest'. Harvesting by hand always drops the produce at the seed bed).\n");

            SeedBedAutoReplant = config.BindConfigInOrder("Seed Bed Settings", "Auto Replant", false,
                "If On, the seed bed starts growing again after each harvest, whether it was harvested by hand or automatically.\n" +
                "(Items that give themselves back, like Barley or Dandelion, are replanted from the harvest. " +
                "Items like CarrotSeeds -> Carrot take their seeds from a chest within 'Chest Range' instead, and wait until the chest has enough).\n");

            // This radius is separate from the auto-feed Container Range. It is limited to 1..30
            // and defaults to 15, matching that entry's default.
            SeedBedChestRange = config.BindConfigInOrder("Seed Bed Settings", "Chest Range", 15f,
                "Range in meters within which the seed bed looks for chests. " +
                "It takes seeds from the nearest one when replanting, and, with 'Auto Store' on, stores automatic harvests " +
                "in the nearest one with room (the produce drops at the seed bed if there is none).\n" +
                "(Only chests the person who built the seed bed could open are used).\n",
                true, true, true,
                new AcceptableValueRange<float>(1f, 30f));

            // The delay is limited to 0.1..3 seconds, so produce never appears in the same instant
            // as the harvest.
            SeedBedHarvestDelay = config.BindConfigInOrder("Seed Bed Settings", "Harvest Delay", 1.5f,
                "Delay in seconds between harvesting the seed bed and the produce appearing.\n",
                true, true, true,
                new AcceptableValueRange<float>(0.1f, 3f));

            // The default of 1 equals the upper bound, so Farming XP per harvest can only be
            // lowered. Herbalist XP below shares the same default but allows up to 5.
            SeedBedFarmingExp = config.BindConfigInOrder("Seed Bed Settings", "Farming XP", 1f,
                "XP given to the Farming skill each time the seed bed is harvested.\n" +
                "(Needs the Farming mod, does nothing if the skill does not exist).\n",
                true, true, true,
                new AcceptableValueRange<float>(0.01f, 1f));

            SeedBedHerbalistExp = config.BindConfigInOrder("Seed Bed Settings", "Herbalist XP", 1f,
                "XP given to the Herbalist skill when a herb is harvested from the seed bed.\n" +
                "(Needs the Herbalist mod, does nothing if the skill does not exist).\n",
                true, true, true,
                new AcceptableValueRange<float>(0.01f, 5f));

            // The cook time is limited to 30 seconds..1 hour. The default of 120 seconds for 5
            // pieces of meat works out to 24 seconds per piece.
            HogRoastCookDuration = config.BindConfigInOrder("Boar Roaster Settings", "Cook Duration", 120f,
                "How many seconds the boar roaster needs over a fire to turn 5 raw boar meat into 5 cooked boar meat.\n",
                true, true, true,
                new AcceptableValueRange<float>(30f, 3600f));

            // The default key is defeated_eikthyr. Like the other later entries, it is bound
            // without a handler, so a changed key is only seen where Value is read.
            HogRoastRequiredKey = config.BindConfigInOrder("Boar Roaster Settings", "Required Key", "defeated_eikthyr",
                "The boar roaster only shows in the build menu once this global key is set (defeated_eikthyr is set when Eikthyr is defeated).\n" +
                "(Leave empty to always show it).\n");

            // Passes false after the description and attaches no handler.
            pictureFrameWebImages = config.BindConfigInOrder("Picture Frame Settings", "Web Images", true,
                "If On, picture frames show images from http/https links written on them, downloading them from " +
                "that address.\n" +
                "(Off keeps your game from contacting sites other players link to; images from the Images folder always show).\n",
                false);
        }
    }
}
