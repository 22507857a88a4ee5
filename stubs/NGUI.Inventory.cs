// Stand-in for NGUI's inventory example classes (InvDatabase, InvBaseItem, InvGameItem,
// InvEquipment) that EquipItems and EquipRandomItem use. Equipping prints the item worn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Head, Hands, Feet }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	/// <summary>Twelve grades, worst to best.</summary>
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem( int id, InvBaseItem baseItem )
	{
		this.id = id;
		this.baseItem = baseItem;
	}

	public int id { get; }
	public InvBaseItem baseItem { get; }
	public string name { get { return quality + " " + baseItem.name; } }
}

/// <summary>
/// A scene's item database; list holds those of the running scene.
/// </summary>
public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list
	{
		get { return Engine.Active<InvDatabase>().ToArray(); }
	}

	public static InvBaseItem FindByID( int id )
	{
		return list.SelectMany( db => db.items ).FirstOrDefault( item => item.id == id );
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> slots = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	/// <summary>
	/// Puts the item in its slot and returns the one it replaces.
	/// </summary>
	public InvGameItem Equip( InvGameItem item )
	{
		InvBaseItem.Slot slot = item.baseItem.slot;
		slots.TryGetValue( slot, out InvGameItem previous );
		slots[ slot ] = item;
		Console.WriteLine( "[equip] " + name + " wears " + item.name + " (level " + item.itemLevel + ") on " + slot );
		return previous;
	}
}
