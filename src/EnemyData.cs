using UnityEngine;

/// <summary>
/// One row of enemy_data, with the prefab loaded from Prefab/Enemy.
/// </summary>
public class EnemyData {
	
	public string PrefabName;
	public string Name;
	public string Caption;
	public GameObject Prefab;
}
