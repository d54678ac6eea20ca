/*
 * Runs the gacha scene with a seeded save. A draw with enough points costs ten, saves the new
 * balance and unlocks one new entry, whose help appears when the ball is gone. A draw without
 * enough points only plays the cancel sound.
 */
using System.Linq;
using Xunit;
using static Play;

public class GachaTests
{
	[Fact]
	public void ADrawTakesTenPointsAndUnlocksWhatTheBallHolds()
	{
		// Twenty-five points pay for two draws, so the run below can draw twice and still have
		// points left.
		Start("BoueiPoint", 25);
		bool[] before = null;
		string log = Run("tap ButtonGacha", Is(() => Text("PointLabel") == "25"),
			Is(() => (before = App.ListUnlock.ToArray()) != null),
			"tap ButtonGachaStart", Is(() => App.BoueiPoint == 15 && Saved("BoueiPoint") == "15" && Active("GachaBall(Clone)")),
			"wait 4", Is(() => Active("UnitHelp") && !Active("GachaBall(Clone)")));
		// Single fails unless exactly one flag went from false to true, so each draw must unlock
		// one new entry.
		int unlocked = Enumerable.Range(0, before.Length).Single(i => !before[i] && App.ListUnlock[i]);
		// One flag list covers both tables: indexes 0 to 25 are items and 26 up are units, so
		// index 30 names unit 4.
		string name = unlocked < 26 ? App.ListItemData[unlocked].Name : App.ListUnitData[unlocked - 26].Name;
		Assert.Equal(name, Text("UnitHelp/ButtonUnitHelp/UnitButtonGraphics/UnitName"));
		Assert.Equal("1", Saved("ListUnlock" + unlocked));
		Assert.True(log.IndexOf("se: SE_GACHA_DROP") < log.IndexOf("se: SE_GACHA_GET"));
		string button = unlocked < 26 ? "SelectItemButton " + unlocked : "SelectUnitButton " + (unlocked - 26);
		Run("tap ButtonGacha", "tap ButtonGachaStart", "wait 4",
			"tap UnitHelpClose", Is(() => !Active("UnitHelp") && Text("PointLabel") == "5" && !Find("SceneManager").GetComponent<Gacha>().gacha_now_flg),
			"tap ButtonTitleBack", "tap ButtonEdit", unlocked < 26 ? "tap TabItem" : "tap TabUnit", Is(() => Active(button)));
	}

	[Fact]
	public void ADrawIsRefusedWithoutPointsAndTheButtonsWaitWhileOneRuns()
	{
		Start("BoueiPoint", 5);
		string log = Run("tap ButtonGacha", "tap ButtonGachaStart",
			Is(() => App.BoueiPoint == 5 && !Active("GachaBall(Clone)") && App.ListUnlock.Count(u => u) == 8));
		Assert.Contains("se: SE_CANCEL", log);

		Start("BoueiPoint", 30);
		// The second start tap comes while a draw is running. It must not charge again (30 goes
		// only to 20), and back must not leave the scene until the help is closed.
		Run("tap ButtonGacha", "tap ButtonGachaStart", "tap ButtonGachaStart", "tap ButtonTitleBack",
			Is(() => App.BoueiPoint == 20 && Scene() == "Gacha"), "wait 4", "tap UnitHelpClose", "tap ButtonTitleBack", Is(() => Scene() == "Title"));
		Assert.Equal(9, App.ListUnlock.Count(u => u));
	}
}
