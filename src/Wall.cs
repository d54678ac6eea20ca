/*
 * Placeable wall that loses HP on trigger contact. During placement it sits on layer 20 at 30%
 * alpha. SetComplete makes it opaque, moves it to layer 10 and sets overlapping units to
 * ground_check_mode 2. Each trigger enter or stay costs one HP and steps the damage animation. At
 * 0 HP it plays delete, returns to layer 20 and sets units on top to ground_check_mode 1.
 */
using UnityEngine;

public class Wall : MonoBehaviour {
	
	public int HP;
	public int se_flg;

	protected int HP_MAX;
	protected int tama_layer_mask;
	
	protected Transform t;
	protected Animator anim;
	protected Battle sceneManager;

	// Use this for initialization
	protected virtual void Awake () {

		t = transform;
		anim = GetComponent<Animator>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<Battle>();
		tama_layer_mask = 1 << LayerMask.NameToLayer ("Unit");
		SetSpriteAlpha(0.3f);
		gameObject.layer = 20;
		// HP_MAX keeps the starting HP so that the damage stage can be taken as a ratio.
		HP_MAX = this.HP;

	}
	
	// Use this for initialization
	protected virtual void Start () {
		
	}
	
	// Update is called once per frame
	protected virtual void Update () {

		// 配置中
		if(gameObject.layer == 20){
			return;
		}
		

	}
	
	protected virtual void FixedUpdate() {
		
	}
	
	protected virtual void Damaged(){
		
		// Once HP reaches 0 the wall goes to layer 20, but trigger callbacks can still arrive;
		// this guard ignores them.
		if(this.HP <= 0){
			return;
		}
		
		anim.SetTrigger("hit");
		this.HP -= 1;
		
		// For example, HP_MAX 10 at HP 3 gives 0.3, which is not at most 0.2 but is at most 0.4,
		// so damage3 plays. With a small HP_MAX some stages never play.
		float per = (float)HP/HP_MAX;
		
		if(this.HP == 0){
			anim.SetTrigger("delete");
			gameObject.layer = 20;
			
			if(se_flg == 2){
				ADX2SoundManager.instance.PlaySe("SE_GRASS");
			}
			
			// The box spans from 0.3 to 0.4 above the centre, a thin strip across the top of the
			// wall.
			Collider2D[] rets = Physics2D.OverlapAreaAll(
				new Vector2(t.position.x-0.4f,t.position.y+0.3f),
				new Vector2(t.position.x+0.4f,t.position.y+0.4f),tama_layer_mask);
			
			foreach (Collider2D col in rets) {
				// 子どものコリダーも判定しているためnullが出る
				if(col.gameObject.GetComponent<TamaBase>() == null){
					Debug.Log(col.gameObject.name);
				}else{
					col.gameObject.GetComponent<TamaBase>().ground_check_mode = 1;
				}
			}
			
		}
		else if(per <= 0.2f){
			anim.SetTrigger("damage4");
		}
		else if(per <= 0.4f){
			anim.SetTrigger("damage3");
		}
		else if(per <= 0.6f){
			anim.SetTrigger("damage2");
		}
		else if(per <= 0.8f){
			anim.SetTrigger("damage1");
		}
		
		
		if(se_flg == 1){
			ADX2SoundManager.instance.PlaySe("SE_METAL");
		}
		
	}
	
	protected virtual void OnTriggerEnter2D(Collider2D col){
		Damaged();
	}
	
	protected virtual void OnTriggerStay2D(Collider2D col){
		// A collider that stays in contact costs one HP on every stay callback.
		Damaged();
	}
	
	public virtual void SetSpriteOrder(int spriteOrderAdjust) {
		
		SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>(true);
		foreach (SpriteRenderer rend in renderers) {
			// Keeps the last digit of each order and adds the offset, so 23 with an adjust of 40
			// becomes 43. Repeated calls keep the inner ordering.
			rend.sortingOrder = rend.sortingOrder % 10 + spriteOrderAdjust;
		}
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
		
		// This box covers the full 0.8 by 0.8 square around the wall.
		Collider2D[] rets = Physics2D.OverlapAreaAll(
			new Vector2(t.position.x-0.4f,t.position.y-0.4f),
			new Vector2(t.position.x+0.4f,t.position.y+0.4f),tama_layer_mask);
		
		foreach (Collider2D col in rets) {
			TamaBase tama = col.gameObject.GetComponent<TamaBase>();
			if(tama != null){
				tama.ground_check_mode = 2;
			}
		}
		
	}
	
	public virtual void DestroyMe() {
		// 取り残しの発生するバグ対策
		tag = "Ringout";
		sceneManager.UnitCountDisp();
		Destroy(gameObject);
	}
}
