/*
 * Battle button that opens the quit menu. A press plays a sound and the push animation, and the
 * release animates and calls SetQuitMenu(true). Both are ignored while the battle is paused or
 * over.
 */
using UnityEngine;

public class GameQuitButton : MonoBehaviour {
	
	private Animator anim;
	private Battle sceneManager;
	private UI2DSprite uiBG;
	private UILabel uiLable;

	void Awake (){
		
		anim = GetComponent<Animator>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<Battle>();
	}

	public void ButtonOnPress ()
	{

		if(sceneManager.paused_flg || sceneManager.game_over_flg){
			return;
		}

		ADX2SoundManager.instance.PlaySe("SE_OK");
		anim.SetTrigger("push");		
	}
	
	public void ButtonOnRelease () {
		
		if(sceneManager.paused_flg || sceneManager.game_over_flg){
			return;
		}

		anim.SetTrigger("release");
		
		sceneManager.SetQuitMenu(true);

	}

	public void AnimeReleaseEnd() {
		
		
	}

}
