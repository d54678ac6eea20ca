/*
 * Runs the title scene's menus. Awake sets the window and cameras, the ads and the sound label,
 * shows the difficulty and edit locks that match LevelUnlock, then fades in. Update handles the
 * Android back key, closing the topmost open dialog or menu. On its first frame it hides every
 * sub-menu, reopens the slot or edit menu after an edit, and shows a one-time clear message when
 * LevelUnlock is 1, 3 or 5.
 */
using UnityEngine;

public class Title : MonoBehaviour {
	
	// メニューリセット用flg フォーカスロスト発生時のボタンプレス発生を防ぐ
	private bool menuflg;

	public bool copyright_flg;
	public bool cancel_flg;
	public bool unlock_flg;
	public bool slot_flg;
	public GameObject TitleMenuContainer;
	public GameObject StageMenuContainer;
	public GameObject SlotMenuContainer;
	public GameObject EditMenuContainer;
	public GameObject CopyrightContainer;
	public GameObject CancelMenuContainer;
	public GameObject UnlockContainer;
	public GameObject PassInputContainer;
	public GameObject PassOutputContainer;
	public GameObject PauseBG;

	public GameObject Level2Lock;
	public GameObject Level3Lock;
	public GameObject EditLock;
	public GameObject GroundNormal;
	public GameObject GroundHard;


	public int SelectSlot;

