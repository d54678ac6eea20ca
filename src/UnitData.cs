using UnityEngine;

/// <summary>
/// One row of unit_data: the unit class (or enemy index) to place, its name, price, menu colour and caption.
/// </summary>
public class UnitData {
	
	public string PrefabName;
	public string Name;
	public int Price;
	public Color MenuColor;
	public string Caption;
}
