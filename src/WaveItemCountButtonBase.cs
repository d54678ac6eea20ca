/*
 * Plus or minus button on a wave list entry: a press changes the target WaveItem's count by
 * button_value once, and holding it for more than one second repeats the change on every fixed
 * update until release.
 */
using UnityEngine;

public class WaveItemCountButtonBase : MonoBehaviour {
private Animator anim;
	
	private Wave sceneManager;
	
	private WaveItem itemScript;
	
	public int button_value;
	public GameObject target_menu;
	
	private bool longpressFlg;
	private float longPressTime;
	
	void Awake () {
		anim = GetComponent<Animator>();
		
		sceneManager = GameObject.Find("SceneManager").GetComponent<Wave>();
		
		itemScript = target_menu.GetComponent<WaveItem>();
	}
	
	public void OnPress(bool isPressed){
		if (ApplicationManager.instance.SceneChangeStartFlg) return;
		
		// Pause blocks only new presses, so a release still ends an auto-repeat that started
		// before pausing.
		if (isPressed && sceneManager.paused_flg) return;
		
		if (isPressed) {
			ADX2SoundManager.instance.PlaySe("SE_OK");
			anim.SetTrigger("push");
			
			// システム処理
			itemScript.ChangeCount(button_value);
			
			longpressFlg = true;
			longPressTime = Time.time;
		}
		else {
			anim.SetTrigger("release");
			longpressFlg = false;
		}
	}
	
	void FixedUpdate(){
		if (longpressFlg) {
			if (Time.time-longPressTime > 1.0f) {
				ADX2SoundManager.instance.PlaySe("SE_OK");
				// システム処理
				itemScript.ChangeCount(button_value);
			}
		}
	}
	
	public void AnimeReleaseEnd () {
		if (ApplicationManager.instance.SceneChangeStartFlg) return;
	}
}
