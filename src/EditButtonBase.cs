/*
 * Handles the edit scene's buttons, choosing the behaviour by the button_id string. A press claims
 * ApplicationManager.instance.NowProcessButton as a shared lock, plays a sound, starts the push
 * animation and switches tabs at once for the tab ids. A release animates only if this button
 * holds the lock. AnimeReleaseEnd frees the lock and runs the menu, help, save or scene-change
 * action.
 */
using UnityEngine;


public class EditButtonBase : MonoBehaviour {

	public string button_id = string.Empty;
	
	private Animator anim;
	private Edit sceneManager;
	public bool pause_flg;
	public GameObject target_menu;
	
	void Awake (){

		anim = GetComponent<Animator>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<Edit>();
		
	}
	
	public void OnPress(bool isPressed) {
		
		if(ApplicationManager.instance.SceneChangeStartFlg){
			return;
		}
		
		// Buttons with pause_flg set skip this check, so they still respond while the edit scene
		// reports paused_flg.
		if(!pause_flg){
			if(sceneManager.paused_flg){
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
			
			switch (button_id) {
			case "TabUnit":
				sceneManager.UnitsMenu.SetActive(true);
				sceneManager.ItemsMenu.SetActive(false);
				sceneManager.EnemysMenu.SetActive(false);
				break;
			case "TabItem":
				sceneManager.UnitsMenu.SetActive(false);
				sceneManager.ItemsMenu.SetActive(true);
				sceneManager.EnemysMenu.SetActive(false);
				break;
			case "TabEnemy":
				sceneManager.UnitsMenu.SetActive(false);
				sceneManager.ItemsMenu.SetActive(false);
				sceneManager.EnemysMenu.SetActive(true);
				break;
			}
		}else{
			// Only the button that took the lock plays its release, so a release on any other
			// button does nothing.
			if(ApplicationManager.instance.NowProcessButton== this.gameObject){
				anim.SetTrigger("release");
			}
		}
		
	}

	public void AnimeReleaseEnd() {
		
		if(ApplicationManager.instance.SceneChangeStartFlg){
			return;
		}
		
		ApplicationManager.instance.NowProcessButton= null;
		
		switch (button_id) {
			case "MenuOpen":
				sceneManager.SetMenu(target_menu,true);
				break;
			case "MenuClose":
				sceneManager.SetMenu(target_menu,false);
				break;
			case "UnitHelpClose":
				sceneManager.SetUnitHelp(false,null);
				break;
			// Saves first and then goes to Title, while CancelOK goes to Title without saving.
			case "SaveOK":
				sceneManager.UnitSave();
				ApplicationManager.instance.SceneChange("Title");					
				break;
			case "CancelOK":
				ApplicationManager.instance.SceneChange("Title");					
				break;
			}


	}

}
