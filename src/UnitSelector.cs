/*
 * Pairs a GameObject with a distance, with no behaviour of its own.
 */
using UnityEngine;

public class UnitSelector
{
	public GameObject gameobject { get; set; }

	public float distance { get; set; }
}
