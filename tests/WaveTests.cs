/*
 * Opens the stage editor on slot 1 and checks how waves are built. It covers placing enemies by
 * drag, the count limits, adding, copying, deleting and stepping through waves, help and pause,
 * saving and cancelling. It also checks the code the editor writes and the stage events made from
 * a saved code when that slot is played.
 */
using System.Linq;
using Xunit;
using static Play;

public class WaveTests
{
	static readonly object[] OpenSlot1 = { "tap ButtonStageEdit", "tap ButtonSlot1", "tap ButtonSlotEdit" };

	/// <summary>
	/// Each test's steps follow the three taps that open slot 1 in the editor.
	/// </summary>
	static object[] Steps(params object[] steps) { return OpenSlot1.Concat(steps).ToArray(); }

	static WaveItem Item(string name) { return Find(name).GetComponent<WaveItem>(); }

	[Fact]
	public void AnEmptySlotOpensWithOneWaveOfThreeEmptySubWavesAndCannotBeSaved()
	{
		Start("LevelUnlock", 6);
		// An empty slot shows one wave. Save stays off until an enemy is placed and turns off
		// again when an empty wave is added.
		Run(Steps(Is(() => Scene() == "Wave" && Text("WaveDisp") == "Wave 1/1"),
			Is(() => Active("Wave1-1") && Active("Wave1-2") && Active("Wave1-3") && !Active("Wave1-4")),
			Is(() => !On("EditSaveButton") && !On("WaveUP") && !On("WaveDOWN") && !On("WaveDelete") && On("WaveAdd")),
			"tap EditSaveButton", Is(() => !Active("SaveMenu")),
			"drag SelectUnitButton 0 Wave1-1", Is(() => On("EditSaveButton")),
			"tap WaveAdd", Is(() => !On("EditSaveButton"))));
	}

	[Fact]
	public void DraggedEnemiesJoinASubWaveOnceAndTheirCountsStayInRange()
	{
		Start("LevelUnlock", 6);
		// Enemies are named by subwave and then position. Dragging to Wave1-2 creates Enemy2-1,
		// and a second drag of the same enemy into one subwave adds nothing.
		string log = Run(Steps("drag SelectUnitButton 3 Wave1-1",
			Is(() => Item("Enemy1-1").unitID == 3 && Text("Enemy1-1/UnitDispContainer/UnitCount") == "1"),
			"drag SelectUnitButton 3 Wave1-1", Is(() => !Active("Enemy1-2") && !Active("Enemy2-1")),
			"drag SelectUnitButton 3 Wave1-2", Is(() => Item("Enemy2-1").unitID == 3 && Item("Enemy2-1").setFlg),
			"tap Enemy1-1/UnitDispContainer/CountUp", Is(() => Text("Enemy1-1/UnitDispContainer/UnitCount") == "2"),
			"hold Enemy1-1/UnitDispContainer/CountUp 0.5", Is(() => Item("Enemy1-1").unitCount == 3, "no repeat within a second"),
			"hold Enemy1-1/UnitDispContainer/CountUp 3", Is(() => Item("Enemy1-1").unitCount == 50),
			"drag SelectUnitButton 17 Wave1-3", "hold Enemy3-1/UnitDispContainer/CountUp 2", Is(() => Item("Enemy3-1").unitCount == 5),
			"tap Enemy2-1/UnitDispContainer/CountDown", Is(() => !Active("Enemy2-1") && Active("Enemy3-1"))));
		Assert.Contains("se: SE_CANCEL", log);
	}

	[Fact]
	public void ATapOnAnEnemyButtonShowsItsHelp()
	{
		Start("LevelUnlock", 6);
		UnityEngine.GameObject pictures = null;
		// A tap, not a drag, opens the help. While it is up the editor is paused, so WaveAdd has
		// no effect. Closing the help clears its pictures.
		Run(Steps("tap SelectUnitButton 2",
			Is(() => Active("UnitHelp") && Text("UnitHelp/ButtonUnitHelp/UnitButtonGraphics/UnitName") == "Goblin"),
			Is(() => Text("UnitHelp/ButtonUnitHelp/UnitButtonGraphics/UnitText") == "[000000]An enemy that marches down.[-]"),
			Is(() => (pictures = Find("UnitHelp/ButtonUnitHelp/UnitButtonGraphics/UnitPictureContainer")).GetComponentsInChildren<UI2DSprite>(true).Length == 1),
			"tap WaveAdd", Is(() => Text("WaveDisp") == "Wave 1/1", "paused under the help"),
			"tap UnitHelpClose", Is(() => !Active("UnitHelp") && !Active("PauseBG")),
			Is(() => pictures.GetComponentsInChildren<UI2DSprite>(true).Length == 0)));
	}

	[Fact]
	public void APressOnThePauseBackgroundTogglesThePause()
	{
		Start("LevelUnlock", 6);
		int ok = 0;
		// ok holds the OK-sound count at that point. A tap on the background adds one more, hides
		// the background, unpauses the editor and keeps the help shown.
		Run(Steps("tap SelectUnitButton 2", Is(() => (ok = Count("se: SE_OK")) > 0 && Active("PauseBG")),
			"tap PauseBG", Is(() => Count("se: SE_OK") == ok + 1 && !Active("PauseBG") && Active("UnitHelp")),
			"tap WaveAdd", Is(() => Text("WaveDisp") == "Wave 2/2")));
	}

