/*
 * Help-screen button with no scene manager of its own. It uses the same NowProcessButton lock as
 * the other button classes, and AnimeReleaseEnd frees the lock and handles the single TitleBack id
 * by changing to the Title scene.
 */
using UnityEngine;


public class HelpButtonBase : MonoBehaviour {
	
	public string button_id = string.Empty;
	
	private Animator anim;
	private UI2DSprite uiBG;
	private UILabel uiLable;

	void Awake (){
		
		anim = GetComponent<Animator>();

	}
	
	public void OnPress(bool isPressed) {
		
		if(ApplicationManager.instance.SceneChangeStartFlg){
			return;
		}
				
		// While another button holds the lock, a press here returns early without sound or
		// animation.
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
		case "TitleBack":
			ApplicationManager.instance.SceneChange("Title");
			break;

		}
		
		
	}
	
}