	// Use this for initialization
	void Awake () {
		
		ApplicationManager.instance.SetGameWindowSize();

		// フィットしない画面用の描画補正
		SetUIPanelSize();

		// バナーの表示
		ApplicationManager.instance.SetVisibleBanner(true);
		
		// インタースティシャルの表示
		if(ApplicationManager.instance.InterstitialFlg){
			ApplicationManager.instance.SetVisibleInterstitial();
			ApplicationManager.instance.InterstitialFlg = false;
		}

		// サウンド反映
		if(ApplicationManager.instance.SoundOnFlg == 0){
			UILabel bgmLabel =  GameObject.Find("ButtonTitleSound").GetComponent<UILabel>();
			bgmLabel.text = "Sound:OFF";
		}
		ADX2SoundManager.instance.SeOnOff(ApplicationManager.instance.SoundOnFlg);

		
		// ロック状態かの判定
		if(ApplicationManager.instance.LevelUnlock >=1 ){
			Level2Lock.SetActive(false);
		}
		if(ApplicationManager.instance.LevelUnlock >=3 ){
			Level3Lock.SetActive(false);
		}
		if(ApplicationManager.instance.LevelUnlock >=5 ){
			GroundHard.SetActive(true);
			GroundNormal.SetActive(false);
			EditLock.SetActive(false);
		}else{
			GroundHard.SetActive(false);
			GroundNormal.SetActive(true);
		}
		

		ApplicationManager.instance.FadeIn();
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// android戻るボタン
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				ADX2SoundManager.instance.PlaySe("SE_OK");
				
				// The back key closes one layer at a time, in this order of priority. Dialogs also
				// hide PauseBG and clear their flag, while sub-menus go back one level (Edit to
				// Slot to Title).
				if(CancelMenuContainer.activeSelf){
					CancelMenuContainer.SetActive(false);
					PauseBG.SetActive(false);
					cancel_flg = false;
				} else if(PassInputContainer.activeSelf){
					PassInputContainer.SetActive(false);
					PauseBG.SetActive(false);
					unlock_flg = false;
				} else if(PassOutputContainer.activeSelf){
					PassOutputContainer.SetActive(false);
					PauseBG.SetActive(false);
					unlock_flg = false;
				} else if(StageMenuContainer.activeSelf){
					StageMenuContainer.SetActive(false);
					TitleMenuContainer.SetActive(true);
				} else if(SlotMenuContainer.activeSelf){
					SlotMenuContainer.SetActive(false);
					TitleMenuContainer.SetActive(true);
				} else if(EditMenuContainer.activeSelf){
					EditMenuContainer.SetActive(false);
					SlotMenuContainer.SetActive(true);
				} else if(CopyrightContainer.activeSelf){
					CopyrightContainer.SetActive(false);
					PauseBG.SetActive(false);
					copyright_flg = false;
				} else if(UnlockContainer.activeSelf){
					UnlockContainer.SetActive(false);
					PauseBG.SetActive(false);
					unlock_flg = false;
				} else {
					// ポーズ用メニューが出るように
					UILabel menu =  CancelMenuContainer.transform.Find("MenuLabel").GetComponent<UILabel>();
					menu.text = "ゲームを終了します。";
					CancelMenuContainer.SetActive(true);
					PauseBG.SetActive(true);
					slot_flg = false;
					cancel_flg = true;
				}
			}
		}
		
		// Runs once, on the first Update rather than in Awake, and hides every sub-menu before any
		// is reopened below.
		if(!menuflg){
			menuflg = true;
			StageMenuContainer.SetActive(false);
			CopyrightContainer.SetActive(false);
			EditMenuContainer.SetActive(false);
			SlotMenuContainer.SetActive(false);
			UnlockContainer.SetActive(false);
			CancelMenuContainer.SetActive(false);
			PassInputContainer.SetActive(false);
			PassOutputContainer.SetActive(false);
			
			
			// ステージクリア後、スロット選択画面に戻る
			if(ApplicationManager.instance.editFlg){
				ApplicationManager.instance.editFlg = false;
				
				// EditStage -1 stands for a new slot, so the slot list opens. Any other value is
				// an existing slot, whose buttons setSlotStatus sets up before the edit menu
				// opens.
				if(ApplicationManager.instance.EditStage == -1){
					// 新規
					TitleMenuContainer.SetActive(false);
					SlotMenuContainer.SetActive(true);
				}else{
					setSlotStatus();
					TitleMenuContainer.SetActive(false);
					EditMenuContainer.SetActive(true);
				}
			}
			
			
			// Each odd value is moved to the next even value and saved right away, so its message
			// appears only once. For example, 3 shows the NORMAL clear title with only MainText2
			// visible and stores 4.
			if(ApplicationManager.instance.LevelUnlock == 1){
				ApplicationManager.instance.LevelUnlock = 2;
				UILabel tmpLabel1 = UnlockContainer.transform.Find("MenuTitleContainer/EditTitle").GetComponent<UILabel>();
				tmpLabel1.text = "難易度EASYクリア！！";
				UnlockContainer.transform.Find("MainText1").gameObject.SetActive(true);
				UnlockContainer.transform.Find("MainText2").gameObject.SetActive(false);
				UnlockContainer.transform.Find("MainText3").gameObject.SetActive(false);
				UnlockContainer.SetActive(true);
				PauseBG.SetActive(true);
				unlock_flg = true;
				ApplicationManager.instance.DataSave();
			}else if(ApplicationManager.instance.LevelUnlock == 3){
				ApplicationManager.instance.LevelUnlock = 4;
				UILabel tmpLabel1 = UnlockContainer.transform.Find("MenuTitleContainer/EditTitle").GetComponent<UILabel>();
				tmpLabel1.text = "難易度NORMALクリア！！";
				UnlockContainer.transform.Find("MainText1").gameObject.SetActive(false);
				UnlockContainer.transform.Find("MainText2").gameObject.SetActive(true);
				UnlockContainer.transform.Find("MainText3").gameObject.SetActive(false);
				UnlockContainer.SetActive(true);
				PauseBG.SetActive(true);
				unlock_flg = true;
				ApplicationManager.instance.DataSave();
			}else if(ApplicationManager.instance.LevelUnlock == 5){
				ApplicationManager.instance.LevelUnlock = 6;
				UILabel tmpLabel1 = UnlockContainer.transform.Find("MenuTitleContainer/EditTitle").GetComponent<UILabel>();
				tmpLabel1.text = "難易度HARDクリア！！";
				UnlockContainer.transform.Find("MainText1").gameObject.SetActive(false);
				UnlockContainer.transform.Find("MainText2").gameObject.SetActive(false);
				UnlockContainer.transform.Find("MainText3").gameObject.SetActive(true);
				UnlockContainer.SetActive(true);
				PauseBG.SetActive(true);
				unlock_flg = true;
				ApplicationManager.instance.DataSave();
			}

		}
	}
	
	/// <summary>
	/// Enables the edit menu's play, reset and password-output buttons from
	/// ListSlotStatus[EditStage]: 0 disables all three, 1 enables play and reset, and 2 enables all
	/// three. The title shows the slot number counted from 1, so EditStage 0 gives スロット1.
	/// </summary>
	public void setSlotStatus() {
		
		int editTarget = ApplicationManager.instance.EditStage;
		
		TitleButton playBtn = EditMenuContainer.transform.FindChild("ButtonSlotPlay").GetComponent<TitleButton>();
		TitleButton resetBtn = EditMenuContainer.transform.FindChild("ButtonSlotReset").GetComponent<TitleButton>();
		TitleButton passOutBtn = EditMenuContainer.transform.FindChild("ButtonSlotPassOutput").GetComponent<TitleButton>();
		
		if(ApplicationManager.instance.ListSlotStatus[editTarget] == 0){
			// 未使用
			playBtn.SetButtonActive(false);
			resetBtn.SetButtonActive(false);
			passOutBtn.SetButtonActive(false);
		}else if(ApplicationManager.instance.ListSlotStatus[editTarget] == 1){
			// 登録済み（パスワードオフ）
			playBtn.SetButtonActive(true);
			resetBtn.SetButtonActive(true);
			passOutBtn.SetButtonActive(false);
		}else if(ApplicationManager.instance.ListSlotStatus[editTarget] == 2){
			// 登録済み（パスワードオン）
			playBtn.SetButtonActive(true);
			resetBtn.SetButtonActive(true);
			passOutBtn.SetButtonActive(true);
		}
		
		UILabel tmpLabel1 = EditMenuContainer.transform.FindChild("MenuTitleContainer/EditTitle").GetComponent<UILabel>();
		tmpLabel1.text = "スロット" + (editTarget+1);
	}

	/// <summary>
	/// Gives the UI camera the main camera's viewport rect so both draw to the same screen area. It
	/// then anchors the top of GroundFill at the Ground object's viewport height.
	/// </summary>
	private void SetUIPanelSize() {
		
		Debug.Log("UI位置調整");
		
		// 基準となる解像度カメラ
		Camera mainCam = GameObject.Find("Main Camera").GetComponent<Camera>();
		// 解像度を合わせるカメラ
		Camera curCam = GameObject.Find("UI Camera").GetComponent<Camera>();
		curCam.rect = mainCam.rect;


		// mainCameraからの位置
		Vector3 tmpWorldePoint = GameObject.Find("Ground").transform.position;
		
		// Viewport y runs from 0 at the bottom to 1 at the top of the camera rect. Ground at 0.25
		// therefore sets the anchor's relative value to 0.25.
		Vector2 tmpViewportPoint = mainCam.WorldToViewportPoint(tmpWorldePoint);
		
		// Anchorを設定する
		UIWidget tmpSprite = GameObject.Find("GroundFill").GetComponent<UIWidget>();
		tmpSprite.topAnchor.relative = tmpViewportPoint.y;

	}
				
}
