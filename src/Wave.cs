/*
 * Drives the stage editor screen, where a stage is a list of waves and each wave holds three
 * sub-waves of enemy units with counts. Each wave is kept as an encoded string in ListWaveStrings:
 * WaveSet decodes the wave at EditWave into list items in ListWaveItem, and WaveSave encodes those
 * items back, so WaveChange, WaveAdd and StageSave each call WaveSave before any string is read.
 * WaveListUpdate lays the items out, numbers their sub-waves and sets the save button, and
 * WaveItem and WaveEditButton call back into this class during drags and count changes. StageSave
 * joins and compresses all waves into the current stage slot, and Awake reverses that path when
 * the slot already holds data.
 */
using UnityEngine;
using System.Collections.Generic;

public class Wave: MonoBehaviour {
	/// <summary>
	/// Changed only through SetPause; WaveEditButton and WaveItemCountButtonBase check it to ignore
	/// input while a menu or the unit help is open.
	/// </summary>
	public bool paused_flg = false;						// ポーズ
	public GameObject pauseBG;									//ポーズオンの時有効にするBG

	public GameObject unitHelp;

	public GameObject EnemysContainer;
	public GameObject EnemysMenu;

	public GameObject cancel_menu;
	public GameObject save_menu;
	
	public GameObject WaveListTouch;
	public GameObject WaveListItem;
	public GameObject WaveListGrid;
	
	/// <summary>
	/// True while a drag-over placeholder item is in the list, so WaveItem inserts at most one at a
	/// time and removes it when the drag leaves.
	/// </summary>
	public bool OvewFlg = false;
	/// <summary>
	/// DragFlg and DragItem are set by WaveEditButton while an enemy button is being dragged;
	/// WaveItem reads DragItem's unit ID to build its placeholder.
	/// </summary>
	public bool DragFlg = false;
	public GameObject DragItem = null;
	
	/// <summary>
	/// Items of the wave being edited, in display order: each sub-wave header followed by its enemy
	/// items. This order is exactly what WaveSave encodes.
	/// </summary>
	private List<GameObject> ListWaveItem = new List<GameObject> ();
	/// <summary>
	/// One encoded string per wave: each '@' starts a sub-wave and every following pair of
	/// characters is one enemy, so "@@@" is a wave with three empty sub-waves.
	/// </summary>
	private List<string> ListWaveStrings = new List<string> ();
	
	/// <summary>
	/// Index into ListWaveStrings of the wave on screen; it must stay in 0..Count-1 because WaveSet
	/// indexes the list with it.
	/// </summary>
	private int EditWave;
	
	private int WaveItemCount;
	
