/*
 * An enemy button in the editor palette: a tap opens unit help and a drag carries it onto the wave
 * list. A press claims ApplicationManager.NowProcessButton, so other buttons ignore presses until
 * AnimeReleaseEnd clears it; AnimeReleaseEnd opens help only if no drag started since the press,
 * because OnDragStart clears inPointFlg. During a drag the button is published through
 * Wave.DragFlg and DragItem, which WaveItem reads to insert list entries.
 */
using UnityEngine;

public class WaveEditButton : MonoBehaviour {
	
	private Animator anim;
	
	private Wave sceneManager;
	
	private bool inPointFlg = false;
	
	/// <summary>
	/// Set by Wave.Awake to the enemy's index in ListEnemyData; this is the unit ID written into
	/// wave strings.
	/// </summary>
	public int userDeckUnitID;
	
	public GameObject baseAnchor;
	private UIWidget unitButtonWidget;
	
	void Awake () {
		anim = GetComponent<Animator>();
		
		sceneManager = GameObject.Find("SceneManager").GetComponent<Wave>();
		
		unitButtonWidget = GetComponent<UIWidget>();
	}
	
	public void OnPress(bool isPressed){
		if (sceneManager.paused_flg) return;
		
		if (isPressed) {
			if(ApplicationManager.instance.NowProcessButton != null) return;
			
			ApplicationManager.instance.NowProcessButton = this.gameObject;
			
			ADX2SoundManager.instance.PlaySe("SE_OK");
			inPointFlg = true;
			anim.SetTrigger("push");
		}
		else {
			if (inPointFlg) {
				if(ApplicationManager.instance.NowProcessButton != this.gameObject) return;
				
				anim.SetTrigger("release");
			}
		}
	}
	
	void OnDragStart() {
		if (sceneManager.paused_flg) return;
		
		sceneManager.DragFlg = true;
		sceneManager.DragItem = this.gameObject;
		
		inPointFlg = false;
		
		// The anchor is dropped so the widget can follow the drag, and child depths rise by 100 to
		// draw over the list; OnDragEnd restores the anchor to baseAnchor and lowers depths by
		// 100.
		unitButtonWidget.SetAnchor((Transform)null);
		
		// depth
		UIWidget[] widgets = this.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; i++){
			widgets[i].depth += 100;
		}
		
	}
	
	void OnDragEnd(){
		if (sceneManager.paused_flg) return;
		
		sceneManager.DragFlg = false;
		sceneManager.DragItem = null;
		
		// anchor
		unitButtonWidget.SetAnchor(baseAnchor);
		
		// depth
		UIWidget[] widgets = this.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; i++){
			widgets[i].depth -= 100;
		}
		
		anim.SetTrigger("release");
		inPointFlg = false;
		
	}
	
	public void AnimeReleaseEnd () {
		ApplicationManager.instance.NowProcessButton = null;
		
		if (inPointFlg) {
			inPointFlg = false;
			sceneManager.SetUnitHelp(true,this.gameObject);
		}
	}
}
