/*
 * Holds thirty-seven process-wide string-to-int dictionaries as static fields, so every caller
 * reads the same maps. The class declares no instance members, so creating an instance gives no
 * access to the tables. Each field is null until something assigns it, so any reader depends on
 * that assignment having run first. Dictionary allows concurrent reads but not a write during
 * other access, so a table must be fully filled before other threads use it. Reading an absent key
 * through the indexer throws KeyNotFoundException, while TryGetValue returns false instead.
 */
using System.Collections.Generic;
using System.Data.SQLite;

internal sealed class LookupTables {
	internal static Dictionary<string, int> Table01;
	internal static Dictionary<string, int> Table02;
	internal static Dictionary<string, int> Table03;
	internal static Dictionary<string, int> Table04;
	internal static Dictionary<string, int> Table05;
	internal static Dictionary<string, int> Table06;
	internal static Dictionary<string, int> Table07;
	internal static Dictionary<string, int> Table08;
	internal static Dictionary<string, int> Table09;
	internal static Dictionary<string, int> Table10;
	internal static Dictionary<string, int> Table11;
	internal static Dictionary<string, int> Table12;
	internal static Dictionary<string, int> Table13;
	internal static Dictionary<string, int> Table14;
	internal static Dictionary<string, int> Table15;
	internal static Dictionary<string, int> Table16;
	internal static Dictionary<string, int> Table17;
	internal static Dictionary<string, int> Table18;
	internal static Dictionary<string, int> Table19;
	internal static Dictionary<string, int> Table20;
	internal static Dictionary<string, int> Table21;
	internal static Dictionary<string, int> Table22;
	internal static Dictionary<string, int> Table23;
	internal static Dictionary<string, int> Table24;
	internal static Dictionary<string, int> Table25;
	internal static Dictionary<string, int> Table26;
	internal static Dictionary<string, int> Table27;
	internal static Dictionary<string, int> Table28;
	internal static Dictionary<string, int> Table29;
	internal static Dictionary<string, int> Table30;
	internal static Dictionary<string, int> Table31;
	internal static Dictionary<string, int> Table32;
	internal static Dictionary<string, int> Table33;
	internal static Dictionary<string, int> Table34;
	internal static Dictionary<string, int> Table35;
	internal static Dictionary<string, int> Table36;
	internal static Dictionary<string, int> Table37;
}
