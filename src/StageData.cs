using UnityEngine;

/// <summary>
/// One stage event: EventTime seconds after the one before; EventID -3 is a new wave, -6 the end,
/// 0 or more an enemy index with EventSubID1 its count.
/// </summary>
public class StageData {
	
	public float EventTime;
	public int EventID;
	public int EventSubID1;
}
