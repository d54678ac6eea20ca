/*
 * Provides the base for placeable units. Awake makes a unit semi-transparent and puts it on layer
 * 20, where Update and FixedUpdate skip it. SetComplete makes it opaque, moves it to layer 10,
 * tags it Unit and schedules its first attack. Subclasses act through TamaUpdate and
 * TamaFixedUpdate. Each trigger contact costs one HP, and at 0 HP the unit returns to layer 20 and
 * plays delete. DestroyMe retags it Ringout before asking Battle to recount.
 */
using UnityEngine;

/// <summary>
/// Base of the placeable units. Like Wall, layer 20 means it is being placed or is down and takes
/// part in nothing; SetComplete moves it to layer 10 and starts the attack timer.
/// </summary>
public class TamaBase : MonoBehaviour {

	public int HP;
	public float attack_spped;
	public int ground_check_mode;
	public int unit_true_deg;

	protected Transform t;
	protected Animator tamaAnim;
	protected Battle sceneManager;
	protected bool attack_flg;
	protected float next_attack_time;
	protected string attack_set_tag = "UnitAttack";
	protected bool clear_flg;
	protected bool set_deg_flg;
	protected int item_id = -1;

	protected virtual void Awake () {

		t = transform;
		tamaAnim = GetComponent<Animator>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<Battle>();
		SetSpriteAlpha(0.3f);
		gameObject.layer = 20;

	}

	void Update () {

		// 配置中
		if(gameObject.layer == 20){
			return;
		}
		// The scene's clear flag is copied every frame for TamaUpdate to read.
		clear_flg = sceneManager.clear_flg;
		TamaUpdate();
		// Damaged sets this during the physics callbacks, so a hit is seen by one TamaUpdate and
		// then cleared.
		set_deg_flg = false;

	}

	void FixedUpdate () {

		if(gameObject.layer == 20){
			return;
		}
		// Its wall is gone: it drops to the ground line.
		if(ground_check_mode == 1){
			// The unit falls at 3 units per second and stops exactly on the ground line, which
			// also ends the fall mode.
			float y = t.position.y - 3f * Time.fixedDeltaTime;
			if(y <= sceneManager.ground_y){
				y = sceneManager.ground_y;
				ground_check_mode = 0;
			}
			t.position = new Vector3(t.position.x,y,t.position.z);
		}
		TamaFixedUpdate();

	}

	protected virtual void TamaUpdate () {

	}

	protected virtual void TamaFixedUpdate () {

	}

	protected virtual void Damaged () {

		if(this.HP <= 0){
			return;
		}
		tamaAnim.SetTrigger("hit");
		this.HP -= 1;
		set_deg_flg = true;
		if(this.HP == 0){
			gameObject.layer = 20;
			tamaAnim.SetTrigger("delete");
		}

	}

	protected virtual void OnTriggerEnter2D(Collider2D col){
		// Any trigger, entering or staying, costs 1 HP per physics step. HP 100 lasts about 2 s of
		// steady contact at a 0.02 s step.
		Damaged();
	}

	protected virtual void OnTriggerStay2D(Collider2D col){
		Damaged();
	}

	protected virtual void SetSpriteAlpha(float alpha) {
		SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer rend in renderers) {
			rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,alpha);
		}
	}

	public virtual void SetComplete() {

		SetSpriteAlpha(1f);
		gameObject.layer = 10;
		tag = "Unit";
		// The first attack is due attack_spped seconds after placement.
		next_attack_time = Time.time + attack_spped;

	}

	public virtual void SetItem(int itemID) {

		item_id = itemID;
		// HP 100 at rate 1.5 becomes 150. Battle calls this before SetComplete.
		HP = (int)Mathf.Round(HP * ApplicationManager.instance.ListItemData[itemID].PriceRate);

	}

	public virtual void DestroyMe() {
		tag = "Ringout";
		sceneManager.UnitCountDisp();
		Destroy(gameObject);
	}
}