	void Awake () {

		Debug.Log("=== 編成画面の初期設定 ===");
		
		ApplicationManager.instance.SetGameWindowSize();
		
		// 敵ユニットの設定
		Transform EditContainer = GameObject.Find("EditContainer").transform;
		
		// Button i shows enemy i and gets userDeckUnitID i, so the unit IDs saved in wave strings
		// are indexes into ListEnemyData. If no "SelectUnitButton i" exists, Find returns null and
		// this loop throws.
		for (int i=0;i<ApplicationManager.instance.ListEnemyData.Count;i++) {
			string unitname = ApplicationManager.instance.ListEnemyData[i].Name;
			GameObject enemyButton = EditContainer.Find("EnemysMenu/EnemysContainer/SelectUnitButton "+i).gameObject;
			enemyButton.transform.FindChild("UnitButtonGraphics/UnitName").GetComponent<UILabel>().text = unitname;
			
			WaveEditButton waveedit = enemyButton.GetComponent<WaveEditButton>();
			
			waveedit.baseAnchor = EnemysContainer;
			waveedit.userDeckUnitID = i;
		}
		
		// ステージ情報
		int nowEditStage = ApplicationManager.instance.EditStage;
		int stageStatus = ApplicationManager.instance.ListSlotStatus[nowEditStage];
		// Status 0 marks a slot with no saved stage, which starts as one wave of three empty
		// sub-waves; any other status means the slot's compressed text is parsed.
		if (stageStatus == 0) {
			// 初期設定
			ListWaveStrings.Add ("@@@");
		}
		else {
			setPassToStage(ApplicationManager.instance.ListSlotData[nowEditStage]);
		}
		
		EditWave = 0;
		
		WaveSet();
		WaveListUpdate();
		
		SetUIPanelSize();
		
		// フェードイン
		Invoke("delayedFadeIn", 0.5f);
		
	}
	
	
	private void setPassToStage(string passText){
		string stageSetText = ApplicationManager.instance.UnzipString(passText);
		
		// waveの文章を[@][wave set]とコードを組み合わせる
		ListWaveStrings.Clear();
		
		string[] waveSetTextTemp = stageSetText.Split ('@');
		int loopCount = 0;
		string waveSetText = string.Empty;
		for (int i=1;i<waveSetTextTemp.Length;i++) {
			waveSetText += "@"+waveSetTextTemp[i];
			
			loopCount++;
			if (loopCount == 3) {
				loopCount = 0;
				ListWaveStrings.Add(waveSetText);
				waveSetText = string.Empty;
			}
		}
		
	}
	
