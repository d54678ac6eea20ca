/*
 * Shotgun unit. next_attack_time paces the attack animation, and after SetAttackFlg raises
 * attack_flg the next fixed step fires a five-bullet spread.
 */
using UnityEngine;

public class Tama_San : TamaBase {
	
	public GameObject pf_attack;
	
	protected Transform attack_position;
	protected int attack_cnt;
	protected GameObject attack_object;

	// Use this for initialization
	protected override void Awake () {
		
		base.Awake();
		attack_position = t.Find("attack_pos").gameObject.transform;

	}
	
	protected override void TamaFixedUpdate () {
		
		if(attack_flg){
			
			ADX2SoundManager.instance.PlaySe("SE_SHOTGUN");
			attack_flg = false;
			
			// 攻撃処理
			int tmpDeg = unit_true_deg - 30;
			// The spread covers 60 degrees in 15-degree steps. For example, unit_true_deg 90 gives
			// bullets at 60, 75, 90, 105 and 120.
			for(int i=0; i < 5; i++){
				attack_object = (GameObject)Instantiate(pf_attack,attack_position.position,Quaternion.Euler(new Vector3(0,0,tmpDeg)));
				attack_object.tag = attack_set_tag;
				tmpDeg += 15;
			}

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
