using UnityEngine;

/// <summary>
/// Enemy: it moves down at its speed and is stopped for a step by what it touches. SetFriend puts
/// it on the player's side, where it stands still and fights the enemies it touches.
/// </summary>
public class EnemyBase : MonoBehaviour {

	public int HP;
	public float speed;
	public bool friend_flg = false;

	protected Transform t;
	protected Animator anim;
	protected Battle sceneManager;
	protected bool stop_flg;

	protected virtual void Awake () {

		t = transform;
		anim = GetComponent<Animator>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<Battle>();

	}

	protected virtual void FixedUpdate () {

		if(gameObject.layer == 20 || friend_flg){
			return;
		}
		if(stop_flg){
			stop_flg = false;
			return;
		}
		t.position = new Vector3(t.position.x,t.position.y - speed * Time.fixedDeltaTime,t.position.z);
		// 着地したらゲームオーバー
		if(t.position.y <= sceneManager.ground_y){
			sceneManager.SetGameOver();
		}

	}

	public void SetFriend () {

		friend_flg = true;
		tag = "Unit";
		gameObject.layer = 10;

	}

	protected virtual void OnTriggerEnter2D(Collider2D col){
		Hit(col);
	}

	protected virtual void OnTriggerStay2D(Collider2D col){
		Hit(col);
	}

	protected virtual void Hit(Collider2D col){

		EnemyBase other = col.GetComponent<EnemyBase>();
		if(friend_flg){
			if(other != null && !other.friend_flg){
				Damaged();
			}
			return;
		}
		if(col.tag == "UnitAttack" || (other != null && other.friend_flg)){
			Damaged();
		}
		// Units, walls, shields and friends stop it for this step.
		if(col.gameObject.layer == 10 || col.gameObject.layer == 9){
			stop_flg = true;
		}

	}

	protected virtual void Damaged () {

		if(this.HP <= 0){
			return;
		}
		anim.SetTrigger("hit");
		this.HP -= 1;
		if(this.HP == 0){
			gameObject.layer = 20;
			anim.SetTrigger("delete");
		}

	}

	public virtual void DestroyMe() {
		if(friend_flg){
			tag = "Ringout";
			sceneManager.UnitCountDisp();
		}else{
			sceneManager.EnemyDefeated();
		}
		Destroy(gameObject);
	}
}
