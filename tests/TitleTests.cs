/*
 * Starts the game from a temporary save and checks the title scene: loaded data, the ad calls, the
 * menus and the back key. It also checks how odd LevelUnlock values are announced and raised, and
 * the sound switch. The stage slots are tested too, as are their codes through the clipboard and
 * the scene changes to help and battle.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Play;

public class TitleTests
{
	[Fact]
	public void StartLoadsTheDataRequestsTheBannerAndShowsTheTitle()
	{
		// With no pairs, the save file is empty, so the values checked below are the game's
		// defaults.
		Start();
		string log = Run("show");
		Assert.Equal(26, App.ListItemData.Count);
		Assert.Equal(23, App.ListUnitData.Count);
		Assert.Equal(19, App.ListEnemyData.Count);
		Assert.NotNull(App.ListEnemyData[18].Prefab);
		// These are the eight unit ids of the default deck, in the order the game keeps them.
		Assert.Equal(new[] { 0, 3, 4, 5, 1, 2, 16, 17 }, App.ListUserDeck);
		Assert.True(log.IndexOf("ad: banner loaded") < log.IndexOf("ad: banner shown"));
		Assert.Contains("scene: Title", log);
		Assert.NotNull(UnityEngine.GameObject.Find("ApplicationManager"));
		Assert.Contains("UI Camera/TitleMenuContainer/ButtonTitleSound: Sound:ON", log);
	}

	[Fact]
	public void MenusOpenAndCloseAndOnlyTheOpenPanelAnswers()
	{
		Start();
		string log = Run(
			"tap ButtonStart", Is(() => Active("StageMenuContainer") && !Active("TitleMenuContainer")),
			"tap ButtonTitleBack", Is(() => Active("TitleMenuContainer") && !Active("StageMenuContainer")),
			"tap ButtonCopyright", Is(() => Active("CopyrightContainer") && Active("UI Camera/PauseBG")),
			"tap ButtonStart", Is(() => !Active("StageMenuContainer"), "a title button under the open panel"),
			"tap ButtonCopyrightBack", Is(() => !Active("CopyrightContainer") && !Active("UI Camera/PauseBG")),
			"tap ButtonStart", "back", Is(() => Active("TitleMenuContainer") && !Active("StageMenuContainer")),
			"tap ButtonCopyright", "back", Is(() => !Active("CopyrightContainer")),
			"back", Is(() => Active("CancelMenuContainer") && Text("UI Camera/CancelMenuContainer/MenuLabel") == "ゲームを終了します。"),
			"tap ButtonStart", Is(() => !Active("StageMenuContainer")),
			"back", Is(() => !Active("CancelMenuContainer")),
			"back", "tap ButtonQuitNo", Is(() => !Active("CancelMenuContainer")),
			"back", "tap ButtonQuitOK", "show");
		Assert.DoesNotContain("scene:", log);
	}

	[Fact]
	public void TheBackKeyClosingTheUnlockMessageOrCopyrightTurnsThePauseBackgroundOff()
	{
		// LevelUnlock 1 makes the unlock message show at start over the pause background.
		Start("LevelUnlock", 1);
		Run(Is(() => Active("UnlockContainer") && Active("UI Camera/PauseBG")),
			"back", Is(() => !Active("UnlockContainer") && !Active("UI Camera/PauseBG")),
			"tap ButtonCopyright", "back", Is(() => !Active("CopyrightContainer") && !Active("UI Camera/PauseBG")));
	}

	[Fact]
	public void LockedButtonsDoNothingAndAnOddLevelUnlockIsAnnouncedOnce()
	{
		// With an empty save, Level2, Level3 and the stage editor are locked, so none of these
		// taps may start a scene change.
		Start();
		Run("tap ButtonStart", "tap ButtonLevel2", "tap ButtonLevel3", "tap ButtonTitleBack", "tap ButtonStageEdit",
			Is(() => Scene() == "Title" && Active("TitleMenuContainer") && !App.SceneChangeStartFlg));

		// An odd value is announced and then raised to the next even one. Here 1 becomes 2, which
		// opens Level2 but not Level3.
		Start("LevelUnlock", 1);
		string log = Run(Is(() => Active("UnlockContainer") && Text("UnlockContainer/MenuTitleContainer/EditTitle") == "難易度EASYクリア！！"),
			"tap ButtonStart", Is(() => !Active("StageMenuContainer")),
			"tap ButtonUnlockBack", "tap ButtonStart", "tap ButtonLevel3", Is(() => Scene() == "Title"),
			"tap ButtonLevel2", Is(() => Scene() == "Battle"));
		Assert.Equal("2", Saved("LevelUnlock"));
		// The save now holds 2, so this fresh run shows no message. Each clear is announced only
		// once.
		Run(Is(() => !Active("UnlockContainer")));

		// Value 3 announces NORMAL and becomes 4, which opens Level3 but still keeps the slot
		// editor locked.
		Start("LevelUnlock", 3);
		Run(Is(() => Text("UnlockContainer/MenuTitleContainer/EditTitle") == "難易度NORMALクリア！！" && Active("UnlockContainer/MainText2")),
			"tap ButtonUnlockBack", "tap ButtonStageEdit", Is(() => !Active("SlotMenuContainer")),
			"tap ButtonStart", "tap ButtonLevel3", Is(() => Scene() == "Battle"));
		Assert.Equal(4, App.LevelUnlock);

		// Value 5 announces HARD, switches the ground and becomes 6. That is the first value that
		// opens the slot menu, and so the slot tests start from 6.
		Start("LevelUnlock", 5);
		Run(Is(() => Text("UnlockContainer/MenuTitleContainer/EditTitle") == "難易度HARDクリア！！" && Active("GroundHard") && !Active("GroundNormal")),
			"tap ButtonUnlockBack", "tap ButtonStageEdit", Is(() => Active("SlotMenuContainer")));
		Assert.Equal("6", Saved("LevelUnlock"));
	}

	[Fact]
	public void SoundSwitchesMutesAndIsKeptForTheNextStart()
	{
		Start();
		// With sound off, no tap may log a sound effect, and the switch is stored at once as "0".
		string log = Run("tap ButtonTitleSound", Is(() => Text("ButtonTitleSound") == "Sound:OFF"), "tap ButtonStart");
		Assert.DoesNotContain("se:", log);
		Assert.Equal("0", Saved("SoundOnFlg"));
		// This new run reads the stored "0", so the label starts as OFF and taps stay silent.
		log = Run("show", "tap ButtonStart");
		Assert.Contains("ButtonTitleSound: Sound:OFF", log);
		Assert.DoesNotContain("se:", log);
		log = Run("tap ButtonTitleSound", Is(() => Text("ButtonTitleSound") == "Sound:ON"), "tap ButtonStart");
		Assert.Contains("se: SE_OK", log);
		Assert.Equal("1", Saved("SoundOnFlg"));
	}

	[Fact]
	public void SlotButtonsFollowTheStatusAndResetEmptiesTheSlot()
	{
		// One wave of three subwaves, with a single entry in the first: enemy 0, three times. Pair
		// makes it from value 0*200+3 = 3.
		string code = Code("@" + Pair(0, 3) + "@@");
		Start("LevelUnlock", 6, "ListSlotStatus0", 2, "ListSlotData0", code, "ListSlotStatus1", 1, "ListSlotData1", code);
		// Status 2 turns on play, reset and code output, and status 1 turns on play and reset
		// only. Slot 3 has no status pair in the save, so it keeps all three off, and its play and
		// output taps do nothing.
		Run("tap ButtonStageEdit", "tap ButtonSlot1",
			Is(() => On("ButtonSlotPlay") && On("ButtonSlotReset") && On("ButtonSlotPassOutput") && Text("EditMenuContainer/MenuTitleContainer/EditTitle") == "スロット1"),
			"tap ButtonSlotBack", Is(() => Active("SlotMenuContainer") && !Active("EditMenuContainer")),
			"tap ButtonSlot2", Is(() => On("ButtonSlotPlay") && On("ButtonSlotReset") && !On("ButtonSlotPassOutput")),
			"tap ButtonSlotPassOutput", Is(() => !Active("PassOutputContainer")),
			"tap ButtonSlotBack", "tap ButtonSlot3", Is(() => !On("ButtonSlotPlay") && !On("ButtonSlotReset") && !On("ButtonSlotPassOutput")),
			"tap ButtonSlotPlay", Is(() => Scene() == "Title"),
			"tap ButtonSlotBack", "tap ButtonSlot2", "tap ButtonSlotReset",
			Is(() => Active("CancelMenuContainer") && Text("UI Camera/CancelMenuContainer/MenuLabel") == "スロット2を初期化します。"),
			"tap ButtonQuitOK", Is(() => !Active("CancelMenuContainer") && !On("ButtonSlotPlay") && Scene() == "Title"));
		// Reset sets the chosen slot back to status 0 with empty data, and leaves slot 1 as it
		// was.
		Assert.Equal("0", Saved("ListSlotStatus1"));
		Assert.Equal("", Saved("ListSlotData1"));
		Assert.Equal(2, App.ListSlotStatus[0]);
	}

	[Fact]
	public void SlotCodesGoOutToTheClipboardAndComeBackInOnlyWhenValid()
	{
		// Enemy 16 has count 5 and enemy 18 has count 1. Both are at the edges the paste check
		// accepts.
		string code = Code("@" + Pair(0, 3) + "@" + Pair(16, 5) + "@" + Pair(18, 1));
		Start("LevelUnlock", 6, "ListSlotStatus0", 2, "ListSlotData0", code);
		string log = Run("tap ButtonStageEdit", "tap ButtonSlot1", "tap ButtonSlotPassOutput",
			Is(() => Text("PassOutputContainer/PasswordLabel") == code),
			"tap ButtonPassCopy", Is(() => !Active("PassOutputContainer")), "clip",
			"tap ButtonSlotPassOutput", "tap ButtonPassOutputBack", Is(() => !Active("PassOutputContainer")),
			"tap ButtonSlotBack", "tap ButtonSlot2", "tap ButtonSlotInput", "tap ButtonPassInputBack", Is(() => !Active("PassInputContainer")),
			"tap ButtonSlotInput", "tap ButtonPassPaste", "tap ButtonPassRead",
			Is(() => !Active("PassInputContainer") && App.ListSlotStatus[1] == 1 && App.ListSlotData[1] == code && On("ButtonSlotPlay")));
		// The copy tap logs the code it put on the clipboard, and the clip step returns it for the
		// paste.
		Assert.Contains("clip: " + code, log);
		Assert.Equal(code, Saved("ListSlotData1"));
	}

	[Fact]
	public void APastedCodeThatFailsAnyCheckLeavesTheSlotAlone()
	{
		// Every bad code must keep the input panel open and leave slot 1 at status 0 with empty
		// data.
		Start("LevelUnlock", 6);
		// Not a code, counts over 50, over 5 for enemies 16-18, enemy ids over 18, characters out of the alphabet.
		var bad = new[] { "not a code", Code("@" + Pair(2, 51) + "@@"), Code("@" + Pair(17, 6) + "@@"), Code("@" + Pair(19, 1) + "@@"), Code("@" + Pair(0, 2) + "-!@@") };
		// The bad codes run one after another in the same open input panel, with no reopening
		// between them.
		var steps = new System.Collections.Generic.List<object> { "tap ButtonStageEdit", "tap ButtonSlot1", "tap ButtonSlotInput" };
		foreach (string b in bad)
		{
			steps.Add("type PasswordLabel " + b);
			steps.Add("tap ButtonPassRead");
			// Since C# 5, foreach gives each pass its own b, so each check reports the code it
			// belongs to.
			steps.Add(Is(() => Active("PassInputContainer") && App.ListSlotStatus[0] == 0 && App.ListSlotData[0] == "", b));
		}
		string log = Run(steps.ToArray());
		// Each rejected code plays the cancel sound once, so the five codes give five.
		Assert.Equal(5, Regex.Matches(log, "se: SE_CANCEL").Count);
	}

	[Fact]
	public void HelpScreensOpenAndReturnAndEditHelpReturnsToTheSlots()
	{
		Start("LevelUnlock", 6);
		// Edit help is opened from the slot menu. Back from it must return to the slot menu and
		// not to the title menu.
		Run("tap ButtonHelp", Is(() => Scene() == "Help"),
			"tap ButtonTitleBack", Is(() => Scene() == "Title" && Active("TitleMenuContainer")),
			"tap ButtonStageEdit", "tap ButtonEditHelp", Is(() => Scene() == "HelpWave"),
			"tap ButtonTitleBack", Is(() => Scene() == "Title" && Active("SlotMenuContainer") && !Active("TitleMenuContainer")));
	}

	[Fact]
	public void TheBannerHidesOnEverySceneChangeAndTheInterstitialShowsOnceAfterAStage()
	{
		Start();
		// The run goes from Title to Battle and back, then to Help and back: four scene changes.
		string log = Run("tap ButtonStart", "tap ButtonLevel1", "tap ButtonQuit", "tap QuitYes", "show", "tap ButtonHelp", "tap ButtonTitleBack");
		Assert.Single(Regex.Matches(log, "ad: interstitial shown"));
		// The banner hides on each of the four changes. It is shown again three times, and the
		// interstitial plays only once, before the title reloads after the stage.
		Assert.Equal(4, Regex.Matches(log, "ad: banner hidden").Count);
		Assert.Equal(3, Regex.Matches(log, "ad: banner shown").Count);
		Assert.True(log.IndexOf("ad: interstitial shown") < log.IndexOf("scene: Title"));
	}
}
