/*
 * Shield unit that, after the base completion step, moves its shield_hits child onto layer 9.
 */
using UnityEngine;

public class Tama_Tate : TamaBase {

	public override void SetComplete() {
		
		base.SetComplete();
		
		Transform tmpShield = t.Find("shield_hits");
		tmpShield.gameObject.layer = 9;
	}
}
