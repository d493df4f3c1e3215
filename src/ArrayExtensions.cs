/*
 * Extension helpers that pick a random array element or look up customize items and skins by ID,
 * falling back to the first entry when the ID is absent.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;



public static class ArrayExtensions
{
	
	
	
	
	#region Array
	
	/// <summary>
	/// Random element in array.
	/// Example: colors = { "red", "green", "blue" }.RandomElement();
	/// </summary>
	public static T RandomElement<T>(this T[] t) {
		// Integer Range excludes its max, so every index is possible; an empty array throws.
		return t[Random.Range(0, t.Length)];
	}
	
	/// <summary>
	/// Random element in array, picked from the index range [min, max).
	/// </summary>
	public static T RandomElement<T>(this T[] t, int min, int max) {
		// max is excluded, and neither bound is checked against the array's length.
		return t[Random.Range(min, max)];
	}
	#endregion
	
	
	#region List
	
	//CustomizeController.CustomizeItem
	public static CustomizeController.CustomizeItem FindID(this List<CustomizeController.CustomizeItem> l, int id)
	{
		// Duplicate IDs resolve to the first match; a missing ID returns l[0], and an empty list
		// throws.
		CustomizeController.CustomizeItem item = l.Find(cw => cw.ID == id);
		if(item == null)
		{
			item = l[0];
		}
		return item;
	}
	
	public static int FindIDIndex(this List<CustomizeController.CustomizeItem> l, int id)
	{
		// A missing ID gives 0, the same entry FindID falls back to.
		int index = l.FindIndex(cw => cw.ID == id);
		if(index < 0)
		{
			index = 0;
		}
		return index;
	}
	
	//CustomizeController.CustomizeSkin
	public static CustomizeController.CustomizeSkin FindID(this List<CustomizeController.CustomizeSkin> l, int id)
	{
		CustomizeController.CustomizeSkin item = l.Find(cw => cw.ID == id);
		if(item == null)
		{
			item = l[0];
		}
		return item;
	}
	
	public static int FindIDIndex( this List<CustomizeController.CustomizeSkin> l, int id )
	{
		int index = l.FindIndex(cw => cw.ID == id);
		if(index < 0)
		{
			index = 0;
		}
		return index;
	}
	
	
	
	#endregion
}
