/*
 * Plays the battle scene end to end. Each test calls Start, sometimes with preference keys and
 * values, then gives Run a step list built by Steps: a fixed opening (Level1, or Guns for six
 * gunners) followed by the test's own taps, touches, waits and Is checks. Some tests then search
 * the log string that Run returns. Between steps the helpers reach into the live scene: Scene_
 * takes the Battle component of the object named SceneManager, Unit takes the last object of a
 * name, Enemy clones the first enemy data's prefab at a point, and Triggered reads the stub
 * Animator's trigger set.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class BattleTests
{
	static readonly object[] Level1 = { "tap ButtonStart", "tap ButtonLevel1" };

	// Six gunners across the field, facing up.
	static readonly object[] Guns = { "tap ButtonDirect", "tap ButtonRepeat", "tap UnitButton 0",
		"touch -1.5 -1", "touch -0.9 -1", "touch -0.3 -1", "touch 0.3 -1", "touch 0.9 -1", "touch 1.5 -1" };

	static object[] Steps(object[] first, params object[] steps) { return first.Concat(steps).ToArray(); }

	static Battle Scene_ { get { return Find("SceneManager").GetComponent<Battle>(); } }

	/// <summary>
	/// The last one is taken, so when several units share a name a test gets the one placed most
	/// recently.
	/// </summary>
	static T Unit<T>(string name) where T : Component { return All(name).Last().GetComponent<T>(); }

	static GameObject Enemy(float x, float y)
	{
		return (GameObject)Object.Instantiate(App.ListEnemyData[0].Prefab, new Vector3(x, y, 0), Quaternion.identity);
	}

	static bool Triggered(GameObject go, string trigger) { return go.GetComponent<Animator>().triggers.Contains(trigger); }

	[Fact]
	public void Level1PlaysItsWavesAndAClearOpensLevel2()
	{
		Start();
		// The touch at (-1.5, -1) only shows the direction arrow, and the touch straight above it
		// places the gunner facing 90 degrees and takes ￥50. Five more gunners spend the rest,
		// down to ￥0. So at the wait 5 check, money over 20 counts kills, at ￥20 a kill as the
		// sword test shows, and kills plus survivors must make two. The ￥100 left at the clear
		// matches the 5 BoueiPoint saved.
		string log = Run(Steps(Level1,
			Is(() => Text("MoneyLabel") == "￥300" && Text("UnitButton 0/UnitButtonGraphics/UnitName") == "Gunner" && Text("UnitButton 0/UnitButtonGraphics/UnitPrice") == "￥50"),
			"tap UnitButton 0", "touch -1.5 -1", Is(() => Active("DirectionArrow") && Text("UnitCountLabel") == "0" && Text("MoneyLabel") == "￥300"),
			"touch -1.5 2", Is(() => !Active("DirectionArrow") && Unit<Tama_Gun>("Tama_Gun(Clone)").unit_true_deg == 90 && Text("UnitCountLabel") == "1" && Text("MoneyLabel") == "￥250"),
			"tap ButtonDirect", "tap ButtonRepeat", "tap UnitButton 0", "touch -0.9 -1", "touch -0.3 -1", "touch 0.3 -1", "touch 0.9 -1", "touch 1.5 -1",
			"wait 4", Is(() => Text("WaveLabel") == "Wave 1" && All("Enemy00(Clone)").Count == 0),
			"wait 5", Is(() => Text("WaveLabel") == "Wave 1" && All("Enemy00(Clone)").Count + int.Parse(Text("MoneyLabel").Substring(1)) / 20 == 2),
			"wait 31", Is(() => Text("ResultMenu/ResultLabel") == "STAGE CLEAR" && Text("WaveLabel") == "Wave 2" && Text("MoneyLabel") == "￥100"),
			Is(() => App.LevelUnlock == 1 && Saved("LevelUnlock") == "1" && Saved("BoueiPoint") == "5"),
			"tap ResultOK", Is(() => Scene() == "Title" && Active("UnlockContainer") && App.LevelUnlock == 2),
			"tap ButtonUnlockBack", "tap ButtonStart", "tap ButtonLevel2", Is(() => Scene() == "Battle")));
		Assert.Contains("se: SE_GUN", log);
	}

	[Fact]
	public void AnEnemyThatLandsEndsTheStageAndKeepsThePointsEarned()
	{
		Start("BoueiPoint", 3);
		string money = null;
		float landed = 0;
		// One gunner leaves ￥250, so money above that is kill pay at ￥20 each, and BoueiPoint must
		// gain exactly that many: ￥290 would give 3 + 2 = 5. After GAME OVER, timeScale 0 freezes
		// the landed enemy, the unit button tap, the money and the saved points.
		Run(Steps(Level1, "tap ButtonDirect", "tap UnitButton 0", "touch 0 -1", "wait 40",
			Is(() => Text("ResultMenu/ResultLabel") == "GAME OVER" && Scene_.game_over_flg && !Scene_.clear_flg && App.LevelUnlock == 0),
			Is(() => Saved("BoueiPoint") == "" + App.BoueiPoint && App.BoueiPoint == 3 + (int.Parse(Text("MoneyLabel").Substring(1)) - 250) / 20),
			Is(() => (money = Text("MoneyLabel")) != null && (landed = All("Enemy00(Clone)")[0].transform.position.y) < 0),
			"tap UnitButton 1", "wait 3", Is(() => !Active("UnitButton 1/UnitButtonGraphics/Selected") && Time.timeScale == 0f),
			Is(() => Text("MoneyLabel") == money && All("Enemy00(Clone)")[0].transform.position.y == landed && Saved("BoueiPoint") == "" + App.BoueiPoint),
			"tap ResultOK", Is(() => Scene() == "Title" && Time.timeScale == 1f)));
	}

	// An arrow that hits stops: no velocity, and its next Update keeps the turn the hit gave it.
	static bool Stopped(GameObject arrow)
	{
		// The hit is sent with no collider, and the angle it leaves must survive one Update.
		arrow.SendMessage("OnTriggerEnter2D", null);
		float z = arrow.transform.localEulerAngles.z;
		arrow.SendMessage("Update");
		Vector2 v = arrow.GetComponent<Rigidbody2D>().velocity;
		return v.x == 0 && v.y == 0 && arrow.transform.localEulerAngles.z == z;
	}

	[Fact]
	public void GunFiresBurstsSanASpreadAndBombOnItsAnimation()
	{
		Start();
		// Gun shots come in bursts of three: three by 1.6 s, none more a second later, three more
		// within the next half second. Pellets fan out 15 degrees apart about 90. The bomb sound
		// is absent at 1.9 s and present by 2.1 s.
		Run(Steps(Level1, "tap ButtonDirect", "tap UnitButton 0", "touch -1.5 -1",
			"wait 1.6", Is(() => Count("se: SE_GUN") == 3 && All("Arrow(Clone)").All(a => a.tag == "UnitAttack")),
			Is(() => Stopped(All("Arrow(Clone)")[0])),
			"wait 1", Is(() => Count("se: SE_GUN") == 3),
			"wait 0.5", Is(() => Count("se: SE_GUN") == 6),
			"tap UnitButton 1", "touch 0 -1", "wait 1.6",
			Is(() => Count("se: SE_SHOTGUN") == 1 && All("Pellet(Clone)").Select(p => (int)Mathf.Round(p.transform.localEulerAngles.z)).OrderBy(d => d).SequenceEqual(new[] { 60, 75, 90, 105, 120 })),
			"tap UnitButton 5", "touch 1.5 -1", "wait 1.9", Is(() => Count("se: SE_BOMB") == 0),
			"wait 0.2", Is(() => Count("se: SE_BOMB") == 1 && All("Bomb(Clone)").Count == 1)));
	}

	[Fact]
	public void MagicBeamLastsItsLoopAndIsCutByAHitAndByTheClear()
	{
		Start();
		// The beam shows by 3.2 s, is gone by 4.6 s and is back by 7.7 s. An enemy cloned onto the
		// mage cuts it within 0.1 s. The last check sets clear_flg by an assignment whose value,
		// true, always passes.
		Run(Steps(Level1, "tap ButtonDirect", "tap UnitButton 2", "touch 0 -1",
			"wait 3.2", Is(() => All("Beam(Clone)").Count == 1 && Count("se: SE_BEAM") == 1 && All("Beam(Clone)")[0].tag == "UnitAttack"),
			"wait 1.4", Is(() => All("Beam(Clone)").Count == 0),
			"wait 3.1", Is(() => All("Beam(Clone)").Count == 1),
			Is(() => Enemy(0, -1) != null), "wait 0.1", Is(() => All("Beam(Clone)").Count == 0 && Unit<Tama_Magic>("Tama_Magic(Clone)").HP < 100),
			"tap UnitButton 2", "touch 1.5 -1", "wait 3.2", Is(() => All("Beam(Clone)").Count == 1),
			Is(() => (Scene_.clear_flg = true)), "wait 0.1", Is(() => All("Beam(Clone)").Count == 0)));
	}

	[Fact]
	public void KenSwingsOnlyWhenPlacedAndOnItsTimerWithItsItemOnIt()
	{
		// Item 1 has rate 1.2: the Swordsman's 60 becomes 72.
		Start("ListUserDeckItem4", 1);
		// Before the direction touch, a second with an enemy in reach kills nothing and costs
		// nothing. The price is ￥300 less 72, giving ￥228, and the kill brings it to ￥248. The
		// first swing lands between 1 and 1.4 s after placing; the next enemy lasts past 0.6 s but
		// not 1 s.
		Run(Steps(Level1, "tap UnitButton 4", "touch -1 -1", Is(() => Enemy(-1, -0.4f) != null),
			"wait 1", Is(() => Active("DirectionArrow") && All("Enemy00(Clone)").Count == 1 && Text("MoneyLabel") == "￥300"),
			"touch -1 2", Is(() => Text("MoneyLabel") == "￥228" && Text("UnitCountLabel") == "1"),
			Is(() => Vector3.Distance(All("Item01(Clone)")[0].transform.position, Find("Tama_Ken(Clone)/body").transform.position) < 0.001f),
			"wait 1", Is(() => All("Enemy00(Clone)").Count == 1),
			"wait 0.4", Is(() => All("Enemy00(Clone)").Count == 0 && Text("MoneyLabel") == "￥248"),
			Is(() => Enemy(-1, -0.4f) != null), "wait 0.6", Is(() => All("Enemy00(Clone)").Count == 1),
			"wait 0.4", Is(() => All("Enemy00(Clone)").Count == 0)));
	}

	[Fact]
	public void TateShieldStopsEnemiesUntilItsHitsWearItDown()
	{
		Start();
		GameObject blocked = null;
		// The cloned enemy is held near y = -0.4 while the shield's HP drops below 300. Within 6.5
		// s the shield is gone and the enemy has fallen below -0.5.
		Run(Steps(Level1, "tap ButtonDirect", "tap UnitButton 3", "touch 1 -1",
			Is(() => Find("Tama_Tate(Clone)/shield_hits").layer == 9 && (blocked = Enemy(1, -0.4f)) != null),
			"wait 1", Is(() => System.Math.Abs(blocked.transform.position.y + 0.4f) < 0.05f && Unit<Tama_Tate>("Tama_Tate(Clone)").HP < 300),
			"wait 5.5", Is(() => All("Tama_Tate(Clone)").Count == 0 && Text("UnitCountLabel") == "0" && blocked.transform.position.y < -0.5f)));
	}

	[Fact]
	public void AWallShowsItsDamageAndWhenDestroyedLetsItsUnitsDrop()
	{
		Start();
		GameObject wall = null;
		// The wall counts as a unit, so with the gunner the count is 2. The check wall == null
		// passes once the wall is destroyed, because the Object operator treats a destroyed object
		// as null. After that the gunner falls to ground_y.
		string log = Run(Steps(Level1, "tap ButtonDirect", "tap UnitButton 6", "touch 0 -1", "tap UnitButton 0", "touch 0 -0.6",
			Is(() => (wall = All("Wall_Grass(Clone)")[0]).tag == "Unit" && wall.layer == 10 && Text("UnitCountLabel") == "2"),
			Is(() => Enemy(0.6f, -1) != null), "wait 1", Is(() => Triggered(wall, "damage1") && !Triggered(wall, "damage2")),
			"wait 2.6", Is(() => Triggered(wall, "damage4") && wall != null),
			"wait 0.6", Is(() => wall == null && Text("UnitCountLabel") == "1"),
			"wait 0.5", Is(() => System.Math.Abs(All("Tama_Gun(Clone)")[0].transform.position.y - Scene_.ground_y) < 0.001f)));
		Assert.Contains("se: SE_GRASS", log);
	}

	[Fact]
	public void PlacingModesAndMoneyDecideWhatATouchPlaces()
	{
		Start();
		// With ButtonDirect on, a touch places a unit facing 90 at once and clears the selection,
		// so the second touch places nothing. Tapping ButtonDirect again brings back the direction
		// step, and re-tapping the unit button drops a pending unit with no charge. With repeat
		// on, six gunners bring the money to ￥0, the cost checks show, and further touches place
		// nothing.
		string log = Run(Steps(Level1, "tap ButtonDirect", "tap UnitButton 0", "touch 0 0",
			Is(() => Unit<Tama_Gun>("Tama_Gun(Clone)").unit_true_deg == 90 && !Active("UnitButton 0/UnitButtonGraphics/Selected")),
			"touch 0.5 0", Is(() => All("Tama_Gun(Clone)").Count == 1),
			"tap ButtonDirect", "tap UnitButton 1", "touch -1 0", Is(() => Active("DirectionArrow") && Scene_.setUnitDirFlg),
			"tap UnitButton 1", Is(() => !Active("DirectionArrow") && All("Tama_San(Clone)").Count == 0 && Text("MoneyLabel") == "￥250"),
			"tap ButtonDirect", "tap ButtonRepeat", "tap UnitButton 0", "touch 0.5 0", "touch 1 0", "touch 1.5 0", "touch -0.5 0", "touch -1 0",
			Is(() => All("Tama_Gun(Clone)").Count == 6 && Text("MoneyLabel") == "￥0" && Active("UnitButton 0/UnitButtonGraphics/Selected")),
			Is(() => Active("UnitButton 0/UnitButtonGraphics/CostCheck") && Active("UnitButton 6/UnitButtonGraphics/CostCheck")),
			"touch -1.5 0", Is(() => All("Tama_Gun(Clone)").Count == 6), "tap UnitButton 6"));
		Assert.Contains("no target: UnitButton 6", log);
	}

	[Fact]
	public void TheQuitButtonPausesAndAsks()
	{
		Start();
		// Paused time does not count toward the first wave: five paused seconds show no wave
		// label, and after QuitNo it shows within 4 s.
		Run(Steps(Level1, "tap ButtonQuit", Is(() => Active("QuitMenu") && Scene_.paused_flg && Time.timeScale == 0f),
			"tap UnitButton 0", "wait 5", Is(() => !Active("UnitButton 0/UnitButtonGraphics/Selected") && Text("WaveLabel") == ""),
			"tap QuitNo", Is(() => !Active("QuitMenu") && !Scene_.paused_flg && Time.timeScale == 1f),
			"wait 4", Is(() => Text("WaveLabel") == "Wave 1"),
			"tap ButtonQuit", "tap QuitYes", Is(() => Scene() == "Title" && Time.timeScale == 1f)));
	}

	[Fact]
	public void ClearingASlotStageOpensItsCodeOutput()
	{
		// The code saved for slot 1 must come back unchanged from the password output once the
		// stage is cleared.
		string code = Code("@" + Pair(0, 1) + "@@");
		Start("LevelUnlock", 6, "ListSlotStatus0", 1, "ListSlotData0", code);
		Run(Steps(new object[] { "tap ButtonStageEdit", "tap ButtonSlot1", "tap ButtonSlotPlay" }.Concat(Guns).ToArray(),
			"wait 25", Is(() => Text("ResultMenu/ResultLabel") == "STAGE CLEAR" && App.ListSlotStatus[0] == 2 && Saved("ListSlotStatus0") == "2" && App.LevelUnlock == 6),
			"tap ResultOK", Is(() => Scene() == "Title" && Active("EditMenuContainer") && On("ButtonSlotPassOutput")),
			"tap ButtonSlotPassOutput", Is(() => Text("PassOutputContainer/PasswordLabel") == code)));
	}
}
