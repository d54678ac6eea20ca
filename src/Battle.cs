/*
 * Runs one battle. Awake reads the eight deck slots and their items from ApplicationManager to
 * price and label the buttons, and Update then drives the scene each frame. StageUpdate walks
 * ListStageData on an accumulating clock, spawning enemies or counting waves, and clears the stage
 * once the list is used up and no object tagged Enemy remains. A tap above the ground line places
 * the selected unit in up to two steps: the first tap creates it, and a second tap sets its facing
 * when that is needed. Only SetUnitComplete takes the money. Game over and clear both set
 * game_over_flg, which stops stage timing and taps.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Battle scene manager. It runs ListStageData in order, places the deck's units where the field is
/// touched, pays for defeated enemies and ends the stage in a clear or a game over.
/// </summary>
public class Battle : MonoBehaviour {

	/// <summary>
	/// Set and cleared by SetQuitMenu together with the time scale.
	/// </summary>
	public bool paused_flg = false;						// ポーズ
	/// <summary>
	/// Also set by StageClear, so a cleared stage stops Update's stage and tap handling as well.
	/// </summary>
	public bool game_over_flg = false;
	public bool clear_flg = false;
	/// <summary>
	/// Holds the placed instance between the tap that creates it and the tap that sets its facing;
	/// null when no placement is pending.
	/// </summary>
	public GameObject setUnit;							// 配置中のユニット
	public bool setUnitDirFlg = false;					// 向き待ち
	/// <summary>
	/// Deck slot chosen for placement, or -1 when none is chosen; FieldTouch ignores taps while it
	/// is negative.
	/// </summary>
	public int setUnitIndex = -1;
	public bool directMode = false;
	public bool repeatMode = false;
	/// <summary>
	/// Read by EnemyBase and TamaBase as the landing line.
	/// </summary>
	public float ground_y;

	public GameObject quitMenu;
	public GameObject resultMenu;
	public GameObject directionArrow;
	public UILabel moneyLabel;
	public UILabel waveLabel;
	public UILabel unitCountLabel;

	private Camera mainCamera;
	private UnitButton[] unitButtons = new UnitButton[8];
	/// <summary>
	/// Empty deck slots keep price 0, so their buttons always show as buyable; FieldTouch refuses
	/// them through the unit ID check instead.
	/// </summary>
	private int[] unitPrices = new int[8];
	private int setUnitPrice;
	private int money = 300;
	private int eventIndex;
	private float nextEventTime;
	private int waveCount;
	/// <summary>
	/// Raised by 10 on each placement, so each new unit is given a higher sprite order than every
	/// unit placed before it.
	/// </summary>
	private int spriteOrder;

	void Awake () {

		ApplicationManager.instance.SetGameWindowSize();
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		ground_y = GameObject.Find("Ground").transform.position.y;

		// デッキのボタン
		for (int i=0;i<8;i++) {
			GameObject button = GameObject.Find("UnitButton "+i);
			unitButtons[i] = button.GetComponent<UnitButton>();
			unitButtons[i].button_no = i;
			int unitID = ApplicationManager.instance.ListUserDeck[i];
			if (unitID < 0) {
				button.transform.FindChild("UnitButtonGraphics/NoSet").gameObject.SetActive(true);
				continue;
			}
			unitPrices[i] = ApplicationManager.instance.ListUnitData[unitID].Price;
			int itemID = ApplicationManager.instance.ListUserDeckItem[i];
			if (itemID != -1) {
				// The integer product is taken before the division by 100. Price 55 at rate 0.5
				// gives 55*50/100 = 27, because the remainder is dropped; price 100 at rate 1.5
				// gives 150.
				unitPrices[i] = unitPrices[i] * (int)Mathf.Round(ApplicationManager.instance.ListItemData[itemID].PriceRate * 100f) / 100;
			}
			button.transform.FindChild("UnitButtonGraphics/UnitName").GetComponent<UILabel>().text = ApplicationManager.instance.ListUnitData[unitID].Name;
			button.transform.FindChild("UnitButtonGraphics/UnitPrice").GetComponent<UILabel>().text = "￥"+unitPrices[i];
		}
		MoneyDisp();
		UnitCountDisp();

		// With an empty stage list nothing is scheduled, and StageUpdate clears the stage as soon
		// as no enemy exists.
		if (ApplicationManager.instance.ListStageData.Count > 0) {
			nextEventTime = Time.time + ApplicationManager.instance.ListStageData[0].EventTime;
		}

		// フェードイン
		ApplicationManager.instance.FadeIn();
	}

	void Update () {

		// Runs before the pause check, so the buttons still follow the money while the quit menu
		// is open.
		for (int i=0;i<8;i++) {
			unitButtons[i].SetUnitBuyStatus(money >= unitPrices[i]);
		}

		if (paused_flg || game_over_flg) return;

		StageUpdate();

		if (Input.GetMouseButtonDown(0)) {
			// The camera's z is dropped afterwards so the unit sits on the 2D plane.
			Vector3 touchPoint = mainCamera.ScreenToWorldPoint(Input.mousePosition);
			// 地面より上だけがフィールド
			if (touchPoint.y > ground_y) FieldTouch(new Vector3(touchPoint.x,touchPoint.y,0));
		}
	}

	private void StageUpdate () {
		List<StageData> stage = ApplicationManager.instance.ListStageData;

		// Each event comes EventTime seconds after the one before it.
		while (eventIndex < stage.Count && Time.time >= nextEventTime) {
			StageData stageEvent = stage[eventIndex];
			if (stageEvent.EventID == -3) {
				waveCount++;
				waveLabel.text = "Wave "+waveCount;
			}
			else if (stageEvent.EventID >= 0) {
				EnemySpawn(stageEvent.EventID,stageEvent.EventSubID1);
			}
			eventIndex++;
			if (eventIndex < stage.Count) nextEventTime += stage[eventIndex].EventTime;
		}

		// Friends placed by SetFriend are tagged Unit and do not hold the clear back.
		if (eventIndex >= stage.Count && GameObject.FindGameObjectsWithTag("Enemy").Length == 0) {
			StageClear();
		}
	}

	private void EnemySpawn (int enemyID,int count) {
		// 画面上端のすぐ上、フィールドの幅でランダム
		float left = mainCamera.ScreenToWorldPoint(Vector3.zero).x + 0.25f;
		float right = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x - 0.25f;
		float top = mainCamera.transform.position.y + mainCamera.orthographicSize;
		for (int i=0;i<count;i++) {
			Instantiate(ApplicationManager.instance.ListEnemyData[enemyID].Prefab,new Vector3(Random.Range(left,right),top+0.3f,0),Quaternion.identity);
		}
	}

	private void FieldTouch (Vector3 touchPoint) {

		// 向きの決定
		if (setUnit && setUnitDirFlg) {
			Vector3 unitPoint = setUnit.transform.position;
			// Atan2 gives -180 to 180 degrees. A tap straight above gives 90, the same facing that
			// directMode uses, and a tap to the right gives 0.
			setUnit.GetComponent<TamaBase>().unit_true_deg = (int)Mathf.Round(Mathf.Atan2(touchPoint.y-unitPoint.y,touchPoint.x-unitPoint.x) * Mathf.Rad2Deg);
			directionArrow.GetComponent<DirectionArrow>().SetStop();
			SetUnitComplete();
			return;
		}

		if (setUnitIndex < 0) return;
		int unitID = ApplicationManager.instance.ListUserDeck[setUnitIndex];
		// An empty slot or too little money ignores the tap; nothing is created.
		if (unitID < 0 || money < unitPrices[setUnitIndex]) return;
		// The price is kept here because the charge happens later, in SetUnitComplete, possibly
		// after the second tap.
		setUnitPrice = unitPrices[setUnitIndex];

		// A numeric PrefabName is an enemy that fights on the player's side.
		string prefabName = ApplicationManager.instance.ListUnitData[unitID].PrefabName;
		int enemyID;
		// A friendly enemy is placed at once, with no item and no facing step.
		if (int.TryParse(prefabName,out enemyID)) {
			setUnit = (GameObject)Instantiate(ApplicationManager.instance.ListEnemyData[enemyID].Prefab,touchPoint,Quaternion.identity);
			setUnit.GetComponent<EnemyBase>().SetFriend();
			SetUnitComplete();
			return;
		}

		setUnit = (GameObject)Instantiate(Resources.Load("Prefab/Unit/"+prefabName),touchPoint,Quaternion.identity);
		TamaBase tama = setUnit.GetComponent<TamaBase>();
		// 壁
		if (tama == null) {
			SetUnitComplete();
			return;
		}

		int itemID = ApplicationManager.instance.ListUserDeckItem[setUnitIndex];
		if (itemID != -1) {
			GameObject item = (GameObject)Instantiate(Resources.Load("Prefab/Item/"+ApplicationManager.instance.ListItemData[itemID].PrefabName));
			// Passing false keeps the item's local offset under the body child instead of its
			// spawn position.
			item.transform.SetParent(setUnit.transform.FindChild("body"),false);
			// SetItem scales the unit's HP by the item's rate before SetComplete runs.
			tama.SetItem(itemID);
		}

		if (directMode) {
			tama.unit_true_deg = 90;
			SetUnitComplete();
		}
		else {
			// The next field tap takes the facing branch at the top of this method; no money is
			// taken yet.
			setUnitDirFlg = true;
			directionArrow.transform.position = touchPoint;
			directionArrow.SetActive(true);
		}
	}

	private void SetUnitComplete () {
		// The messages are optional, so walls and friendly enemies without these methods raise no
		// error. SendMessage runs at once, so TamaBase.SetComplete sets the Unit tag before
		// UnitCountDisp counts it.
		setUnit.SendMessage("SetComplete",SendMessageOptions.DontRequireReceiver);
		spriteOrder += 10;
		setUnit.SendMessage("SetSpriteOrder",spriteOrder,SendMessageOptions.DontRequireReceiver);
		money -= setUnitPrice;
		MoneyDisp();
		setUnit = null;
		setUnitDirFlg = false;
		UnitCountDisp();
		// In repeat mode the slot stays selected, so each further tap places another unit of the
		// same kind.
		if (!repeatMode) ResetMenuFlg();
	}

	public void ResetMenuFlg () {
		foreach (UnitButton button in unitButtons) {
			button.UnSelect();
		}
		setUnitIndex = -1;
	}

	/// <summary>
	/// A unit still waiting for its facing is dropped.
	/// </summary>
	public void SetUnitSelectModeOnUnitButtonPress () {
		// No money was taken for this unit, because only SetUnitComplete charges.
		Destroy(setUnit);
		setUnit = null;
		setUnitDirFlg = false;
		directionArrow.SetActive(false);
	}

	public void SetQuitMenu (bool set_flg) {
		quitMenu.SetActive(set_flg);
		paused_flg = set_flg;
		// A time scale of 0 also stops Time.time and FixedUpdate, so enemy movement and the event
		// clock freeze while the menu is open.
		Time.timeScale = set_flg ? 0f : 1f;
	}

	public void UnitCountDisp () {
		// Units and friends that are going away are retagged Ringout before they call this, so
		// they drop out of the count even though Destroy removes them only at the end of the
		// frame.
		unitCountLabel.text = ""+GameObject.FindGameObjectsWithTag("Unit").Length;
	}

	private void MoneyDisp () {
		moneyLabel.text = "￥"+money;
	}

	/// <summary>
	/// Called from EnemyBase.DestroyMe for enemies that are not friends. BoueiPoint is the currency
	/// that Gacha spends at 10 per draw.
	/// </summary>
	public void EnemyDefeated () {
		money += 20;
		ApplicationManager.instance.BoueiPoint += 1;
		MoneyDisp();
	}

	public void SetGameOver () {
		// Several enemies can reach the ground in the same physics step; the guard keeps the save
		// and the result to one.
		if (game_over_flg) return;
		game_over_flg = true;
		// Play stops as under the quit menu; the way back to the title sets the time scale back.
		Time.timeScale = 0f;
		// 獲得したポイントは残す
		ApplicationManager.instance.DataSave();
		SetResult("GAME OVER");
	}

	private void StageClear () {
		clear_flg = true;
		game_over_flg = true;
		if (!ApplicationManager.instance.editFlg) {
			// Level N clear is 2N-1; the title announces it and raises it by one.
			int unlock = ApplicationManager.instance.PlayStage * 2 - 1;
			if (ApplicationManager.instance.LevelUnlock < unlock) ApplicationManager.instance.LevelUnlock = unlock;
		}
		else {
			// パスワード出力可能
			ApplicationManager.instance.ListSlotStatus[ApplicationManager.instance.EditStage] = 2;
		}
		ApplicationManager.instance.DataSave();
		SetResult("STAGE CLEAR");
	}

	private void SetResult (string result) {
		resultMenu.transform.FindChild("ResultLabel").GetComponent<UILabel>().text = result;
		resultMenu.SetActive(true);
	}
}
