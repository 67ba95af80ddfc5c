/*
 * Maps each game-data record and type value to the string key it is stored under. The groups are
 * levels, cars, trashmasters, paint and wheel items, shop packs, scenes, the single user record,
 * unlock records, and the text for unlock types and item types. Each field name is a category
 * prefix, an underscore and the key, and the value is the key alone, so Car_car3 holds "car3". The
 * fields are static but neither const nor readonly, so code that assigns one changes the key that
 * every later reader of that field gets. A key passed as dataKey to a data class such as
 * GDELevelData becomes the first part of its saved-data keys, joined by an underscore to each
 * property key.
 */
namespace GameDataEditor
{
    /// <summary>
    /// Holds the keys of the items defined in the game data, for lookups in <see cref="GDEDataManager"/>.
    /// </summary>
    public class GDEItemKeys
    {
		/// <summary>
		/// The sixty level keys run from level1 to level60, and the number in each field name
		/// matches the number in its value. Loading GDELevelData with "level1" as dataKey makes it
		/// read and write saved values under keys such as "level1_hp" and "level1_best".
		/// </summary>
		public static string Level_level1 = "level1";
		public static string Level_level2 = "level2";
		public static string Level_level3 = "level3";
		public static string Level_level4 = "level4";
		public static string Level_level5 = "level5";
		public static string Level_level6 = "level6";
		public static string Level_level7 = "level7";
		public static string Level_level8 = "level8";
		public static string Level_level9 = "level9";
		public static string Level_level10 = "level10";
		public static string Level_level11 = "level11";
		public static string Level_level12 = "level12";
		public static string Level_level13 = "level13";
		public static string Level_level14 = "level14";
		public static string Level_level15 = "level15";
		public static string Level_level16 = "level16";
		public static string Level_level17 = "level17";
		public static string Level_level18 = "level18";
		public static string Level_level19 = "level19";
		public static string Level_level20 = "level20";
		public static string Level_level21 = "level21";
		public static string Level_level22 = "level22";
		public static string Level_level23 = "level23";
		public static string Level_level24 = "level24";
		public static string Level_level25 = "level25";
		public static string Level_level26 = "level26";
		public static string Level_level27 = "level27";
		public static string Level_level28 = "level28";
		public static string Level_level29 = "level29";
		public static string Level_level30 = "level30";
		public static string Level_level31 = "level31";
		public static string Level_level32 = "level32";
		public static string Level_level33 = "level33";
		public static string Level_level34 = "level34";
		public static string Level_level35 = "level35";
		public static string Level_level36 = "level36";
		public static string Level_level37 = "level37";
		public static string Level_level38 = "level38";
		public static string Level_level39 = "level39";
		public static string Level_level40 = "level40";
		public static string Level_level41 = "level41";
		public static string Level_level42 = "level42";
		public static string Level_level43 = "level43";
		public static string Level_level44 = "level44";
		public static string Level_level45 = "level45";
		public static string Level_level46 = "level46";
		public static string Level_level47 = "level47";
		public static string Level_level48 = "level48";
		public static string Level_level49 = "level49";
		public static string Level_level50 = "level50";
		public static string Level_level51 = "level51";
		public static string Level_level52 = "level52";
		public static string Level_level53 = "level53";
		public static string Level_level54 = "level54";
		public static string Level_level55 = "level55";
		public static string Level_level56 = "level56";
		public static string Level_level57 = "level57";
		public static string Level_level58 = "level58";
		public static string Level_level59 = "level59";
		public static string Level_level60 = "level60";
		/// <summary>
		/// There are eight car keys, car1 to car8. Each car key also starts its paint and wheel
		/// item keys and its unlock key, so "car3" appears in "car3_Paint2" and "car3Unlock".
		/// </summary>
		public static string Car_car1 = "car1";
		public static string Car_car2 = "car2";
		public static string Car_car3 = "car3";
		public static string Car_car4 = "car4";
		public static string Car_car5 = "car5";
		public static string Car_car6 = "car6";
		public static string Car_car7 = "car7";
		public static string Car_car8 = "car8";
		/// <summary>
		/// There are six trashmaster keys. Only trashmaster1 has paint item keys in this class, and
		/// no trashmaster has wheel item keys.
		/// </summary>
		public static string Trashmaster_trashmaster1 = "trashmaster1";
		public static string Trashmaster_trashmaster2 = "trashmaster2";
		public static string Trashmaster_trashmaster3 = "trashmaster3";
		public static string Trashmaster_trashmaster4 = "trashmaster4";
		public static string Trashmaster_trashmaster5 = "trashmaster5";
		public static string Trashmaster_trashmaster6 = "trashmaster6";
		/// <summary>
		/// A paint item key joins a car key, "_Paint" and a number from 1 to 5, giving five per
		/// car. Paint keys for car1 to car6 come here, and those for car7 and car8 come later,
		/// after the trashmaster paint block.
		/// </summary>
		public static string Item_car1_Paint1 = "car1_Paint1";
		public static string Item_car1_Paint2 = "car1_Paint2";
		public static string Item_car1_Paint3 = "car1_Paint3";
		public static string Item_car1_Paint4 = "car1_Paint4";
		public static string Item_car1_Paint5 = "car1_Paint5";
		public static string Item_car2_Paint1 = "car2_Paint1";
		public static string Item_car2_Paint2 = "car2_Paint2";
		public static string Item_car2_Paint3 = "car2_Paint3";
		public static string Item_car2_Paint4 = "car2_Paint4";
		public static string Item_car2_Paint5 = "car2_Paint5";
		public static string Item_car3_Paint1 = "car3_Paint1";
		public static string Item_car3_Paint2 = "car3_Paint2";
		public static string Item_car3_Paint3 = "car3_Paint3";
		public static string Item_car3_Paint4 = "car3_Paint4";
		public static string Item_car3_Paint5 = "car3_Paint5";
		public static string Item_car4_Paint1 = "car4_Paint1";
		public static string Item_car4_Paint2 = "car4_Paint2";
		public static string Item_car4_Paint3 = "car4_Paint3";
		public static string Item_car4_Paint4 = "car4_Paint4";
		public static string Item_car4_Paint5 = "car4_Paint5";
		public static string Item_car5_Paint1 = "car5_Paint1";
		public static string Item_car5_Paint2 = "car5_Paint2";
		public static string Item_car5_Paint3 = "car5_Paint3";
		public static string Item_car5_Paint4 = "car5_Paint4";
		public static string Item_car5_Paint5 = "car5_Paint5";
		public static string Item_car6_Paint1 = "car6_Paint1";
		public static string Item_car6_Paint2 = "car6_Paint2";
		public static string Item_car6_Paint3 = "car6_Paint3";
		public static string Item_car6_Paint4 = "car6_Paint4";
		public static string Item_car6_Paint5 = "car6_Paint5";
		/// <summary>
		/// Wheel item keys follow the same pattern with "_Wheel", five per car. Removing the Item_
		/// prefix from a field name gives its value, as Item_car2_Wheel4 holds "car2_Wheel4".
		/// </summary>
		public static string Item_car1_Wheel1 = "car1_Wheel1";
		public static string Item_car1_Wheel2 = "car1_Wheel2";
		public static string Item_car1_Wheel3 = "car1_Wheel3";
		public static string Item_car1_Wheel4 = "car1_Wheel4";
		public static string Item_car1_Wheel5 = "car1_Wheel5";
		public static string Item_car2_Wheel1 = "car2_Wheel1";
		public static string Item_car2_Wheel2 = "car2_Wheel2";
		public static string Item_car2_Wheel3 = "car2_Wheel3";
		public static string Item_car2_Wheel4 = "car2_Wheel4";
		public static string Item_car2_Wheel5 = "car2_Wheel5";
		public static string Item_car3_Wheel1 = "car3_Wheel1";
		public static string Item_car3_Wheel2 = "car3_Wheel2";
		public static string Item_car3_Wheel3 = "car3_Wheel3";
		public static string Item_car3_Wheel4 = "car3_Wheel4";
		public static string Item_car3_Wheel5 = "car3_Wheel5";
		public static string Item_car4_Wheel1 = "car4_Wheel1";
		public static string Item_car4_Wheel2 = "car4_Wheel2";
		public static string Item_car4_Wheel3 = "car4_Wheel3";
		public static string Item_car4_Wheel4 = "car4_Wheel4";
		public static string Item_car4_Wheel5 = "car4_Wheel5";
		public static string Item_car5_Wheel1 = "car5_Wheel1";
		public static string Item_car5_Wheel2 = "car5_Wheel2";
		public static string Item_car5_Wheel3 = "car5_Wheel3";
		public static string Item_car5_Wheel4 = "car5_Wheel4";
		public static string Item_car5_Wheel5 = "car5_Wheel5";
		public static string Item_car6_Wheel1 = "car6_Wheel1";
		public static string Item_car6_Wheel2 = "car6_Wheel2";
		public static string Item_car6_Wheel3 = "car6_Wheel3";
		public static string Item_car6_Wheel4 = "car6_Wheel4";
		public static string Item_car6_Wheel5 = "car6_Wheel5";
		/// <summary>
		/// This is the only trashmaster paint block, five keys built on "trashmaster1".
		/// </summary>
		public static string Item_trashmaster1_Paint1 = "trashmaster1_Paint1";
		public static string Item_trashmaster1_Paint2 = "trashmaster1_Paint2";
		public static string Item_trashmaster1_Paint3 = "trashmaster1_Paint3";
		public static string Item_trashmaster1_Paint4 = "trashmaster1_Paint4";
		public static string Item_trashmaster1_Paint5 = "trashmaster1_Paint5";
		/// <summary>
		/// These are the paint keys for car7 and car8. Code reads each key through its field name,
		/// so where a field sits in the class does not change its key.
		/// </summary>
		public static string Item_car7_Paint1 = "car7_Paint1";
		public static string Item_car7_Paint2 = "car7_Paint2";
		public static string Item_car7_Paint3 = "car7_Paint3";
		public static string Item_car7_Paint4 = "car7_Paint4";
		public static string Item_car7_Paint5 = "car7_Paint5";
		public static string Item_car8_Paint1 = "car8_Paint1";
		public static string Item_car8_Paint2 = "car8_Paint2";
		public static string Item_car8_Paint3 = "car8_Paint3";
		public static string Item_car8_Paint4 = "car8_Paint4";
		public static string Item_car8_Paint5 = "car8_Paint5";
		/// <summary>
		/// These are the wheel keys for car7 and car8, five each, matching the wheel blocks of the
		/// other cars.
		/// </summary>
		public static string Item_car7_Wheel1 = "car7_Wheel1";
		public static string Item_car7_Wheel2 = "car7_Wheel2";
		public static string Item_car7_Wheel3 = "car7_Wheel3";
		public static string Item_car7_Wheel4 = "car7_Wheel4";
		public static string Item_car7_Wheel5 = "car7_Wheel5";
		public static string Item_car8_Wheel1 = "car8_Wheel1";
		public static string Item_car8_Wheel2 = "car8_Wheel2";
		public static string Item_car8_Wheel3 = "car8_Wheel3";
		public static string Item_car8_Wheel4 = "car8_Wheel4";
		public static string Item_car8_Wheel5 = "car8_Wheel5";
		/// <summary>
		/// There are five shop pack keys, and each has a matching "packNUnlock" entry among the
		/// unlock keys below.
		/// </summary>
		public static string Shop_pack1 = "pack1";
		public static string Shop_pack2 = "pack2";
		public static string Shop_pack3 = "pack3";
		public static string Shop_pack4 = "pack4";
		public static string Shop_pack5 = "pack5";
		/// <summary>
		/// There are four scene keys, which pair with scene1Unlock to scene4Unlock.
		/// </summary>
		public static string Scene_scene1 = "scene1";
		public static string Scene_scene2 = "scene2";
		public static string Scene_scene3 = "scene3";
		public static string Scene_scene4 = "scene4";
		/// <summary>
		/// This is the only key in its category, and its field name repeats the key on both sides
		/// of the underscore.
		/// </summary>
		public static string UserData_UserData = "UserData";
		/// <summary>
		/// An unlock key adds "Unlock" straight after the key it belongs to, with no separator, so
		/// "scene1" gives "scene1Unlock". These keys differ from the item keys, which use an
		/// underscore.
		/// </summary>
		public static string UnLockItem_scene1Unlock = "scene1Unlock";
		public static string UnLockItem_scene2Unlock = "scene2Unlock";
		public static string UnLockItem_scene3Unlock = "scene3Unlock";
		public static string UnLockItem_scene4Unlock = "scene4Unlock";
		public static string UnLockItem_pack1Unlock = "pack1Unlock";
		public static string UnLockItem_pack2Unlock = "pack2Unlock";
		public static string UnLockItem_pack3Unlock = "pack3Unlock";
		public static string UnLockItem_pack4Unlock = "pack4Unlock";
		public static string UnLockItem_pack5Unlock = "pack5Unlock";
		public static string UnLockItem_car1Unlock = "car1Unlock";
		public static string UnLockItem_car2Unlock = "car2Unlock";
		public static string UnLockItem_car3Unlock = "car3Unlock";
		public static string UnLockItem_car4Unlock = "car4Unlock";
		public static string UnLockItem_car5Unlock = "car5Unlock";
		public static string UnLockItem_car6Unlock = "car6Unlock";
		/// <summary>
		/// This key, carWheelUnlock and trashmasterPaintUnlock are not built from a numbered key.
		/// Each joins a vehicle group with a part type.
		/// </summary>
		public static string UnLockItem_carPaintUnlock = "carPaintUnlock";
		public static string UnLockItem_carWheelUnlock = "carWheelUnlock";
		public static string UnLockItem_trashmaster1Unlock = "trashmaster1Unlock";
		public static string UnLockItem_trashmaster2Unlock = "trashmaster2Unlock";
		public static string UnLockItem_trashmaster3Unlock = "trashmaster3Unlock";
		public static string UnLockItem_trashmaster4Unlock = "trashmaster4Unlock";
		public static string UnLockItem_trashmaster5Unlock = "trashmaster5Unlock";
		public static string UnLockItem_trashmaster6Unlock = "trashmaster6Unlock";
		public static string UnLockItem_trashmasterPaintUnlock = "trashmasterPaintUnlock";
		/// <summary>
		/// The car7 and car8 unlock keys follow the trashmaster ones, so unlock keys exist for all
		/// eight cars.
		/// </summary>
		public static string UnLockItem_car7Unlock = "car7Unlock";
		public static string UnLockItem_car8Unlock = "car8Unlock";
		/// <summary>
		/// There are seven unlock type values. Three of them join two other types in one string,
		/// such as "CoinAndAd", so code that compares against "Coin" by equality will not match
		/// "CoinAndAd".
		/// </summary>
		public static string UnlockType_Coin = "Coin";
		public static string UnlockType_Dollar = "Dollar";
		public static string UnlockType_WatchAd = "WatchAd";
		public static string UnlockType_CoinAndDollar = "CoinAndDollar";
		public static string UnlockType_CoinAndAd = "CoinAndAd";
		public static string UnlockType_AdAndDollar = "AdAndDollar";
		public static string UnlockType_Gift = "Gift";
		/// <summary>
		/// There are six item type values. Like the keys, they are compared as exact strings, and
		/// ordinal string equality in .NET is case-sensitive, so "Paint" does not equal "paint".
		/// </summary>
		public static string ItemType_Vehicle = "Vehicle";
		public static string ItemType_Wheel = "Wheel";
		public static string ItemType_Paint = "Paint";
		public static string ItemType_Scene = "Scene";
		public static string ItemType_CashPack = "CashPack";
		public static string ItemType_Trashmaster = "Trashmaster";
    }
}