	/// <summary>
	/// On Android the back key closes the first open panel found in the order cancel menu, save
	/// menu, unit help, and opens the cancel menu when none of them is open.
	/// </summary>
	private void Update () {
		// Androidのバックキーで戻る
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown( KeyCode.Escape )) {
				ADX2SoundManager.instance.PlaySe("SE_OK");
				
				if (cancel_menu.activeSelf) {
					SetMenu(cancel_menu,false);
				}
				else if (save_menu.activeSelf) {
					SetMenu(save_menu,false);
				}
				else if (unitHelp.activeSelf) {
					SetUnitHelp(false,null);
				}
				else {
					SetMenu(cancel_menu,true);
				}
			}
		}
		
	}
	
	
	void delayedFadeIn(){
		ApplicationManager.instance.FadeIn();
	}
	
	/// <summary>
	/// Copies the main camera's rect to the UI camera first, so both use the same viewport; the
	/// ground's viewport y then becomes the boundary, e.g. 0.3 sets the game container's top anchor
	/// and the edit container's bottom anchor to relative 0.3.
	/// </summary>
	private void SetUIPanelSize(){
		Debug.Log("UI位置調整");
		
		Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		Camera uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
		
		//uiカメラの位置をメインカメラに合わせる
		uiCamera.rect = mainCamera.rect;
		
		//ゲーム画面と編成画面のの割合を計算して位置調整する
		Vector3 grondPosition = GameObject.Find("Ground").transform.position;
		Vector2 groundViewPoint = mainCamera.WorldToViewportPoint(grondPosition);
		
		//ゲーム画面の位置調整
		UIWidget gameContainer = GameObject.Find("MainContainer").GetComponent<UIWidget>();
		gameContainer.topAnchor.relative = groundViewPoint.y;
		
		//編成画面の位置調整
		UIWidget editContainer = GameObject.Find("EditContainer").GetComponent<UIWidget>();
		editContainer.bottomAnchor.relative = groundViewPoint.y;
	}
	
	/// <summary>
	/// Save is blocked when the edited wave has only its three header items, or when any other wave
	/// is still "@@@". The edited wave is skipped in the string check because its current content
	/// is in ListWaveItem and not yet saved to ListWaveStrings.
	/// </summary>
	private void CheckStagePlay(){
		// 編集中のウェーブに敵がいなければ保存不可
		if (ListWaveItem.Count == 3) {
			// 保存不可
			GameObject.Find("EditSaveButton").GetComponent<WaveButtonBase>().SetButtonActive(false);		
			return;
		}
		
		int waveIndex = 0;
		foreach (string waveSetString in ListWaveStrings) {
			if (waveSetString == "@@@" && waveIndex != EditWave) {
				// 保存不可
				GameObject.Find("EditSaveButton").GetComponent<WaveButtonBase>().SetButtonActive(false);		
				return;
			}
			waveIndex++;
		}
		// 保存可能
		GameObject.Find("EditSaveButton").GetComponent<WaveButtonBase>().SetButtonActive(true);
		
	}
	
	
	private void WaveSet(){
		// With 3 waves and EditWave 2, the label reads "Wave 3/3", WaveUP is on and WaveDOWN is
		// off; delete needs at least two waves, and add and copy stop at 15.
		GameObject.Find ("WaveDisp").GetComponent<UILabel>().text = "Wave "+(EditWave+1)+"/"+ListWaveStrings.Count;
		
		// 1 <> を裏側にするか
		if (EditWave == 0) GameObject.Find ("WaveUP").GetComponent<WaveButtonBase>().SetButtonActive(false);
		else GameObject.Find ("WaveUP").GetComponent<WaveButtonBase>().SetButtonActive(true);
		if (EditWave >= ListWaveStrings.Count-1) GameObject.Find ("WaveDOWN").GetComponent<WaveButtonBase>().SetButtonActive(false);
		else GameObject.Find ("WaveDOWN").GetComponent<WaveButtonBase>().SetButtonActive(true);
		// 削除 ウェーブ１以下なら裏側に
		if (ListWaveStrings.Count <= 1) GameObject.Find ("WaveDelete").GetComponent<WaveButtonBase>().SetButtonActive(false);
		else GameObject.Find ("WaveDelete").GetComponent<WaveButtonBase>().SetButtonActive(true);
		// 追加 ウェーブ15以上なら追加不可とする
		if (ListWaveStrings.Count >= 15) {
			// ウェーブ15以上の場合
			GameObject.Find ("WaveAdd").GetComponent<WaveButtonBase>().SetButtonActive(false);
			GameObject.Find ("WaveCopy").GetComponent<WaveButtonBase>().SetButtonActive(false);
		}
		else {
			GameObject.Find ("WaveAdd").GetComponent<WaveButtonBase>().SetButtonActive(true);
			GameObject.Find ("WaveCopy").GetComponent<WaveButtonBase>().SetButtonActive(true);
		}
		
		// リスト削除
		foreach (GameObject listObj in ListWaveItem) {
			// Old items are destroyed and the list cleared so it holds only the wave at EditWave;
			// WaveListUpdate then runs once on the empty list before the rebuild.
			Destroy(listObj);
		}
		ListWaveItem.Clear();
		
		WaveListUpdate();
		
		GameObject.Find ("WaveList").GetComponent<UIScrollView>().ResetPosition();
		
		// wave liste 作成
		string dataStr = "Z1rc4532Tb6io9jegDOqRUIJnVQ8sACxwNtazfKYBMGHdvmLFElk0h7PypuXWS";
		
		// Element 0 of the split is the text before the first '@', empty for saved waves, so
		// decoding starts at 1 and i is the sub-wave number.
		string[] waveSet = ListWaveStrings[EditWave].Split('@');
		
		int idx = 0;
		
		for (int i=1;i<waveSet.Length;i++) {
			// リストに追加
			// ウェーブを追加
			WaveListAdd(true,idx,true,EditWave+1,i,null);
			idx++;
			
			
			// Each unit is two characters, both indexes into dataStr: first*62 + second =
			// unitID*200 + count. Example: indexes 9 and 52 give 610, unit 3 with count 10.
			for (int j=0;j<waveSet[i].Length/2;j++) {
				int code = 0;
				
				code += dataStr.IndexOf(waveSet[i].Substring(j*2  ,1)) * 62;
				code += dataStr.IndexOf(waveSet[i].Substring(j*2+1,1));
				
				// Division and remainder undo WaveSave's unitID*200 + count. A remainder of 0 is
				// read as count 200 of the previous ID: code 400 gives ID 2 count 0, which becomes
				// ID 1 count 200.
				int enemyid = code / 200;
				int enemycount = code % 200;
				// 1-240 なら 240/200 = 1 -1 なので
				// 0であれば前のユニットにもっていかないと前のユニット(1-240のケース 1=A 0-1になって）-1になる)
				if (enemycount == 0) {
					enemyid --;
					enemycount = 200;
				}
				
				// 敵を追加
				WaveListAdd(false,idx,true,enemycount,0,GameObject.Find("SelectUnitButton "+enemyid));
				
				idx++;
				
			}
		}
		
		WaveListUpdate();
	}
	
	/// <summary>
	/// Saves the edited wave first so the joined text includes unsaved edits. The slot and its
	/// status 1 are written only when the compressed text differs, but DataSave runs every time.
	/// </summary>
	public void StageSave(){
		WaveSave();
		
		// ステージのセットコード結合
		// セットコード結合
		int nowEditStage = ApplicationManager.instance.EditStage;
		string stageSetText = string.Empty;
		foreach (string waveSetText in ListWaveStrings) {
			stageSetText += waveSetText;
		}
		string stageSetTextBase64 = ApplicationManager.instance.ZipString(stageSetText);
		
		if (stageSetTextBase64 != ApplicationManager.instance.ListSlotData[nowEditStage]) {
			// 変更あり
			ApplicationManager.instance.ListSlotData[nowEditStage] = stageSetTextBase64;
			ApplicationManager.instance.ListSlotStatus[nowEditStage] = 1;		// 変更あり
		}
		
		ApplicationManager.instance.DataSave();
		
	}
	
	/// <summary>
	/// Encodes ListWaveItem in order into the string for EditWave, with '@' for each header and two
	/// characters for each enemy, giving the format WaveSet decodes.
	/// </summary>
	public void WaveSave(){
		// Wave1の場合とWave2以降
		string dataStr = "Z1rc4532Tb6io9jegDOqRUIJnVQ8sACxwNtazfKYBMGHdvmLFElk0h7PypuXWS";
		string waveSet = string.Empty;
		
		foreach (GameObject waveObj in ListWaveItem) {
			WaveItem waveItem = waveObj.GetComponent<WaveItem>();
			if (waveItem.waveFlg) {
				waveSet += "@";
			}
			else {
				//敵ユニットだった場合は id と 数
				
				int unitID = waveItem.unitID;
				int unitCount = waveItem.unitCount;
				
				// Unit 0 with count 5 gives code 5, which becomes indexes 0 and 5. Code must stay
				// below 62*62 = 3844 or firstIndex runs past dataStr and Substring throws; with
				// ChangeCount's limits this holds for unit IDs up to 19.
				int code = unitID*200 + unitCount;
				
				int firstIndex,secondIndex;
				
				firstIndex = code/62;
				secondIndex = code%62;
				
				waveSet += dataStr.Substring(firstIndex,1);
				waveSet += dataStr.Substring(secondIndex,1);
			}
		}
		ListWaveStrings[EditWave] = waveSet;
	}
	
	/// <summary>
	/// Stores the current wave before moving EditWave by value, so edits survive a switch; value
	/// must keep EditWave in range for WaveSet.
	/// </summary>
	public void WaveChange(int value){
		WaveSave();
		
		EditWave += value;
		
		WaveSet();
	}
	
	/// <summary>
	/// No WaveSave is needed because the edited wave is the one removed. Deleting from the middle
	/// keeps EditWave, which then shows the following wave; deleting the last of 3 moves EditWave
	/// from 2 to 1.
	/// </summary>
	public void WaveDelete(){
		ListWaveStrings.RemoveAt(EditWave);
		if (EditWave >= ListWaveStrings.Count) EditWave--;
		
		WaveSet();
	}
	
	/// <summary>
	/// Saves first so a copy duplicates the content on screen; the new wave, copied or "@@@", is
	/// inserted right after the current one and becomes the edited wave.
	/// </summary>
	public void WaveAdd(bool copy_flg){
		WaveSave();
		
		if (copy_flg) {
			ListWaveStrings.Insert(EditWave+1,ListWaveStrings[EditWave]);
		}
		else {
			ListWaveStrings.Insert(EditWave+1,"@@@");
		}
		
		EditWave++;
		
		WaveSet();
	}
	
	/// <summary>
	/// Creates one item and inserts it at idx: a header when waveFlg, with sub1 and sub2 as wave
	/// and sub-wave numbers, or an enemy copied from dropitem with count sub1. setflg false makes a
	/// half-transparent placeholder for WaveListDeleteSpace to remove; ListIndex set here holds
	/// only until WaveListUpdate renumbers.
	/// </summary>
	public void WaveListAdd(bool waveFlg,int idx,bool setflg,int sub1,int sub2,GameObject dropitem){
		GameObject newListItem = Instantiate(WaveListItem) as GameObject;
		
		WaveItem newWave = newListItem.GetComponent<WaveItem>();
		
		// ウェーブ番号登録
		if (waveFlg) {
			newListItem.name = "Wave" + sub1 + "-" + sub2;
			newListItem.transform.Find("WaveText").GetComponent<UILabel>().text = "↓ Wave " + sub1 + "-" + sub2 + " ↓";
			newListItem.transform.Find("BG").GetComponent<UI2DSprite>().color = new Color(0f,0.2f,1.0f);
			newListItem.transform.Find("UnitDispContainer").gameObject.SetActive(false);
			
			newWave.waveFlg = true;
		}
		else {
			newListItem.transform.Find("WaveText").gameObject.SetActive(false);
			newListItem.transform.Find("UnitDispContainer/UnitCount").GetComponent<UILabel>().text = "1";
			
			UI2DSprite changeSpriteContainer = newListItem.transform.Find("UnitDispContainer/UnitPicture").GetComponent<UI2DSprite>();
			UI2DSprite orignalSprite = dropitem.transform.Find("UnitButtonGraphics/UnitPictureContainer/Nakami").GetComponent<UI2DSprite>();
			
			changeSpriteContainer.sprite2D = orignalSprite.sprite2D;
			changeSpriteContainer.transform.localScale = orignalSprite.transform.localScale;
			
			newWave.waveFlg = false;
			
			newWave.unitID = dropitem.GetComponent<WaveEditButton>().userDeckUnitID;
			
			newWave.unitCount = sub1;
			
			// ChangeCount(0) clamps a decoded count to the unit's maximum and writes it to the
			// label, replacing the "1" set above.
			newWave.ChangeCount(0);
		}
		
		// グリッドに格納
		newListItem.transform.SetParent (WaveListGrid.transform);
		// Parenting keeps the world scale by adjusting localScale, so it is reset to 1 afterwards.
		newListItem.transform.localScale = new Vector3(1,1,1);
		
		WaveItemCount ++;
		
		// リストにも格納
		ListWaveItem.Insert(idx,newListItem);
		newWave.ListIndex = ListWaveItem.Count-1;
		
		newWave.setFlg = setflg;
		if (!setflg) {
			// 削除の際は透明に
			newListItem.GetComponent<UIWidget>().alpha = 0.5f;
		}
		
	}
	
	/// <summary>
	/// Removes only the first unset item. The loop breaks right after RemoveAt because changing a
	/// List during foreach makes the next step throw.
	/// </summary>
	public void WaveListDeleteSpace(){
		// 削除対象のスペースを探す
		
		int uraIdx=0;
		
		foreach (GameObject uraItem in ListWaveItem) {
			if (!uraItem.GetComponent<WaveItem>().setFlg) {
				ListWaveItem.RemoveAt(uraIdx);
				
				Destroy(uraItem);
				break;
			}
			uraIdx++;
		}
		
		WaveListUpdate();
	}
	
	/// <summary>
	/// True when unit_id already appears in sub-wave sub_wave, which keeps one unit from being
	/// added twice to a sub-wave; headers keep unitID -1, so they match no button ID.
	/// </summary>
	public bool WaveListCheck(int sub_wave,int unit_id){
		// 設定済みかどうかの確認
		
		foreach (GameObject checkItems in ListWaveItem) {
			WaveItem itemScript = checkItems.GetComponent<WaveItem>();
			if (itemScript.subWave == sub_wave) {
				if (itemScript.unitID == unit_id) return true;
			}
		}
		// 設定していないのでfalse
		return false;
	}
	
	/// <summary>
	/// Item n (1-based) spans 0.1*(n-1) to 0.1*n of the grid width, so the third item covers 0.2 to
	/// 0.3. Each ListIndex is rewritten from list position, subWave becomes the number of headers
	/// seen so far, and the touch area covers the nine slots after the last item.
	/// </summary>
	public void WaveListUpdate(){
		// グリッドの座標を行きなおす
		// 逐次 list を検証することで敵ユニットの連続配置を探し
		// 敵ユニットの配置数を計らせてWave登録する
		
		int idx = 1;
		int intWave=0;
		int intWaveEnemy=0;
		
		foreach (GameObject linkItem in ListWaveItem) {
			WaveItem itemScript = linkItem.GetComponent<WaveItem>();
			
			UIWidget itemWidget = linkItem.GetComponent<UIWidget>();
			
			
			itemWidget.SetAnchor(WaveListGrid);
			// 1つ間隔で数を変える
			itemWidget.topAnchor.relative = 1.0f;		// 上
			itemWidget.bottomAnchor.relative = 0.0f;	// 下
			itemWidget.leftAnchor.relative = 0.1f*(idx-1);		// 左
			itemWidget.rightAnchor.relative = 0.1f*idx;	// 右
			itemWidget.leftAnchor.absolute = 0;		// 左
			itemWidget.rightAnchor.absolute = 0;	// 右
			itemWidget.topAnchor.absolute = 0;		// 上
			itemWidget.bottomAnchor.absolute = 0;	// 下
			
			// ウィジェットが見れる サイズにしてます
			itemWidget.ResetAndUpdateAnchors();
			
			itemScript.ListIndex = idx-1;
			
			if (itemScript.waveFlg) {
				// ウェーブカウント
				intWave+=1;  // 追加後だったら 0->1 になる
				intWaveEnemy = 0;
			}
			else {
				// ユニットカウント
				intWaveEnemy ++;
				// The name counts headers and enemies so far, so the second enemy after the first
				// header becomes "Enemy1-2".
				linkItem.name = "Enemy" + intWave + "-" + intWaveEnemy;
			}
			itemScript.subWave = intWave;
			
			idx++;
		}
		
		// タッチエリアの変更
		UIWidget touchElia = WaveListTouch.GetComponent<UIWidget>();
		
		touchElia.SetAnchor(WaveListGrid);
		// 1つ間隔で数を変える
		touchElia.topAnchor.relative = 1.0f;		// 上
		touchElia.bottomAnchor.relative = 0.0f;	// 下
		touchElia.leftAnchor.relative = 0.1f*(idx-1);		// 左
		touchElia.rightAnchor.relative = 0.1f*(idx + 8);	// 右
		touchElia.leftAnchor.absolute = 0;		// 左
		touchElia.rightAnchor.absolute = 0;	// 右
		touchElia.topAnchor.absolute = 0;		// 上
		touchElia.bottomAnchor.absolute = 0;	// 下
		
		// ウィジェットが見れる サイズにしてます
		touchElia.ResetAndUpdateAnchors();
		
		
		// ステージの状況を調べて表示を変更
		CheckStagePlay();
	}
	
	
	
		
	/// <summary>
	/// Toggles pause from the background; SetPause does not close a menu or help panel that is
	/// open.
	/// </summary>
	public void PauseBGPointDown(){
		ADX2SoundManager.instance.PlaySe("SE_OK");
		
		SetPause(!paused_flg);
	}
	
	public void SetMenu(GameObject targetMenu,bool set_flg){
		
		targetMenu.SetActive(set_flg);
		
		SetPause(set_flg);
		
	}
	
	/// <summary>
	/// Fills the help panel with the button's name, the enemy caption wrapped in NGUI colour tags
	/// with "&lt;br&gt;" turned into line breaks, and copies of its pictures; closing destroys
	/// those copies. A negative userDeckUnitID still shows the panel, unfilled.
	/// </summary>
	public void SetUnitHelp(bool set_flg,GameObject button_obj){
		if (set_flg) {
			// ユニットの表示を実施
			WaveEditButton unitButton = button_obj.GetComponent<WaveEditButton>();
			
			int baseUnitID = unitButton.userDeckUnitID;
			
			if (baseUnitID >= 0) {
				string caption = "[000000]"+ApplicationManager.instance.ListEnemyData[baseUnitID].Caption+"[-]";
				
				unitHelp.transform.FindChild("ButtonUnitHelp/UnitButtonGraphics/UnitName").GetComponent<UILabel>().text = button_obj.transform.FindChild("UnitButtonGraphics/UnitName").GetComponent<UILabel>().text;
				
				caption = caption.Replace("<br>","\n");
				
				unitHelp.transform.FindChild("ButtonUnitHelp/UnitButtonGraphics/UnitText").GetComponent<UILabel>().text = caption;
				
				GameObject UnitHelpContainer = unitHelp.transform.FindChild("ButtonUnitHelp/UnitButtonGraphics/UnitPictureContainer").gameObject;
				
				CopyUnitPicture(button_obj,UnitHelpContainer);
			}
		}
		else {
			// ユニットの画像をすべて削除 *オリジナルを削除してしまうので注意
			GameObject UnitHelpContainer = unitHelp.transform.FindChild("ButtonUnitHelp/UnitButtonGraphics/UnitPictureContainer").gameObject;
			
			foreach (Transform t in UnitHelpContainer.transform) {
				Destroy(t.gameObject);
			}
		}
		
		unitHelp.SetActive(set_flg);
		
		SetPause(set_flg);
	}
	
	/// <summary>
	/// Copies the pictures of a button's UnitPictureContainer into the help panel's container; the
	/// deck editor's help uses it too.
	/// </summary>
	public static void CopyUnitPicture(GameObject button_obj,GameObject UnitHelpContainer){
		// ユニット画像のコピーを作る
		UI2DSprite[] originalImage = button_obj.transform.FindChild("UnitButtonGraphics/UnitPictureContainer").GetComponentsInChildren<UI2DSprite>();
		foreach (UI2DSprite uiSPrite  in originalImage) {
			UI2DSprite copiedSprite = NGUITools.AddWidget<UI2DSprite>(UnitHelpContainer);
			
			copiedSprite.sprite2D = uiSPrite.sprite2D;
			copiedSprite.color = uiSPrite.color;
			copiedSprite.MakePixelPerfect();
			
			copiedSprite.transform.localPosition = uiSPrite.transform.localPosition;
			
			copiedSprite.transform.rotation = uiSPrite.transform.rotation;
			copiedSprite.transform.localScale = uiSPrite.transform.localScale;
			// Copies keep their order among themselves, raised 2400 above their source depths so
			// they draw over lower-depth widgets.
			copiedSprite.depth = uiSPrite.depth + 2400;
		}
	}
	
	public void SetPause(bool pause){
		if (pause) {
			pauseBG.SetActive(true);
			paused_flg = true;
		}
		else {
			pauseBG.SetActive(false);
			paused_flg = false;
		}
	}
}
