/*
 * Bomb unit built on TamaBase. When next_attack_time is reached it starts the attack animation and
 * moves the time on by attack_spped. The shot itself fires on the first fixed step after
 * SetAttackFlg raises attack_flg, spawning pf_attack at attack_pos, turned by unit_true_deg and
 * tagged with attack_set_tag.
 */
using UnityEngine;

public class Tama_Bomb : TamaBase {

	public GameObject pf_attack;
	public string se_que_name;

	protected Transform attack_position;
	protected GameObject attack_object;

	// Use this for initialization
	protected override void Awake () {
		
		base.Awake();
		attack_position = t.Find("attack_pos");

	}
	
	protected override void TamaFixedUpdate () {
		
		if(attack_flg){
			ADX2SoundManager.instance.PlaySe(se_que_name);
			attack_flg = false;

			attack_object = (GameObject)Instantiate(pf_attack,attack_position.position,Quaternion.Euler(new Vector3(0,0,unit_true_deg)));
			attack_object.tag = attack_set_tag;	
			
		}else{
			if(Time.time >= next_attack_time)
			{
				next_attack_time += attack_spped;
				tamaAnim.SetTrigger("attack");
			}
		}

	}

	public virtual void SetAttackFlg() {

		attack_flg = true;

	}
}
