/*
 * Wraps one Item entry of the game data manager as typed fields and keeps each field in step with
 * the manager's stored copy under this object's key. Property setters push only changed values to
 * the manager, while the load and reset methods write the private fields directly and never write
 * back. LoadFromDict reads values from a dictionary and then always runs LoadFromSavedData, which
 * receives those values along with each field key. The clone methods create a new entry under a
 * fresh GUID key, and the reset methods ask the manager to restore defaults before reading them
 * back into the fields. A second class holds entry keys as static strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// _key is used in every manager call below, and LoadFromDict and LoadFromSavedData reassign it
    /// to their dataKey, so after a load the object speaks for that entry.
    /// </summary>
    public class GDEItemData : IGDEData
    {
    #region Variables
        /// <summary>
        /// The load and reset methods write these backing fields directly, so those paths bypass
        /// the setters and push nothing back to the manager.
        /// </summary>
        private int _Amount;
        private int _Price;
        private int _Rarity;
        private int _InventoryIndex;
        private int _ItemIndex;
        private float _AffectionPoint;
        private float _LastingPoint;
        private string _Name;
    #endregion

        /// <summary>
        /// Registers the key under this class's schema name as soon as the object exists, so clones
        /// built with a fresh GUID key are registered too.
        /// </summary>
        public GDEItemData( string key ) : base(key)
        {
            GDEDataManager.RegisterItem( this.SchemaName(), key);
        }

    #region Properties
        /// <summary>
        /// Every property follows the same pattern: the getter returns the cached field, and the
        /// setter writes to the manager only when the value differs. Assigning 5 to an Amount that
        /// is already 5 makes no SetInt call.
        /// </summary>
        public int Amount 
        { 
            get { return _Amount; }
            set { 
                if (_Amount != value) {
                    _Amount = value;
                    // The write uses _key and the field's static key name, so renaming AmountKey
                    // changes where this value is stored and read.
                    GDEDataManager.SetInt(_key, AmountKey, _Amount);
                }
            }
        }

        public int Price 
        { 
            get { return _Price; }
            set { 
                if (_Price != value) {
                    _Price = value;
                    GDEDataManager.SetInt(_key, PriceKey, _Price);
                }
            }
        }

        public int Rarity 
        { 
            get { return _Rarity; }
            set { 
                if (_Rarity != value) {
                    _Rarity = value;
                    GDEDataManager.SetInt(_key, RarityKey, _Rarity);
                }
            }
        }

        public int InventoryIndex 
        { 
            get { return _InventoryIndex; }
            set { 
                if (_InventoryIndex != value) {
                    _InventoryIndex = value;
                    // As with every int property here, any change is stored, including a negative
                    // number, because no range is checked.
                    GDEDataManager.SetInt(_key, InventoryIndexKey, _InventoryIndex);
                }
            }
        }

        public int ItemIndex 
        { 
            get { return _ItemIndex; }
            set { 
                if (_ItemIndex != value) {
                    _ItemIndex = value;
                    GDEDataManager.SetInt(_key, ItemIndexKey, _ItemIndex);
                }
            }
        }

        public float AffectionPoint 
        { 
            get { return _AffectionPoint; }
            set { 
                // The float comparison is exact, so any difference, however small, triggers a
                // SetFloat call.
                if (_AffectionPoint != value) {
                    _AffectionPoint = value;
                    GDEDataManager.SetFloat(_key, AffectionPointKey, _AffectionPoint);
                }
            }
        }

        public float LastingPoint 
        { 
            get { return _LastingPoint; }
            set { 
                if (_LastingPoint != value) {
                    _LastingPoint = value;
                    GDEDataManager.SetFloat(_key, LastingPointKey, _LastingPoint);
                }
            }
        }

        public string Name 
        { 
            get { return _Name; }
            set { 
                // String != compares contents, so assigning an equal string built elsewhere makes
                // no write, while changing to or from null does write.
                if (_Name != value) {
                    _Name = value;
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }

    #endregion

        /// <summary>
        /// Builds the serialisable form from the cached values through the getters and tags it with
        /// the schema name under "_gdeSchema". The manager is not consulted, so values changed in
        /// storage but not reloaded into the fields are not included.
        /// </summary>
        public override Dictionary< string, object > SaveToDict()
        {
            var dict = new Dictionary< string, object >();
            dict.Add( "_gdeSchema", "Item" );
            // Each field is converted by ToGDEDict under its static key name and merged into the
            // result.
            dict.Merge( true, Amount.ToGDEDict(AmountKey) );
            dict.Merge( true, Price.ToGDEDict(PriceKey) );
            dict.Merge( true, Rarity.ToGDEDict(RarityKey) );
            dict.Merge( true, InventoryIndex.ToGDEDict(InventoryIndexKey) );
            dict.Merge( true, ItemIndex.ToGDEDict(ItemIndexKey) );
            dict.Merge( true, AffectionPoint.ToGDEDict(AffectionPointKey) );
            dict.Merge( true, LastingPoint.ToGDEDict(LastingPointKey) );
            dict.Merge( true, Name.ToGDEDict(NameKey) );
            return dict;
        }

        /// <summary>
        /// Does nothing here, because none of this schema's fields is a list or a nested data
        /// object that needs walking.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        /// <summary>
        /// When dict is null, the fields are loaded from the manager alone. Otherwise the dict
        /// values are read first and LoadFromSavedData runs afterwards, so its getters receive the
        /// dict values along with each key.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary< string, object > dict)
        {
            _key = dataKey;

            if (dict==null)
                LoadFromSavedData(dataKey);

            if (dict!=null) {
                // An out argument is always assigned when the call returns. A field whose key is
                // missing from dict is therefore still overwritten by whatever TryGetInt assigns,
                // rather than keeping its previous value.
                dict.TryGetInt(AmountKey, out _Amount);
                dict.TryGetInt(PriceKey, out _Price);
                dict.TryGetInt(RarityKey, out _Rarity);
                dict.TryGetInt(InventoryIndexKey, out _InventoryIndex);
                dict.TryGetInt(ItemIndexKey, out _ItemIndex);
                dict.TryGetFloat(AffectionPointKey, out _AffectionPoint);
                dict.TryGetFloat(LastingPointKey, out _LastingPoint);
                dict.TryGetString(NameKey, out _Name);

                // Runs after the dict reads so the manager lookups see the dict values in the
                // fields. If it ran before them, the dict would overwrite whatever the manager
                // returned.
                LoadFromSavedData(dataKey);
            }
        }

        /// <summary>
        /// Sets _key and refreshes each field from the manager, passing the field's current value
        /// as the getter's third argument. Called alone on a fresh object, that value is 0, 0f or
        /// null.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            _Amount = GDEDataManager.GetInt(_key, AmountKey, _Amount);
            _Price = GDEDataManager.GetInt(_key, PriceKey, _Price);
            _Rarity = GDEDataManager.GetInt(_key, RarityKey, _Rarity);
            _InventoryIndex = GDEDataManager.GetInt(_key, InventoryIndexKey, _InventoryIndex);
            _ItemIndex = GDEDataManager.GetInt(_key, ItemIndexKey, _ItemIndex);
            _AffectionPoint = GDEDataManager.GetFloat(_key, AffectionPointKey, _AffectionPoint);
            _LastingPoint = GDEDataManager.GetFloat(_key, LastingPointKey, _LastingPoint);
            // Each of these eight assignments touches only its own field, so their relative order
            // has no effect.
            _Name = GDEDataManager.GetString(_key, NameKey, _Name);
        }

    #region Data Accessors
        
        /// <summary>
        /// Creates a separate entry under a random GUID key. Values are copied through the property
        /// setters, so only those that differ from a fresh object's defaults are written to the
        /// manager.
        /// </summary>
        public GDEItemData ShallowClone() {
            // NewGuid gives the clone a key distinct from this entry's key, so later edits to the
            // clone do not touch the original's stored values.
            string tmp_key = System.Guid.NewGuid().ToString();
            // Trace: with Amount 3 and Price 0, the clone's Amount setter sees 0 != 3 and calls
            // SetInt for the new key. Price is already 0 on the clone, so nothing is stored for it
            // under that key.
            var myClone = new GDEItemData( tmp_key ) { 
                Amount = this.Amount,
                Price = this.Price,
                Rarity = this.Rarity,
                InventoryIndex = this.InventoryIndex,
                ItemIndex = this.ItemIndex,
                AffectionPoint = this.AffectionPoint,
                LastingPoint = this.LastingPoint,
                Name = this.Name,
            };

            return myClone;
        }

        /// <summary>
        /// Identical to ShallowClone, because every field is a value type or an immutable string
        /// and there is nothing shared left to copy.
        /// </summary>
        public GDEItemData DeepClone() {
            var clone = this.ShallowClone();

            return clone;
        }

        /// <summary>
        /// Each Reset_ method asks the manager to restore one field's default for this key, fetches
        /// the entry's dictionary and reads that field back into its backing field. Bypassing the
        /// setter keeps the reset value from being written again as a change.
        /// </summary>
        public void Reset_Amount() {
            GDEDataManager.ResetToDefault(_key, AmountKey);
            Dictionary< string , object > outDict;
            // Fetches the whole entry for _key, but only the one field is taken from it here.
            GDEDataManager.Get(_key, out outDict);
            outDict.TryGetInt(AmountKey, out _Amount);
        }

        public void Reset_Price() {
            GDEDataManager.ResetToDefault(_key, PriceKey);
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            outDict.TryGetInt(PriceKey, out _Price);
        }

        public void Reset_Rarity() {
            GDEDataManager.ResetToDefault(_key, RarityKey);
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            outDict.TryGetInt(RarityKey, out _Rarity);
        }

        public void Reset_InventoryIndex() {
            GDEDataManager.ResetToDefault(_key, InventoryIndexKey);
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            outDict.TryGetInt(InventoryIndexKey, out _InventoryIndex);
        }

        public void Reset_ItemIndex() {
            GDEDataManager.ResetToDefault(_key, ItemIndexKey);
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            outDict.TryGetInt(ItemIndexKey, out _ItemIndex);
        }

        public void Reset_AffectionPoint() {
            GDEDataManager.ResetToDefault(_key, AffectionPointKey);
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            // Float fields are read back with TryGetFloat, matching the SetFloat and GetFloat
            // calls used for them elsewhere.
            outDict.TryGetFloat(AffectionPointKey, out _AffectionPoint);
        }

        public void Reset_LastingPoint() {
            GDEDataManager.ResetToDefault(_key, LastingPointKey);
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            outDict.TryGetFloat(LastingPointKey, out _LastingPoint);
        }

        public void Reset_Name() {
            GDEDataManager.ResetToDefault(_key, NameKey);
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            // The out argument replaces _Name even when the key is absent from the fetched entry.
            outDict.TryGetString(NameKey, out _Name);
        }


        /// <summary>
        /// Restores defaults for all eight field keys, then fetches the entry once and reloads it
        /// through LoadFromDict, which also reruns LoadFromSavedData for the same key.
        /// </summary>
        public void ResetAll() {
            GDEDataManager.ResetToDefault(_key, AmountKey);
            GDEDataManager.ResetToDefault(_key, PriceKey);
            GDEDataManager.ResetToDefault(_key, AffectionPointKey);
            GDEDataManager.ResetToDefault(_key, LastingPointKey);
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, RarityKey);
            GDEDataManager.ResetToDefault(_key, InventoryIndexKey);
            GDEDataManager.ResetToDefault(_key, ItemIndexKey);

            // If the manager returns a null dictionary, LoadFromDict falls back to
            // LoadFromSavedData alone.
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            LoadFromDict(_key, outDict);
        }

    #endregion

    #region static keys
        /// <summary>
        /// These names serve as keys both in the SaveToDict and LoadFromDict dictionaries and in
        /// every manager call. Changing one breaks the link to data already stored under the old
        /// name.
        /// </summary>
        static string AmountKey = "Amount";
        static string PriceKey = "Price";
        static string RarityKey = "Rarity";
        static string InventoryIndexKey = "InventoryIndex";
        static string ItemIndexKey = "ItemIndex";
        static string AffectionPointKey = "AffectionPoint";
        static string LastingPointKey = "LastingPoint";
        static string NameKey = "Name";
    #endregion
    }

    /// <summary>
    /// Holds entry keys as static strings. The prefix in each member name is the schema the entry
    /// belongs to, and the value is the bare key string.
    /// </summary>
    public class GDEItemKeys 
    {
        /// <summary>
        /// Every member is static, so reading a key needs no instance.
        /// </summary>
        public GDEItemKeys() {}
        
        public static string Item_Feather = "Feather";
        public static string Item_WoodenBall = "WoodenBall";
        public static string Item_Laser = "Laser";
        public static string Item_Yarnball = "Yarnball";
        public static string Item_Catnip = "Catnip";
        public static string Item_MiceToy = "MiceToy";
        public static string Item_ScratchingPost = "ScratchingPost";
        public static string Item_CatBasket = "CatBasket";
        public static string Item_CatPillow = "CatPillow";
        public static string Item_Basketball = "Basketball";
        public static string Item_Baseball = "Baseball";
        public static string Item_Golf = "Golf";
        public static string Item_Tennis = "Tennis";
        public static string Item_Football = "Football";
        public static string Item_Rugby = "Rugby";
        public static string Item_Curling = "Curling";
        public static string Item_PingPong = "PingPong";
        public static string Item_Shuttlecock = "Shuttlecock";
        public static string Item_Bowling = "Bowling";
        public static string Item_YogaBall = "YogaBall";
        public static string Item_EightBall = "EightBall";
        public static string Item_Toothbrush = "Toothbrush";
        public static string Item_RubberDuck = "RubberDuck";
        public static string Item_Comb = "Comb";
        public static string Item_ToiletPaper = "ToiletPaper";
        public static string Item_ShowerPipe = "ShowerPipe";
        public static string Item_Shampoo = "Shampoo";
        public static string Item_Soap = "Soap";
        public static string Item_Hairblower = "Hairblower";
        public static string Item_RubberDuckLarge = "RubberDuckLarge";
        public static string Item_UnicornBalloon = "UnicornBalloon";
        public static string Item_Strawberry = "Strawberry";
        public static string Item_RedApple = "RedApple";
        public static string Item_Orange = "Orange";
        public static string Item_Banana = "Banana";
        public static string Item_Cherry = "Cherry";
        public static string Item_Coconut = "Coconut";
        public static string Item_Kiwi = "Kiwi";
        public static string Item_UnripeApple = "UnripeApple";
        public static string Item_Pineapple = "Pineapple";
        public static string Item_Watermelon = "Watermelon";
        public static string Item_StarFruit = "StarFruit";
        public static string Item_GiantStrawberry = "GiantStrawberry";
        public static string Item_Jackfruit = "Jackfruit";
        public static string Item_Mangosteen = "Mangosteen";
        public static string Item_Rambutan = "Rambutan";
        public static string Item_DragonFruit = "DragonFruit";
        public static string Item_GoldenApple = "GoldenApple";
        public static string Item_KingDurian = "KingDurian";
        public static string Item_GreenPepper = "GreenPepper";
        public static string Item_Corn = "Corn";
        public static string Item_Radish = "Radish";
        public static string Item_Broccoli = "Broccoli";
        public static string Item_Mushroom = "Mushroom";
        public static string Item_Cucumber = "Cucumber";
        public static string Item_Carrot = "Carrot";
        public static string Item_Pea = "Pea";
        public static string Item_Onion = "Onion";
        public static string Item_Chili = "Chili";
        public static string Item_Tomato = "Tomato";
        public static string Item_Pumpkin = "Pumpkin";
        public static string Item_Eggplant = "Eggplant";
        public static string Item_GiantPotato = "GiantPotato";
        public static string Item_PurpleCorn = "PurpleCorn";
        public static string Item_LongCarrot = "LongCarrot";
        public static string Item_Truffle = "Truffle";
        public static string Item_GiantPea = "GiantPea";
        public static string Item_Rock = "Rock";
        public static string Item_Charcoal = "Charcoal";
        public static string Item_Calcite = "Calcite";
        public static string Item_VolcanicRock = "VolcanicRock";
        public static string Item_ClimbingHold = "ClimbingHold";
        public static string Item_Emerald = "Emerald";
        public static string Item_Sapphire = "Sapphire";
        public static string Item_Amethyst = "Amethyst";
        public static string Item_Ruby = "Ruby";
        public static string Item_Pearl = "Pearl";
        public static string Item_StarStone = "StarStone";
        public static string Item_GoldBar = "GoldBar";
        public static string Item_Vantablack = "Vantablack";
        public static string Item_Diamond = "Diamond";
        public static string Item_Bismuth = "Bismuth";
        public static string Item_Chipset = "Chipset";
        public static string Item_OldPhone = "OldPhone";
        public static string Item_WalkieTalkie = "WalkieTalkie";
        public static string Item_Monitor = "Monitor";
        public static string Item_Camera = "Camera";
        public static string Item_Phone = "Phone";
        public static string Item_Tablet = "Tablet";
        public static string Item_Nokia3310 = "Nokia3310";
        public static string Item_CandyCane = "CandyCane";
        public static string Item_Snowball = "Snowball";
        public static string Item_XmasSocks = "XmasSocks";
        public static string Item_XmasPresent = "XmasPresent";
        public static string Item_XmasStar = "XmasStar";
        public static string Item_GingerbreadMan = "GingerbreadMan";
        public static string Item_SantaCap = "SantaCap";
        public static string Item_XmasTree = "XmasTree";
        public static string Item_ReindeerDoll = "ReindeerDoll";
        public static string Item_Snowman = "Snowman";
        public static string Item_Grass = "Grass";
        public static string Item_CowDung = "CowDung";
        public static string Item_Cheese = "Cheese";
        public static string Item_Milk = "Milk";
        public static string Item_CowBell = "CowBell";
        public static string Item_IceCream = "IceCream";
        public static string Item_CowPlushie = "CowPlushie";
        public static string Item_EggShell = "EggShell";
        public static string Item_FreshEgg = "FreshEgg";
        public static string Item_BoiledEgg = "BoiledEgg";
        public static string Item_Chick = "Chick";
        public static string Item_ChickInShell = "ChickInShell";
        public static string Item_SunnySideUp = "SunnySideUp";
        public static string Item_ChickenPlushie = "ChickenPlushie";
        public static string Item_TornedMoney = "TornedMoney";
        public static string Item_BrokenCoin = "BrokenCoin";
        public static string Item_BigCoin = "BigCoin";
        public static string Item_CreditCard = "CreditCard";
        public static string Item_Cash = "Cash";
        public static string Item_SafeBox = "SafeBox";
        public static string Item_TreasureBox = "TreasureBox";
        public static string Item_Sushi = "Sushi";
        public static string Item_Robot = "Robot";
        public static string Item_Neko = "Neko";
        public static string Item_Shinkansen = "Shinkansen";
        public static string Item_WishingHammer = "WishingHammer";
        public static string Item_Sumiken = "Sumiken";
        public static string Item_Bonsai = "Bonsai";
        public static string Item_Keyboard = "Keyboard";
        public static string Item_Headphone = "Headphone";
        public static string Item_Controller = "Controller";
        public static string Item_Laptop = "Laptop";
        public static string Item_XBox = "XBox";
        public static string Item_PS4 = "PS4";
        public static string Item_Switch = "Switch";
        public static string Item_UFO = "UFO";
        public static string Item_Satelite = "Satelite";
        public static string Item_Rocketship = "Rocketship";
        public static string Item_Spaceship = "Spaceship";
        public static string Item_Astronaut = "Astronaut";
        public static string Item_Meteorite = "Meteorite";
        public static string Item_Saturn = "Saturn";
        public static string Item_Jupiter = "Jupiter";
        public static string Item_Earth = "Earth";
        public static string Item_Uranus = "Uranus";
        public static string Item_Lightsaber = "Lightsaber";
        public static string Item_Enterprise = "Enterprise";
        public static string Item_BuzzBuzz = "BuzzBuzz";
        public static string Item_HAL9000 = "HAL9000";
        public static string Item_SpaceStone = "SpaceStone";
        public static string Item_RealityStone = "RealityStone";
        public static string Item_PowerStone = "PowerStone";
        public static string Item_MindStone = "MindStone";
        public static string Item_SoulStone = "SoulStone";
        public static string Item_TimeStone = "TimeStone";
        public static string Item_9V = "9V";
        public static string Item_AA = "AA";
        public static string Item_RoundBattery = "RoundBattery";
        public static string Item_Cell = "Cell";
        public static string Item_CarBattery = "CarBattery";
        public static string Item_SolarPanel = "SolarPanel";
        public static string Item_PhoneBattery = "PhoneBattery";
        public static string Item_PotatoBattery = "PotatoBattery";
        public static string Item_SuperGenerator = "SuperGenerator";
        /// <summary>
        /// From here on the prefixes name other schemas, starting with the Inventory set entries.
        /// </summary>
        public static string Inventory_KittySet = "KittySet";
        public static string Inventory_BallSet = "BallSet";
        public static string Inventory_BathroomSet = "BathroomSet";
        public static string Inventory_FruitSet = "FruitSet";
        public static string Inventory_VegeSet = "VegeSet";
        public static string Inventory_GemstoneSet = "GemstoneSet";
        public static string Inventory_ElectronicSet = "ElectronicSet";
        public static string Inventory_XmasSet = "XmasSet";
        public static string Inventory_CowSet = "CowSet";
        public static string Inventory_ChickenSet = "ChickenSet";
        public static string Inventory_MoneySet = "MoneySet";
        public static string Inventory_JapanSet = "JapanSet";
        public static string Inventory_GamerSet = "GamerSet";
        public static string Inventory_SpaceSet = "SpaceSet";
        public static string Inventory_InfinityStoneSet = "InfinityStoneSet";
        public static string Inventory_BatterySet = "BatterySet";
        /// <summary>
        /// The only InventoryList entry; its member name repeats the schema name.
        /// </summary>
        public static string InventoryList_InventoryList = "InventoryList";
        public static string CosmeticHead_WatermelonHelmet = "WatermelonHelmet";
        public static string CosmeticHead_Afro = "Afro";
        public static string CosmeticHead_AppleHat = "AppleHat";
        public static string CosmeticHead_BaseballCap = "BaseballCap";
        public static string CosmeticHead_StrawHat = "StrawHat";
        public static string CosmeticHead_DuckyHat = "DuckyHat";
        public static string CosmeticHead_MushroomHat = "MushroomHat";
        public static string CosmeticHead_Crown = "Crown";
        public static string CosmeticHead_GentlemanHat = "GentlemanHat";
        public static string CosmeticHead_Mohawk = "Mohawk";
        public static string CosmeticHead_SantaHat = "SantaHat";
        public static string CosmeticHead_HeadPhone = "HeadPhone";
        public static string CosmeticHead_BoxHead = "BoxHead";
        public static string CosmeticHead_BoxHead2 = "BoxHead2";
        public static string CosmeticFace_Sunglasses = "Sunglasses";
        public static string CosmeticFace_RoundGlasses = "RoundGlasses";
        public static string CosmeticFace_GalaxyGlasses = "GalaxyGlasses";
        public static string CosmeticFace_EyePatch = "EyePatch";
        public static string CosmeticFace_EyeMask = "EyeMask";
        public static string CosmeticFace_Beard = "Beard";
        public static string CosmeticFace_SantaBeard = "SantaBeard";
        public static string CosmeticFace_Monocle = "Monocle";
        public static string CosmeticFace_Moustache = "Moustache";
        public static string CosmeticFace_NinjaMask = "NinjaMask";
        public static string CosmeticFace_Blushes = "Blushes";
        public static string CosmeticFace_VR = "VR";
        /// <summary>
        /// Each of the three cosmetic inventory schemas has one entry here, named after its slot.
        /// </summary>
        public static string CosmeticHeadInventory_CosmeticHeadList = "CosmeticHeadList";
        public static string CosmeticBodyInventory_CosmeticBodyList = "CosmeticBodyList";
        public static string CosmeticFaceInventory_CosmeticFaceList = "CosmeticFaceList";
        /// <summary>
        /// CosmeticBody entries come after the inventory keys, while the other cosmetic schemas
        /// come before them. Because each key is read by member name, this order has no effect.
        /// </summary>
        public static string CosmeticBody_CatNeckBelt = "CatNeckBelt";
        public static string CosmeticBody_CheckeredShirt = "CheckeredShirt";
        public static string CosmeticBody_KnittedSweater = "KnittedSweater";
        public static string CosmeticBody_Tuxedo = "Tuxedo";
        public static string CosmeticBody_CoolScarf = "CoolScarf";
        public static string CosmeticBody_BasketballJersey = "BasketballJersey";
        public static string CosmeticBody_SkullfaceShirt = "SkullfaceShirt";
        public static string CosmeticBody_TacoSuit = "TacoSuit";
        public static string CosmeticBody_WatermelonSuit = "WatermelonSuit";
        public static string CosmeticBody_CuteScarf = "CuteScarf";
        public static string CosmeticBody_BananaSuit = "BananaSuit";
        public static string CosmeticBody_VRSuit = "VRSuit";
    }
}
