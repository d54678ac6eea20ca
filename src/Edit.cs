/*
 * Edits the eight-slot deck. Awake copies ApplicationManager's deck and deck items into the slot
 * buttons. It then fills one source button per unit, sending units with a numeric PrefabName to
 * EnemysMenu and the rest to UnitsMenu, and one per item, hiding the entries that are still
 * locked. ListUnlock holds the items first and then the units. UnitSave reads the slot buttons
 * back into ApplicationManager and saves them. SetMenu and SetUnitHelp show an overlay and switch
 * the pause background with it.
 */
using UnityEngine;

/// <summary>
/// Deck editor. The eight deck slots are "UnitButton 0".."UnitButton 7"; the source buttons are
/// "SelectUnitButton u" under UnitsMenu or EnemysMenu and "SelectItemButton i" under ItemsMenu.
/// </summary>
public class Edit : MonoBehaviour {
	public bool paused_flg = false;						// ポーズ
	public GameObject pauseBG;									//ポーズオンの時有効にするBG

	public GameObject unitHelp;

	public GameObject UnitsMenu;
	public GameObject ItemsMenu;
	public GameObject EnemysMenu;

	void Awake () {

		Debug.Log("=== デッキ編成画面の初期設定 ===");

		ApplicationManager.instance.SetGameWindowSize();

		// デッキ
		for (int i=0;i<8;i++) {
			UnitEditButton deckButton = GameObject.Find("UnitButton "+i).GetComponent<UnitEditButton>();
			deckButton.userDeckUnitID = ApplicationManager.instance.ListUserDeck[i];
			deckButton.EquipItemID = ApplicationManager.instance.ListUserDeckItem[i];
			deckButton.button_idx = i;
			// The slot's parent object is kept as its anchor.
			deckButton.baseAnchor = deckButton.transform.parent.gameObject;
		}

		// ユニット（数字のものは味方になる敵）
		int itemCount = ApplicationManager.instance.ListItemData.Count;
		for (int i=0;i<ApplicationManager.instance.ListUnitData.Count;i++) {
			UnitData unitData = ApplicationManager.instance.ListUnitData[i];
			int enemyID;
			GameObject menu = int.TryParse(unitData.PrefabName,out enemyID) ? EnemysMenu : UnitsMenu;
			// Unit i is checked at ListUnlock index itemCount+i. With 4 items, unit 2 is index 6;
			// Gacha uses the same layout.
			SetSourceButton(menu,"SelectUnitButton "+i,unitData.Name,i,-1,ApplicationManager.instance.ListUnlock[itemCount+i]);
		}
		// アイテム
		for (int i=0;i<itemCount;i++) {
			SetSourceButton(ItemsMenu,"SelectItemButton "+i,ApplicationManager.instance.ListItemData[i].Name,-1,i,ApplicationManager.instance.ListUnlock[i]);
		}

		// フェードイン
		ApplicationManager.instance.FadeIn();
	}

	/// <summary>
	/// Exactly one of unitID and itemID is -1, and that marks whether the button stands for an item
	/// or for a unit.
	/// </summary>
	private void SetSourceButton(GameObject menu,string buttonName,string label,int unitID,int itemID,bool unlock){
		GameObject sourceButton = menu.transform.Find(buttonName).gameObject;
		sourceButton.transform.FindChild("UnitButtonGraphics/UnitName").GetComponent<UILabel>().text = label;

		UnitEditButton unitEdit = sourceButton.GetComponent<UnitEditButton>();
		// Set on every source button, unit or item alike, and never on the deck slots in this
		// file.
		unitEdit.item_button_flg = true;
		unitEdit.userDeckUnitID = unitID;
		unitEdit.EquipItemID = itemID;
		unitEdit.baseAnchor = menu;

		// 未解放は表示しない
		sourceButton.SetActive(unlock);
	}

	/// <summary>
	/// The slots are found again by name, so this works only while the deck buttons are in the
	/// scene.
	/// </summary>
	public void UnitSave(){
		for (int i=0;i<8;i++) {
			UnitEditButton deckButton = GameObject.Find("UnitButton "+i).GetComponent<UnitEditButton>();
			ApplicationManager.instance.ListUserDeck[i] = deckButton.userDeckUnitID;
			ApplicationManager.instance.ListUserDeckItem[i] = deckButton.EquipItemID;
		}
		ApplicationManager.instance.DataSave();
	}

	public void SetMenu(GameObject targetMenu,bool set_flg){

		targetMenu.SetActive(set_flg);

		SetPause(set_flg);

	}

	public void SetUnitHelp(bool set_flg,GameObject button_obj){
		Transform helpGraphics = unitHelp.transform.FindChild("ButtonUnitHelp/UnitButtonGraphics");
		GameObject UnitHelpContainer = helpGraphics.FindChild("UnitPictureContainer").gameObject;

		if (set_flg) {
			UnitEditButton unitButton = button_obj.GetComponent<UnitEditButton>();
			string unitName = string.Empty;
			string unitText = string.Empty;
			string itemName = string.Empty;
			string itemText = string.Empty;

			// A -1 ID leaves that name and text empty, so an empty slot or a bare unit shows blank
			// fields.
			if (unitButton.userDeckUnitID >= 0) {
				unitName = ApplicationManager.instance.ListUnitData[unitButton.userDeckUnitID].Name;
				// The NGUI colour tags draw the caption in black, and each <br> in the caption
				// becomes a line break.
				unitText = "[000000]"+ApplicationManager.instance.ListUnitData[unitButton.userDeckUnitID].Caption.Replace("<br>","\n")+"[-]";
			}
			if (unitButton.EquipItemID >= 0) {
				itemName = ApplicationManager.instance.ListItemData[unitButton.EquipItemID].Name;
				itemText = "[000000]"+ApplicationManager.instance.ListItemData[unitButton.EquipItemID].Caption.Replace("<br>","\n")+"[-]";
			}
			helpGraphics.FindChild("UnitName").GetComponent<UILabel>().text = unitName;
			helpGraphics.FindChild("UnitText").GetComponent<UILabel>().text = unitText;
			helpGraphics.FindChild("ItemName").GetComponent<UILabel>().text = itemName;
			helpGraphics.FindChild("ItemText").GetComponent<UILabel>().text = itemText;

			// The picture is copied from the pressed button into the help container.
			Wave.CopyUnitPicture(button_obj,UnitHelpContainer);
		}
		else {
			// ユニットの画像をすべて削除
			foreach (Transform t in UnitHelpContainer.transform) {
				Destroy(t.gameObject);
			}
		}

		unitHelp.SetActive(set_flg);

		SetPause(set_flg);
	}

	public void SetPause(bool pause){
		pauseBG.SetActive(pause);
		// Only the background and the flag change; the time scale is left alone.
		paused_flg = pause;
	}
}
