using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sample script showing how easy it is to use inventory system in NGUI.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		List<InvBaseItem> items = InvDatabase.list[0].items;
		// Only the first database is used. An empty item list ends the click with nothing
		// equipped.
		if (items.Count == 0) return;

		int qualityCount = 12;
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];
		InvGameItem item = new InvGameItem(index, baseItem);
		// As in EquipItems, quality is 0 to 11.
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
