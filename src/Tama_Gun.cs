/*
 * Gun unit that fires in bursts. Each shot spawns pf_attack at attack_pos and plays its sound.
 * Shots within a burst are attack_repeat_time apart, and the gap after the last shot of a burst is
 * attack_spped.
 */
using UnityEngine;

public class Tama_Gun : TamaBase {

	public GameObject pf_attack;
	public int total_attack_cnt;
	public float attack_repeat_time;
	public string se_que_name;

	protected Transform attack_position;
	protected int attack_cnt;
	protected GameObject attack_object;

	// Use this for initialization
	protected override void Awake () {
		
		base.Awake();
		attack_position = t.Find("attack_pos");

	}
	
	protected override void TamaFixedUpdate () {
		
		if(Time.time >= next_attack_time)
		{
			tamaAnim.SetTrigger("attack");
			
			ADX2SoundManager.instance.PlaySe(se_que_name);
			attack_object = (GameObject)Instantiate(pf_attack,attack_position.position,Quaternion.Euler(new Vector3(0,0,unit_true_deg)));
			attack_object.tag = attack_set_tag;
			attack_cnt += 1;
			
			
			// With total_attack_cnt 3, shots fire at t, t+repeat and t+2·repeat, then the next
			// burst waits attack_spped.
			if(attack_cnt >= total_attack_cnt){
				next_attack_time += attack_spped;
				attack_cnt = 0;
			}else{
				next_attack_time += attack_repeat_time;
			}
		}

	}

	protected override void Damaged(){
		
		base.Damaged();

		// Damage during a burst sets the count to the burst size, so the next shot that fires ends
		// the burst and is followed by the attack_spped gap.
		if(attack_cnt > 0){			
				attack_cnt = total_attack_cnt;
		}
		
	}

}
