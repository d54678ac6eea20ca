using UnityEngine;

/// <summary>
/// One row of item_data: the item prefab, its name, the rate it puts on price and HP, and its caption.
/// </summary>
public class ItemData {
	
	public string PrefabName;
	public string Name;
	public float PriceRate;
	public string Caption;
}
