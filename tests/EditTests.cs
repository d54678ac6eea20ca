/*
 * Drives the deck edit scene through scripted steps, reading each slot's UnitEditButton and its
 * name and price labels. The tests check how drags, tabs, help, saving and cancelling change the
 * deck, and that only a saved deck reaches the next visit and the battle.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class EditTests
{
	static UnitEditButton Slot(int i) { return Find("UnitButton " + i).GetComponent<UnitEditButton>(); }

	static string Name(int i) { return Text("UnitButton " + i + "/UnitButtonGraphics/UnitName"); }

	static string Price(int i) { return Text("UnitButton " + i + "/UnitButtonGraphics/UnitPrice"); }

	[Fact]
	public void TheDeckShowsTheSavedUnitsItemsAndPrices()
	{
		// Item 1 has rate 1.2: the Gunner's 50 becomes 60.
		Start("ListUserDeckItem0", 1, "ListUserDeck4", -1);
		// ListUserDeck4 set to -1 leaves slot 4 empty: blank labels and a background darkened to
		// red 0.5. Slot 0 shows two pictures, one for the unit and one for its item.
		Run("tap ButtonEdit",
			Is(() => Scene() == "Edit" && Name(0) == "Gunner＋" && Price(0) == "￥60"),
			Is(() => Name(1) == "Shotgunner" && Price(1) == "￥80" && Name(6) == "Grass Wall"),
			Is(() => Name(4) == "" && Price(4) == "" && Find("UnitButton 4/UnitButtonGraphics/BG").GetComponent<UI2DSprite>().color.r == 0.5f),
			Is(() => Find("UnitButton 0/UnitButtonGraphics/UnitPictureContainer").GetComponentsInChildren<UI2DSprite>(true).Length == 2, "unit and item pictures"));
	}

	[Fact]
	public void DropsPlaceUnitsEquipItemsAndSwapSlots()
	{
		Start("ListUnlock0", 1, "ListUnlock2", 1, "ListUserDeckItem1", 2);
		// Unit 4 already held slot 2, so dropping it on slot 0 empties slot 2 and clears slot 0's
		// item. An item likewise leaves slot 1 when it is equipped on slot 0. Slot 6 refuses item
		// 0. A slot-to-slot drag swaps both unit and item. Dropping a slot on a list button
		// changes neither: slot 1 keeps unit 3. The log must hold exactly two cancel sounds.
		string log = Run("tap ButtonEdit",
			"drag SelectUnitButton 4 UnitButton 0", Is(() => Slot(0).userDeckUnitID == 4 && Slot(0).EquipItemID == -1 && Slot(2).userDeckUnitID == -1 && Name(2) == ""),
			"tap TabItem", "drag SelectItemButton 2 UnitButton 0", Is(() => Slot(0).EquipItemID == 2 && Slot(1).EquipItemID == -1 && Name(1) == "Shotgunner"),
			"drag SelectItemButton 0 UnitButton 6", Is(() => Slot(6).EquipItemID == -1),
			"drag UnitButton 0 UnitButton 7", Is(() => Slot(7).userDeckUnitID == 4 && Slot(7).EquipItemID == 2 && Slot(0).userDeckUnitID == 17 && Name(0) == "Metal Wall"),
			"tap TabUnit", "drag UnitButton 1 SelectUnitButton 0", Is(() => Slot(1).userDeckUnitID == 3 && Find("SelectUnitButton 0").GetComponent<UnitEditButton>().userDeckUnitID == 0));
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(log, "se: SE_CANCEL").Count);
	}

	[Fact]
	public void TabsSwitchTheListsAndLockedEntriesAreNotOffered()
	{
		Start("ListUnlock5", 1, "ListUnlock45", 1);
		Run("tap ButtonEdit", Is(() => Active("UnitsMenu") && !Active("ItemsMenu") && !Active("EnemysMenu")),
			Is(() => Active("SelectUnitButton 0") && Active("SelectUnitButton 17") && !Active("SelectUnitButton 6")),
			"tap TabItem", Is(() => Active("ItemsMenu") && !Active("UnitsMenu") && Active("SelectItemButton 5") && !Active("SelectItemButton 4")),
			Is(() => Text("SelectItemButton 5/UnitButtonGraphics/UnitName") == "Power Ring"),
			"tap TabEnemy", Is(() => Active("EnemysMenu") && !Active("ItemsMenu") && Active("SelectUnitButton 19") && !Active("SelectUnitButton 18")));
	}

	[Fact]
	public void ATapOpensTheHelpOfASlotOrAListButton()
	{
		Start("ListUserDeckItem0", 3, "ListUnlock1", 1);
		// While the help is open, a tap on another slot leaves it showing the first unit. An
		// item's help leaves the unit name blank.
		Run("tap ButtonEdit", "tap UnitButton 0",
			Is(() => Active("UnitHelp") && Text("UnitHelp/ButtonUnitHelp/UnitButtonGraphics/UnitName") == "Gunner"),
			Is(() => Text("UnitHelp/ButtonUnitHelp/UnitButtonGraphics/ItemName") == "Round Shield"),
			"tap UnitButton 1", Is(() => Text("UnitHelp/ButtonUnitHelp/UnitButtonGraphics/UnitName") == "Gunner", "paused"),
			"tap UnitHelpClose", Is(() => !Active("UnitHelp")),
			"tap TabItem", "tap SelectItemButton 1",
			Is(() => Text("UnitHelp/ButtonUnitHelp/UnitButtonGraphics/ItemName") == "Leather Armor" && Text("UnitHelp/ButtonUnitHelp/UnitButtonGraphics/UnitName") == ""),
			"tap UnitHelpClose", "tap TabUnit", "tap SelectUnitButton 2", Is(() => Text("UnitHelp/ButtonUnitHelp/UnitButtonGraphics/UnitName") == "Bomber"));
	}

	[Fact]
	public void SavingKeepsTheDeckForTheNextVisitAndTheBattleAndCancelDoesNot()
	{
		Start();
		// Swapping slots 0 and 1 and saving stores the Shotgunner's ID 3 in slot 0. The later swap
		// is cancelled, so slot 2 stays Mage, and the battle deck shows the saved order.
		Run("tap ButtonEdit", "drag UnitButton 0 UnitButton 1", "tap ButtonSave", Is(() => Active("SaveMenu") && Active("PauseBG")),
			"tap SaveMenuClose", Is(() => !Active("SaveMenu")),
			"tap ButtonSave", "tap SaveOK", Is(() => Scene() == "Title"));
		Assert.Equal("3", Saved("ListUserDeck0"));
		Run("tap ButtonEdit", Is(() => Name(0) == "Shotgunner" && Name(1) == "Gunner"),
			"drag UnitButton 2 UnitButton 3", "tap ButtonCancel", "tap CancelOK", Is(() => Scene() == "Title"),
			"tap ButtonEdit", Is(() => Name(2) == "Mage"),
			"tap ButtonCancel", "tap CancelOK", "tap ButtonStart", "tap ButtonLevel1",
			Is(() => Text("UnitButton 0/UnitButtonGraphics/UnitName") == "Shotgunner" && Text("UnitButton 1/UnitButtonGraphics/UnitPrice") == "￥50"));
	}
}
