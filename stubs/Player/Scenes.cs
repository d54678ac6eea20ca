// Stand-in for the game's scene files: each builder makes only the objects, components, children
// and inspector fields that the scripts of that scene look up. Missing art is left blank.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
	static class Scenes
	{
		const int UI = 5;

		public static void Register()
		{
			SceneManager.builders["Init"] = InitScene;
			SceneManager.builders["Title"] = TitleScene;
			SceneManager.builders["Help"] = () => HelpScene("Help");
			SceneManager.builders["HelpWave"] = () => HelpScene("HelpWave");
			SceneManager.builders["Wave"] = WaveScene;
			SceneManager.builders["Edit"] = EditScene;
			SceneManager.builders["Gacha"] = GachaScene;
			SceneManager.builders["Battle"] = BattleScene;
		}

		internal static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, int layer = 0, bool active = true)
		{
			var go = new GameObject(name) { layer = layer };
			if (parent != null) go.transform.SetParent(parent.transform);
			go.transform.localPosition = new Vector3(x, y, 0);
			if (!active) go.SetActive(false);
			return go;
		}

		internal static T With<T>(GameObject go) where T : Component, new()
		{
			return go.AddComponent<T>();
		}

		static UILabel Label(string name, GameObject parent, string text = "")
		{
			UILabel label = With<UILabel>(Obj(name, parent, layer: UI));
			label.text = text;
			return label;
		}

		static GameObject Panel(string name, GameObject parent, bool active = true)
		{
			return Obj(name, parent, layer: UI, active: active);
		}

		// A button of the widget kit: a collider to touch, an animator and UnitButtonGraphics.
		static T Button<T>(string name, GameObject parent, string title = null) where T : Component, new()
		{
			GameObject go = Obj(name, parent, layer: UI);
			With<UIWidget>(go);
			With<Animator>(go);
			With<BoxCollider2D>(go);
			GameObject graphics = Obj("UnitButtonGraphics", go, layer: UI);
			With<UI2DSprite>(Obj("BG", graphics, layer: UI));
			Label("ButtonTitle", graphics, title ?? name);
			return With<T>(go);
		}

		// The graphics of a unit button: name, price, picture and the selected / cost / unset marks.
		static T UnitButtonOf<T>(string name, GameObject parent) where T : Component, new()
		{
			T button = Button<T>(name, parent, "");
			GameObject graphics = button.transform.Find("UnitButtonGraphics").gameObject;
			Obj("Selected", graphics, layer: UI, active: false);
			Obj("CostCheck", graphics, layer: UI, active: false);
			Obj("NoSet", graphics, layer: UI, active: false);
			Label("UnitName", graphics);
			Label("UnitPrice", graphics);
			// The Sprite here holds only a name, with no texture or rect as a Unity sprite has.
			With<UI2DSprite>(Obj("Nakami", Obj("UnitPictureContainer", graphics, layer: UI), layer: UI)).sprite2D = new Sprite { name = name };
			return button;
		}

		// Main Camera for the field and UI Camera, the parent of the widgets; returns the latter.
		static GameObject Cameras(bool fadeIn)
		{
			Camera main = With<Camera>(Obj("Main Camera"));
			main.transform.position = new Vector3(0, 0, -10);
			main.orthographicSize = 3.48f;
			GameObject ui = Obj("UI Camera", layer: UI);
			With<Camera>(ui);
			// ApplicationManager.SceneChange fades this out; it starts opaque where FadeIn is called.
			With<UIWidget>(Panel("Fade", ui)).alpha = fadeIn ? 1f : 0f;
			return ui;
		}

		static GameObject HelpPanel(GameObject ui, params string[] labels)
		{
			GameObject help = Panel("UnitHelp", ui, false);
			GameObject graphics = Obj("UnitButtonGraphics", Panel("ButtonUnitHelp", help), layer: UI);
			foreach (string label in labels) Label(label, graphics);
			Panel("UnitPictureContainer", graphics);
			return help;
		}

		static void InitScene()
		{
			With<global::Init>(Obj("Init"));
			GameObject manager = Obj("ApplicationManager");
			With<ApplicationManager>(manager);
			With<ADX2SoundManager>(manager);
		}

		static void HelpScene(string scene)
		{
			GameObject ui = Cameras(false);
			Label("HelpText", ui, scene == "Help" ? "Help" : "Stage edit help");
			Button<HelpButtonBase>("ButtonTitleBack", ui, "TitleBack").button_id = "TitleBack";
		}

		static TitleButton TitleMenuButton(GameObject parent, string id, string name = null)
		{
			TitleButton button = Button<TitleButton>(name ?? "Button" + id, parent, id);
			button.button_id = id;
			return button;
		}

		static void TitleScene()
		{
			GameObject ui = Cameras(true);
			Obj("Ground", null, 0, -1.5f);
			With<UIWidget>(Panel("GroundFill", ui));
			var title = With<global::Title>(Obj("TitleScript"));
			title.GroundNormal = Obj("GroundNormal");
			title.GroundHard = Obj("GroundHard");

			title.TitleMenuContainer = Panel("TitleMenuContainer", ui);
			foreach (string id in new[] { "Start", "Edit", "Gacha", "Help", "Copyright", "StageEdit" }) TitleMenuButton(title.TitleMenuContainer, id);
			With<UILabel>(TitleMenuButton(title.TitleMenuContainer, "Sound", "ButtonTitleSound").gameObject).text = "Sound:ON";
			title.EditLock = Obj("EditLock", GameObject.Find("ButtonStageEdit"), layer: UI);

			title.StageMenuContainer = Panel("StageMenuContainer", ui);
			foreach (string id in new[] { "Level1", "Level2", "Level3", "TitleBack" }) TitleMenuButton(title.StageMenuContainer, id);
			title.Level2Lock = Obj("Level2Lock", GameObject.Find("ButtonLevel2"), layer: UI);
			title.Level3Lock = Obj("Level3Lock", GameObject.Find("ButtonLevel3"), layer: UI);

			title.SlotMenuContainer = Panel("SlotMenuContainer", ui);
			foreach (string id in new[] { "Slot1", "Slot2", "Slot3", "EditHelp", "TitleBack" }) TitleMenuButton(title.SlotMenuContainer, id);

			title.EditMenuContainer = Panel("EditMenuContainer", ui);
			Label("EditTitle", Panel("MenuTitleContainer", title.EditMenuContainer));
			foreach (string id in new[] { "SlotEdit", "SlotPlay", "SlotReset", "SlotInput", "SlotBack" }) TitleMenuButton(title.EditMenuContainer, id);
			TitleMenuButton(title.EditMenuContainer, "SlotOutput", "ButtonSlotPassOutput");

			title.CopyrightContainer = Panel("CopyrightContainer", ui);
			Label("CopyrightText", title.CopyrightContainer, "Copyright");
			TitleMenuButton(title.CopyrightContainer, "CopyrightBack");

			title.CancelMenuContainer = Panel("CancelMenuContainer", ui);
			Label("MenuLabel", title.CancelMenuContainer);
			TitleMenuButton(title.CancelMenuContainer, "QuitNo");
			TitleMenuButton(title.CancelMenuContainer, "QuitOK");

			title.UnlockContainer = Panel("UnlockContainer", ui);
			Label("EditTitle", Panel("MenuTitleContainer", title.UnlockContainer));
			Label("MainText1", title.UnlockContainer, "Level2 is open.");
			Label("MainText2", title.UnlockContainer, "Level3 is open.");
			Label("MainText3", title.UnlockContainer, "Stage edit is open.");
			TitleMenuButton(title.UnlockContainer, "UnlockBack");

			title.PassInputContainer = Panel("PassInputContainer", ui);
			With<UIInput>(Label("PasswordLabel", title.PassInputContainer).gameObject);
			foreach (string id in new[] { "PassPaste", "PassRead", "PassInputBack" }) TitleMenuButton(title.PassInputContainer, id);

			title.PassOutputContainer = Panel("PassOutputContainer", ui);
			With<UIInput>(Label("PasswordLabel", title.PassOutputContainer).gameObject);
			foreach (string id in new[] { "PassCopy", "PassOutputBack" }) TitleMenuButton(title.PassOutputContainer, id);

			title.PauseBG = Panel("PauseBG", ui, false);
		}

		static void WaveScene()
		{
			GameObject ui = Cameras(true);
			Obj("Ground", null, 0, -1.5f);
			GameObject main = With<UIWidget>(Panel("MainContainer", ui)).gameObject;
			GameObject edit = With<UIWidget>(Panel("EditContainer", ui)).gameObject;
			var wave = With<global::Wave>(Obj("SceneManager"));

			wave.EnemysMenu = Panel("EnemysMenu", edit);
			wave.EnemysContainer = Panel("EnemysContainer", wave.EnemysMenu);
			for (int i = 0; i < ApplicationManager.instance.ListEnemyData.Count; i++)
				UnitButtonOf<WaveEditButton>("SelectUnitButton " + i, wave.EnemysContainer);

			wave.WaveListGrid = With<UIWidget>(Panel("WaveListGrid", main)).gameObject;
			wave.WaveListTouch = With<UIWidget>(Panel("WaveListTouch", main)).gameObject;
			With<UIScrollView>(Panel("WaveList", main));
			Label("WaveDisp", main);
			foreach (string id in new[] { "WaveUP", "WaveDOWN", "WaveDelete", "WaveAdd", "WaveCopy" })
				Button<WaveButtonBase>(id, main).button_id = id;

			wave.save_menu = Panel("SaveMenu", ui, false);
			wave.cancel_menu = Panel("CancelMenu", ui, false);
			WaveMenuButton("EditSaveButton", main, "MenuOpen", wave.save_menu, false);
			WaveMenuButton("CancelButton", main, "MenuOpen", wave.cancel_menu, false);
			WaveMenuButton("SaveOK", wave.save_menu, "SaveOK", null, true);
			WaveMenuButton("SaveMenuClose", wave.save_menu, "MenuClose", wave.save_menu, true);
			WaveMenuButton("CancelOK", wave.cancel_menu, "CancelOK", null, true);
			WaveMenuButton("CancelMenuClose", wave.cancel_menu, "MenuClose", wave.cancel_menu, true);
			wave.unitHelp = HelpPanel(ui, "UnitName", "UnitText");
			WaveMenuButton("UnitHelpClose", wave.unitHelp, "UnitHelpClose", null, true);
			wave.pauseBG = Panel("PauseBG", ui, false);
			With<BoxCollider2D>(wave.pauseBG);
			EventDelegate.Set(With<UIEventTrigger>(wave.pauseBG).onPress, wave.PauseBGPointDown);
			wave.WaveListItem = Prefabs.WaveListItem();
		}

		static void WaveMenuButton(string name, GameObject parent, string id, GameObject target, bool pause)
		{
			WaveButtonBase button = Button<WaveButtonBase>(name, parent);
			button.button_id = id;
			button.target_menu = target;
			button.pause_flg = pause;
		}

		static void EditMenuButton(string name, GameObject parent, string id, GameObject target, bool pause)
		{
			EditButtonBase button = Button<EditButtonBase>(name, parent);
			button.button_id = id;
			button.target_menu = target;
			button.pause_flg = pause;
		}

		static void EditScene()
		{
			GameObject ui = Cameras(true);
			var edit = With<global::Edit>(Obj("SceneManager"));
			GameObject deck = Panel("DeckContainer", ui);
			for (int i = 0; i < 8; i++) UnitButtonOf<UnitEditButton>("UnitButton " + i, deck);

			edit.UnitsMenu = Panel("UnitsMenu", ui);
			edit.ItemsMenu = Panel("ItemsMenu", ui, false);
			edit.EnemysMenu = Panel("EnemysMenu", ui, false);
			var data = ApplicationManager.instance;
			int enemyID;
			for (int u = 0; u < data.ListUnitData.Count; u++)
				UnitButtonOf<UnitEditButton>("SelectUnitButton " + u, int.TryParse(data.ListUnitData[u].PrefabName, out enemyID) ? edit.EnemysMenu : edit.UnitsMenu);
			for (int i = 0; i < data.ListItemData.Count; i++)
				UnitButtonOf<UnitEditButton>("SelectItemButton " + i, edit.ItemsMenu);
			foreach (string id in new[] { "TabUnit", "TabItem", "TabEnemy" }) EditMenuButton(id, ui, id, null, false);

			GameObject saveMenu = Panel("SaveMenu", ui, false);
			GameObject cancelMenu = Panel("CancelMenu", ui, false);
			EditMenuButton("ButtonSave", ui, "MenuOpen", saveMenu, false);
			EditMenuButton("ButtonCancel", ui, "MenuOpen", cancelMenu, false);
			EditMenuButton("SaveOK", saveMenu, "SaveOK", null, true);
			EditMenuButton("SaveMenuClose", saveMenu, "MenuClose", saveMenu, true);
			EditMenuButton("CancelOK", cancelMenu, "CancelOK", null, true);
			EditMenuButton("CancelMenuClose", cancelMenu, "MenuClose", cancelMenu, true);
			edit.unitHelp = HelpPanel(ui, "UnitName", "UnitText", "ItemName", "ItemText");
			EditMenuButton("UnitHelpClose", edit.unitHelp, "UnitHelpClose", null, true);
			edit.pauseBG = Panel("PauseBG", ui, false);
		}

		static void GachaScene()
		{
			GameObject ui = Cameras(true);
			var gacha = With<global::Gacha>(Obj("SceneManager"));
			gacha.pointLabel = Label("PointLabel", ui);
			Button<GachaButtonBase>("ButtonGachaStart", ui, "GachaStart").button_id = "GachaStart";
			Button<GachaButtonBase>("ButtonTitleBack", ui, "TitleBack").button_id = "TitleBack";
			gacha.gachaTop = Obj("GachaTop", null, 0, 3f);
			With<BoxCollider2D>(Obj("GachaDropSound", null, 0, 1f)).size = new Vector2(3f, 0.5f);
			With<BoxCollider2D>(Obj("GachaGet", null, 0, -1f)).size = new Vector2(3f, 0.5f);
			gacha.unitHelp = HelpPanel(ui, "UnitName", "UnitText");
			GachaButtonBase close = Button<GachaButtonBase>("UnitHelpClose", gacha.unitHelp);
			close.button_id = "UnitHelpClose";
			close.pause_flg = true;
			gacha.pauseBG = Panel("PauseBG", ui, false);
			gacha.gachaBall = Prefabs.GachaBallPrefab();
		}

		static T ModeButton<T>(string name, GameObject parent) where T : Component, new()
		{
			T button = Button<T>(name, parent);
			Obj("Selected", button.transform.Find("UnitButtonGraphics").gameObject, layer: UI, active: false);
			return button;
		}

		static void BattleScene()
		{
			GameObject ui = Cameras(true);
			// The ground line, and colliders around the field that stop the shots that miss.
			With<BoxCollider2D>(Obj("Ground", null, 0, -1.5f, 8)).size = new Vector2(6f, 0.2f);
			With<BoxCollider2D>(Obj("FieldTop", null, 0, 4.8f, 8)).size = new Vector2(6f, 0.4f);
			With<BoxCollider2D>(Obj("FieldLeft", null, -2.3f, 1.5f, 8)).size = new Vector2(0.4f, 8f);
			With<BoxCollider2D>(Obj("FieldRight", null, 2.3f, 1.5f, 8)).size = new Vector2(0.4f, 8f);

			GameObject buttons = Panel("UnitButtonContainer", ui);
			for (int i = 0; i < 8; i++) UnitButtonOf<UnitButton>("UnitButton " + i, buttons);
			ModeButton<DirectModeButton>("ButtonDirect", ui);
			ModeButton<RepeatModeButton>("ButtonRepeat", ui);
			ModeButton<GameQuitButton>("ButtonQuit", ui);
			GameObject quitMenu = Panel("QuitMenu", ui, false);
			Label("QuitLabel", quitMenu, "Quit the stage?");
			Button<GameQuitSelect>("QuitYes", quitMenu).yes_flg = true;
			Button<GameQuitSelect>("QuitNo", quitMenu);
			GameObject resultMenu = Panel("ResultMenu", ui, false);
			Label("ResultLabel", resultMenu);
			Button<GameQuitSelect>("ResultOK", resultMenu).yes_flg = true;
			GameObject arrow = Obj("DirectionArrow", active: false);
			With<DirectionArrow>(arrow);

			var battle = With<global::Battle>(Obj("SceneManager"));
			battle.quitMenu = quitMenu;
			battle.resultMenu = resultMenu;
			battle.directionArrow = arrow;
			battle.moneyLabel = Label("MoneyLabel", ui);
			battle.waveLabel = Label("WaveLabel", ui);
			battle.unitCountLabel = Label("UnitCountLabel", ui);
		}
	}
}
