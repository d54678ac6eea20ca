/*
 * Toggles the battle's repeatMode flag and shows the state on the button graphics, the same way
 * DirectModeButton does for directMode. Input is ignored while the battle is paused or after game
 * over.
 */
using UnityEngine;

public class RepeatModeButton : MonoBehaviour {
	
	private Animator anim;
	private Battle sceneManager;
	private UI2DSprite uiBG;
	private UILabel uiLable;
	private GameObject selected;
	
	void Awake (){
		
		anim = GetComponent<Animator>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<Battle>();
		uiBG = transform.FindChild("UnitButtonGraphics/BG").GetComponent<UI2DSprite>();
		uiLable = transform.FindChild("UnitButtonGraphics/ButtonTitle").GetComponent<UILabel>();
		selected = transform.FindChild("UnitButtonGraphics/Selected").gameObject;
		
	}
	
	public void ButtonOnPress ()
	{
		if(sceneManager.paused_flg || sceneManager.game_over_flg){
			return;
		}
		ADX2SoundManager.instance.PlaySe("SE_OK");
		anim.SetTrigger("push");	
		
		// When on, the background is white, the label opaque and Selected shown. When off, the
		// background is grey, the label half-alpha and the marker hidden.
		if(!sceneManager.repeatMode){
			sceneManager.repeatMode = true;
			uiBG.color = new Color(1f,1f,1f);
			uiLable.color =  new Color(0,0,0,1f);

			selected.SetActive(true);
		}else{
			sceneManager.repeatMode = false;
			uiBG.color = new Color(0.5f,0.5f,0.5f);
			uiLable.color =  new Color(0,0,0,0.5f);

			selected.SetActive(false);

			// Turning repeat mode off also calls ResetMenuFlg on the battle scene, but turning it
			// on does not.
			sceneManager.ResetMenuFlg();

		}
	}
	
	public void ButtonOnRelease () {
		
		if(sceneManager.paused_flg || sceneManager.game_over_flg){
			return;
		}
		anim.SetTrigger("release");
		
	}
	
	public void AnimeReleaseEnd() {
		
		
	}
	
}
