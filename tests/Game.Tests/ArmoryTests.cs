using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Jobs 10-14: the armory (COMBINED_ARMORY's sub-screen "A", the older ARMORY screen and its repair screen).
public class ArmoryTests
{
	const string Armory = "wait 3;send NavMenu navToTeam;wait 2;";
	const string OldArmory = "wait 3;send MainBtnHandler gotoToArmory;wait 2;";

	// A returning player whose bag holds these items (ids, as the merchant sells them), with these coins and chests.
	static string Save(string bag, int coins = 1000, int box = 2, int key = 1)
	{
		string save = Play.Returning();
		Play.SetSaved(save, "equipmentIDList", bag, "coins", coins, "box", box, "boxKey", key);
		return save;
	}

	[Fact]
	public void PickAHeroEquipUnequipTurnPagesAndTheOlderScreen()
	{
		// Cadet Vest (MARINE, DEF 10), six weapons, the chest and the key: two pages.
		string save = Save("2000|1015|1030|1045|1060|1075|1090");
		string first = Play.Run(save, Armory + "tap iconTANK;wait 1;show;tap iconMARINE;wait 1;drag bag0 armor;wait 1;show");
		Assert.Contains("TANK(Clone)\n", first);
		Assert.Contains("attNum: 22\ndefNum: 20", first);
		Assert.Contains("attNum: 30\ndefNum: 22", first);

		// The first hired hero of the list, the wizard, is shown first.
		string again = Play.Run(save, Armory + "show;tap iconMARINE;wait 1;show;send ButtonEven NextPage;wait 1;drag armor bag3;wait 1;show");
		Assert.Contains("pageText: 1/2\nattNum: 34\ndefNum: 6", again);
		Assert.Contains("pageText: 1/2\nattNum: 30\ndefNum: 22", again);
		Assert.Contains("pageText: 2/2\nattNum: 30\ndefNum: 12", again);

		string last = Play.Run(save, Armory + "tap iconMARINE;wait 1;show;send ButtonEven NextPage;wait 1;tap bag0;wait 1;show;send ButtonEven PreviousPage;wait 1;show");
		Assert.Contains("defNum: 12", last);
		Assert.Contains("nameSpriteText: Cadet Vest", last);
		Assert.Contains("pageText: 1/2", last.Substring(last.LastIndexOf("scene ")));

		// The older screen: an item dragged from the bag onto the weapon slot arms the chosen hero.
		string old = Play.Run(save, OldArmory + "tap iconMARINE;wait 1;drag cell0 oldWeapon;wait 1;show");
		Assert.Contains("nameText: Pulse Rifle", old);
		Assert.Contains("attackText: 45", old);
		Assert.Contains("Weapons__Weapons", old);
	}

	// The older screen: an item dropped on a filled slot of another type goes back to its cell and is put on its own
	// slot after; more items than the bag's cells are laid out and arranged.
	[Fact]
	public void TheOlderScreenSendsAMismatchBackAndTakesMoreItemsThanCells()
	{
		string output = Play.Run(Save("1015|2000", 1000, 0, 0), OldArmory + "tap iconMARINE;wait 1;drag cell0 oldWeapon;wait 1;drag cell1 oldWeapon;wait 1;drag cell1 oldArmor;wait 1;show");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("attackText: 45\ndefenseText: 22", output);

		output = Play.Run(Save(string.Join("|", Enumerable.Repeat("1015", 25)), 1000, 0, 0), OldArmory + "send Armory_ButtonEven Auto;wait 1;tap iconMARINE;wait 1;drag cell0 oldWeapon;wait 1;show");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("attackText: 45", output);
	}

	[Fact]
	public void UpgradeSpendsCoinsAndTooPoorGoesToTheMerchant()
	{
		string save = Save("1015");
		string first = Play.Run(save, Armory + "tap bag0;wait 1;send ButtonEven ShowUp;send Up_Re_ButtonEven Upgrade;wait 1;show");
		Assert.Contains("nameSpriteText: Pulse Rifle Lv2", first);
		Assert.Contains("track upgrades", first);

		string again = Play.Run(save, Armory + "tap bag0;wait 1;show;send ButtonEven Back;wait 1;send MainBtnHandler gotoToArmory;wait 1;show");
		Assert.Contains("nameSpriteText: Pulse Rifle Lv2", again);
		Assert.Contains("moneyLable: 800Coins  20Credits", again);

		string poor = Play.Run(Save("1015", 100), Armory + "tap bag0;wait 1;send ButtonEven ShowUp;wait 1;show;tap yesBtn;wait 2;show");
		Assert.Contains("infoTxt: You need more Coins to upgrade the item. Would you like to buy more Coins?", poor);
		Assert.Contains("scene merchant", poor);
		Assert.Contains("panelTitle: CURRENCY", poor);
		Assert.Contains("coinsText: 100\n", poor);
	}

	[Fact]
	public void RepairOneFinishesAfterItsTimeAndRepairAllAtOnce()
	{
		string save = Play.Returning();
		string first = Play.Run(save, OldArmory + "show;tap repairBtn;wait 1;show;sleep 3;wait 1;show;tap repairAllBtn;wait 1;show");
		string[] shows = first.Split("scene armory").Skip(1).ToArray();
		Assert.Contains("moneyLable: 1000Coins  20Credits", shows[0]);
		Assert.Contains("moneyLable: 950Coins  20Credits", shows[1]);
		Assert.Contains("availability: Need Repair\narmoryIcon\nrepairIcon(Clone)\navailability: 30%", shows[1]);
		Assert.Contains("availability: 100%\narmoryIcon\nrepairIcon(Clone)\navailability: 30%", shows[2]);
		Assert.Contains("moneyLable: 950Coins  10Credits", shows[3]);
		Assert.Equal(6, Regex.Matches(shows[3], "availability: 100%").Count);

		Assert.Contains("moneyLable: 950Coins  10Credits", Play.Run(save, OldArmory + "show"));
	}

	[Fact]
	public void SellGivesHalfThePriceBack()
	{
		string save = Save("1220");
		string first = Play.Run(save, Armory + "tap bag0;wait 1;send ButtonEven ShowSell;show;send ButtonEven Sell;wait 1;tap bag0;wait 1;show");
		Assert.Contains("nameSpriteText4: Sell Breacher Hammer for", first);
		Assert.Contains("sellText: 600", first);
		Assert.Contains("nameSpriteText: Spoils of War Chest", first.Substring(first.LastIndexOf("scene ")));

		string again = Play.Run(save, Armory + "tap bag0;wait 1;show;send ButtonEven Back;wait 1;send MainBtnHandler gotoToArmory;wait 1;show");
		Assert.Contains("nameSpriteText: Spoils of War Chest", again);
		Assert.Contains("moneyLable: 1600Coins  20Credits", again);
	}

	[Fact]
	public void OpenAChestWithTheKeyThenWithoutOne()
	{
		string save = Play.Returning();
		string first = Play.Run(save, Armory + "tap bag0;wait 1;show;send ChestBox_ButtonEven OpenChestBox;wait 1;show;tap bag0;wait 1;send ButtonEven gotoMerchant;wait 2;show");
		Assert.Contains("chanceBoxTip: Do you want to open the Spoils of War Chests with 1 Chest key? (You have 1 Chest keys now.)", first);
		Assert.Contains("chestBoxST: 1\nkeyChestBoxST: 0", first);
		string item = Regex.Match(first, "nameObj: (.+)").Groups[1].Value;
		Assert.NotEmpty(item);
		Assert.Contains("scene merchant", first);
		Assert.Contains("panelTitle: SUPPLIES", first);

		string again = Play.Run(save, Armory + "tap bag0;wait 1;show");
		Assert.Contains("chestBoxST: 1\nkeyChestBoxST: 0", again);
		Assert.Contains("nameSpriteText: " + item + "\n", again);
	}

	[Fact]
	public void ExactlyEnoughCoinsUpgradeAndTheTopLevelCostsNothingMore()
	{
		// Pulse Rifle Lv2: 400 coins to Lv3, the last level.
		string output = Play.Run(Save("1016", 400), Armory + "tap bag0;wait 1;send ButtonEven ShowUp;send Up_Re_ButtonEven Upgrade;wait 1;"
			+ "tap bag0;wait 1;send ButtonEven ShowUp;send Up_Re_ButtonEven Upgrade;wait 1;show;send ButtonEven Back;wait 1;send MainBtnHandler gotoToArmory;wait 1;show");
		Assert.DoesNotContain("infoTxt", output);
		Assert.Contains("nameSpriteText: Pulse Rifle Lv3", output);
		Assert.Contains("moneyLable: 0Coins  20Credits", output);
	}

	[Fact]
	public void TheHeroRefusesAnotherClassItemAndAWeaponStaysOnUntilSwapped()
	{
		// Riot Baton (TANK) and Pulse Rifle (MARINE, ATK 15), for the marine.
		string save = Save("1000|1015");
		string first = Play.Run(save, Armory + "tap iconMARINE;wait 1;drag bag0 weapon;wait 1;show;drag bag1 weapon;wait 1;show;drag weapon bag3;wait 1;show");
		string[] attack = Regex.Matches(first, "attNum: (\\d+)").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(new[] { "30", "45", "45" }, attack);
		Assert.Contains("attNum: 45", Play.Run(save, Armory + "tap iconMARINE;wait 1;show"));

		// A trinket is for every hero, whatever class the data names: Power Cell (ATK 8) marked for the tank.
		save = Save("3001", 1000, 0, 0);
		Play.EditGameData(save, d => d.Replace("<item id=\"3001\" type=\"Trinkets\"", "<item id=\"3001\" type=\"Trinkets\" specialType=\"TANK\""));
		Assert.Contains("attNum: 38", Play.Run(save, Armory + "tap iconMARINE;wait 1;drag bag0 trinket2;wait 1;show"));
	}

	[Fact]
	public void TheLastChestLeavesTheBagAndTheKeysStay()
	{
		string output = Play.Run(Save("", 1000, 1, 2), Armory + "tap bag0;wait 1;send ChestBox_ButtonEven OpenChestBox;wait 1;tap bag1;wait 1;show");
		Assert.Contains("chestBoxST: 0\nkeyChestBoxST: 1", output);
		// The bag is now the key, then the item: bag1 holds what the chest gave.
		Assert.Contains("nameSpriteText: " + Regex.Match(output, "nameObj: (.+)").Groups[1].Value + "\n", output);
	}
}
