/*
 * Melee unit. Each time next_attack_time is reached it triggers the attack animation and sound and
 * schedules the next attack attack_spped later, and spawns nothing.
 */
using UnityEngine;

public class Tama_Ken : TamaBase {
	
	public string se_que_name;	
	
	// Use this for initialization
	protected override void Awake () {
		
		base.Awake();
		
	}

	protected override void TamaFixedUpdate () {
		
		if(Time.time >= next_attack_time)
		{
			next_attack_time += attack_spped;
			tamaAnim.SetTrigger("attack");
			ADX2SoundManager.instance.PlaySe(se_que_name);
		}

	}

}
