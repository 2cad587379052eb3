/// <summary>
/// Declares a second, internal type named Global in the global namespace, holding untyped
/// Hashtables of names, devices, models, cables, connections and networks. Code inside the brameTec
/// namespace resolves the name Global to brameTec.Global, so this type must be reached as
/// global::Global. None of these fields has an initializer, so each one stays null until it is
/// assigned. Keys and values are stored as object, so reads need casts.
/// </summary>
internal class Global
{
	internal static System.Collections.Hashtable names;
	internal static System.Collections.Hashtable allSwitches;
	internal static System.Collections.Hashtable allHubs;
	internal static System.Collections.Hashtable allUsers;
	internal static System.Collections.Hashtable allProjectors;
	internal static System.Collections.Hashtable allPrinters;
	internal static System.Collections.Hashtable allRouters;
	internal static System.Collections.Hashtable routerModels;
	internal static System.Collections.Hashtable allSwitchModels;
	internal static System.Collections.Hashtable hubModels;
	internal static System.Collections.Hashtable userModels;
	internal static System.Collections.Hashtable pcModels;
	internal static System.Collections.Hashtable projectorModels;
	internal static System.Collections.Hashtable printerModels;
	internal static System.Collections.Hashtable ckModels;
	internal static System.Collections.Hashtable buildings;
	internal static System.Collections.Hashtable foundation;
	internal static System.Collections.Hashtable allCables;
	internal static System.Collections.Hashtable allConnections;
	internal static System.Collections.Hashtable cableModels;
	internal static System.Collections.Hashtable allNetworks;
	internal static System.Collections.Hashtable allSubnets;
	internal static System.Collections.Hashtable allDevices;
}
