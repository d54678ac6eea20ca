/*
 * Beam unit driven by two flags. attack_flg starts the attack animation, at most once per
 * attack_loop_time. attack_continue_flg, raised by SetAttackFlg, keeps a pf_beam object alive and
 * aligned each fixed step. The beam is destroyed and the flags are cleared when next_attack_time
 * is reached, when clear_flg is set, or through SetDammaged when set_deg_flg is seen in Update.
 */
using UnityEngine;

public class Tama_Magic : TamaBase {

	public float attack_loop_time;
	public GameObject pf_beam;
	
	protected bool attack_continue_flg;
	protected GameObject attack_obj;
	protected GameObject attack_position;
	protected float laser_length = 10f;

	// Use this for initialization
	protected override void Awake () {
		
		base.Awake();
		attack_position = t.Find("attack_pos").gameObject;

	}
	
	protected override void TamaUpdate (){

		if(set_deg_flg){
			SetDammaged();
		}
	}
	
	protected override void TamaFixedUpdate () {

		if(attack_continue_flg){
			
			if(!attack_obj){
				// ビーム出力
				attack_obj = (GameObject)Instantiate(pf_beam,attack_position.transform.position,Quaternion.identity);
				attack_obj.tag = attack_set_tag;
			}
			
			// ビームの出力向き
			Vector3 beamDir = new Vector3(Mathf.Cos(unit_true_deg * Mathf.Deg2Rad),Mathf.Sin(unit_true_deg * Mathf.Deg2Rad),1f);

			attack_obj.transform.position = attack_position.transform.position + beamDir * laser_length / 2f;
			// The beam's thickness is picked again between 0.5 and 0.8 on every fixed step.
			attack_obj.transform.localScale = new Vector3(laser_length,Random.Range(0.5f,0.8f),1);
			attack_obj.transform.rotation = Quaternion.Euler(0,0,unit_true_deg);

			if(Time.time >= next_attack_time || clear_flg){
				Destroy(attack_obj);
				attack_flg = false;
				attack_continue_flg = false;
				next_attack_time += attack_spped;
				tamaAnim.SetTrigger("idle");
			}
		}else{
			// 攻撃フラグが立っていない状態で、敵が表示されている場合
			if(!attack_flg){
				if(Time.time >= next_attack_time && !clear_flg){
					next_attack_time += attack_loop_time;
					attack_flg = true;
					tamaAnim.ResetTrigger("idle");
					tamaAnim.ResetTrigger("idle");
					tamaAnim.SetTrigger("attack");
				}
			}
		}
	}
	
	public virtual void SetAttackFlg() {
		
		ADX2SoundManager.instance.PlaySe("SE_BEAM");
		attack_continue_flg = true;

	}

	public virtual void SetDammaged() {
		
		attack_flg = false;
		attack_continue_flg = false;
		// The normal end adds attack_spped to the old time, but this restarts the wait from the
		// current time.
		next_attack_time = Time.time + attack_spped;
		
		if(attack_obj){
			Destroy(attack_obj);
		}

	}
}
