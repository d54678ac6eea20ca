/*
 * Toggles the battle scene's directMode flag from a button and shows the state on the button's own
 * graphics. Awake caches the Animator, the Battle component on the object named SceneManager, and
 * three children under UnitButtonGraphics. Presses and releases are ignored while the battle is
 * paused or over.
 */
using UnityEngine;

public class DirectModeButton : MonoBehaviour {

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

		// When on, the background is white, the label opaque black and the Selected marker shown.
		// When off, the background is grey, the label half-transparent and the marker hidden, so
		// the look follows the flag on every toggle.
		if(!sceneManager.directMode){
			sceneManager.directMode = true;
			uiBG.color = new Color(1f,1f,1f);
			uiLable.color =  new Color(0,0,0,1f);

			
			selected.SetActive(true);
		}else{
			sceneManager.directMode = false;
			uiBG.color = new Color(0.5f,0.5f,0.5f);
			uiLable.color =  new Color(0,0,0,0.5f);

			selected.SetActive(false);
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
