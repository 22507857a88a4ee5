/*
 * Runs once at start. For each listed ID found in InvDatabase, it creates an InvGameItem with a
 * random quality and an item level within the base item's range, then equips it on this object's
 * InvEquipment, adding that component if needed. Unresolved IDs only log a warning, and the
 * component then removes itself.
 */
using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to use inventory system in NGUI.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int qualityCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int iid = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(iid);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(iid, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);

				}
				else
				{
					Debug.LogWarning("Can't resolve the item ID of " + iid);
				}
			}
		}

		Destroy(this);
	}
}