	[Fact]
	public void WavesAreAddedCopiedDeletedAndWalkedThrough()
	{
		Start("LevelUnlock", 6);
		// The copy becomes wave 2 with its own counts. Going up to wave 1 shows count 1, and
		// deleting wave 1 leaves the copy with count 2 as wave 1 of 2.
		var steps = Steps("drag SelectUnitButton 1 Wave1-2", "tap WaveCopy",
			Is(() => Text("WaveDisp") == "Wave 2/2" && Item("Enemy2-1").unitID == 1 && On("WaveUP") && !On("WaveDOWN") && On("WaveDelete")),
			"tap Enemy2-1/UnitDispContainer/CountUp", "tap WaveAdd", Is(() => Text("WaveDisp") == "Wave 3/3" && !Active("Enemy2-1")),
			"tap WaveUP", Is(() => Text("WaveDisp") == "Wave 2/3" && Item("Enemy2-1").unitCount == 2 && On("WaveDOWN")),
			"tap WaveUP", Is(() => Text("WaveDisp") == "Wave 1/3" && Item("Enemy2-1").unitCount == 1 && !On("WaveUP")),
			"tap WaveDelete", Is(() => Text("WaveDisp") == "Wave 1/2" && Item("Enemy2-1").unitCount == 2),
			"tap WaveDOWN", "tap WaveDelete", Is(() => Text("WaveDisp") == "Wave 1/1" && !On("WaveDelete")),
			"tap WaveDelete", Is(() => Text("WaveDisp") == "Wave 1/1")).ToList();
		// Fourteen adds take one wave to fifteen, the most allowed. Then add and copy are off, and
		// a further copy changes nothing.
		for (int i = 0; i < 14; i++) steps.Add("tap WaveAdd");
		steps.Add(Is(() => Text("WaveDisp") == "Wave 15/15" && !On("WaveAdd") && !On("WaveCopy")));
		steps.Add("tap WaveCopy");
		steps.Add(Is(() => Text("WaveDisp") == "Wave 15/15"));
		Run(steps.ToArray());
	}

	[Fact]
	public void SavingStoresTheCodeAndReturnsToTheSlotAndCancelDoesNot()
	{
		Start("LevelUnlock", 6);
		// Saving writes status 1, so output stays off. After the reopen, the added wave is dropped
		// by the cancel, and the saved code is kept.
		Run(Steps("drag SelectUnitButton 4 Wave1-1", "tap Enemy1-1/UnitDispContainer/CountUp", "tap WaveCopy",
			"drag SelectUnitButton 16 Wave2-3", "tap EditSaveButton", Is(() => Active("SaveMenu")),
			"tap SaveMenuClose", Is(() => !Active("SaveMenu")),
			"tap EditSaveButton", "tap SaveOK",
			Is(() => Scene() == "Title" && Active("EditMenuContainer") && On("ButtonSlotPlay") && !On("ButtonSlotPassOutput")),
			"tap ButtonSlotEdit", Is(() => Text("WaveDisp") == "Wave 1/2" && Text("Enemy1-1/UnitDispContainer/UnitCount") == "2"),
			"tap WaveDOWN", Is(() => Item("Enemy3-1").unitID == 16 && Item("Enemy1-1").unitID == 4),
			"tap WaveAdd", "tap CancelButton", "tap CancelOK", Is(() => Scene() == "Title")));
		Assert.Equal(1, App.ListSlotStatus[0]);
		// Every subwave starts with "@", and each wave has three of them. The two waves here are
		// "@ 4x2, @, @" and "@ 4x2, @, @ 16x1".
		Assert.Equal("@" + Pair(4, 2) + "@@@" + Pair(4, 2) + "@@" + Pair(16, 1), App.UnzipString(App.ListSlotData[0]));
		Assert.Equal(App.ListSlotData[0], Saved("ListSlotData0"));
	}

	[Fact]
	public void TheBackKeyClosesTheTopmostPanelOrOpensTheCancelMenu()
	{
		Start("LevelUnlock", 6);
		Run(Steps("back", Is(() => Active("CancelMenu") && Active("PauseBG")),
			"back", Is(() => !Active("CancelMenu") && !Active("PauseBG")),
			"drag SelectUnitButton 0 Wave1-1", "tap EditSaveButton", "back", Is(() => !Active("SaveMenu")),
			"tap SelectUnitButton 0", "back", Is(() => !Active("UnitHelp") && Scene() == "Wave")));
	}

	[Fact]
	public void PlayingASavedSlotTurnsItsCodeIntoStageEvents()
	{
		// Two waves: the first holds 0x3 and 5x2, an empty subwave, then 17x1. The second holds
		// 1x4 and two empty subwaves.
		string code = Code("@" + Pair(0, 3) + Pair(5, 2) + "@@" + Pair(17, 1) + "@" + Pair(1, 4) + "@@");
		Start("LevelUnlock", 6, "ListSlotStatus1", 1, "ListSlotData1", code);
		Run("tap ButtonStageEdit", "tap ButtonSlot2", "tap ButtonSlotPlay", Is(() => Scene() == "Battle"));
		var events = App.ListStageData.Select(e => e.EventID + ":" + e.EventSubID1).ToArray();
		// Each wave opens with -3:-1 and each entry becomes id:count. Empty subwaves add nothing,
		// and -6:-1 ends the list.
		Assert.Equal(new[] { "-3:-1", "0:3", "5:2", "17:1", "-3:-1", "1:4", "-6:-1" }, events);
		Assert.True(App.editFlg);
	}
}
