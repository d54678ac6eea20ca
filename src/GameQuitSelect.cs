/*
 * Yes/No choice inside the battle quit menu. Press and release only animate, and both are skipped
 * once a scene change has started. AnimeReleaseEnd then changes to Title when yes_flg is set, or
 * closes the quit menu otherwise.
 */
using UnityEngine;

public class GameQuitSelect : MonoBehaviour {

	private Animator anim;
	private Battle sceneManager;
	private Edit sceneManagerEdit;
	private UI2DSprite uiBG;
	private UILabel uiLable;

	public bool yes_flg; 

	void Awake (){
		
		anim = GetComponent<Animator>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<Battle>();
	}
	
	public void ButtonOnPress ()
	{
		
		if(ApplicationManager.instance.SceneChangeStartFlg){
			return;
		}
		
		ADX2SoundManager.instance.PlaySe("SE_OK");
		anim.SetTrigger("push");		
	}

	public void ButtonOnRelease () {
		
		if(ApplicationManager.instance.SceneChangeStartFlg){
			return;
		}

		anim.SetTrigger("release");
		
	}
	
	public void AnimeReleaseEnd() {

		if(yes_flg){
			ApplicationManager.instance.SceneChange("Title");
		}else{
			sceneManager.SetQuitMenu(false);
		}
		
	}
	
}
