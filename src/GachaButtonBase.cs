/*
 * Runs the gacha scene's buttons with the shared NowProcessButton lock. A press claims the lock
 * and animates, and a release animates only for the lock holder. AnimeReleaseEnd clears the lock
 * and dispatches on button_id to start a draw, close the result or return to Title.
 */
using UnityEngine;


public class GachaButtonBase : MonoBehaviour {
	
	public string button_id = string.Empty;
	
	private Animator anim;
	private Gacha sceneManager;
	private UI2DSprite uiBG;
	private UILabel uiLable;
	
	public bool pause_flg;
	
	void Awake (){
		
		anim = GetComponent<Animator>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<Gacha>();
		
	}
	
	public void OnPress(bool isPressed) {
		
		if(ApplicationManager.instance.SceneChangeStartFlg){
			return;
		}
		
		
		// Unless pause_flg is set, input is dropped while the scene is paused or while a draw is
		// running (gacha_now_flg).
		if(!pause_flg){
			if(sceneManager.paused_flg){
				return;
			}

			if(sceneManager.gacha_now_flg){
				return;
			}
		}

		
		if(isPressed){
			// ボタン複数プッシュの制御
			if(ApplicationManager.instance.NowProcessButton!=null)
				return;
			ApplicationManager.instance.NowProcessButton = this.gameObject;

			
			ADX2SoundManager.instance.PlaySe("SE_OK");
			anim.SetTrigger("push");
		}else{
			if(ApplicationManager.instance.NowProcessButton== this.gameObject){
				anim.SetTrigger("release");
			}
		}
		
	}
	
	public void AnimeReleaseEnd() {
		
		ApplicationManager.instance.NowProcessButton= null;
		
		switch (button_id) {
		case "GachaStart":
			sceneManager.GachaStart();
			break;
		case "UnitHelpClose":
			sceneManager.OpenGachaEnd();
			break;
		case "TitleBack":
			ApplicationManager.instance.SceneChange("Title");
			break;
		}
		
		
	}
	
}
