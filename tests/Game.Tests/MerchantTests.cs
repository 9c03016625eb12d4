using System;
using System.IO;
using System.Linq;
using Xunit;

// Jobs 15, 16 and 27: the merchant, buying with money, the news bar and the sale banner.
public class MerchantTests
{
	// A returning player whose cached sale list holds today's entries only ("" for none).
	static string Save(string today = "")
	{
		string save = Play.Returning();
		string sale = Directory.GetFiles(save, "*sale.json").Single();
		File.WriteAllText(sale, "{" + string.Join(",", Enumerable.Range(1, 31).Select(d => "\"" + d + "\":[" +
			(d == DateTime.Now.Day ? today : "{\"merchandiseID\":\"3001\",\"CornerRGB\":\"1,1,1\",\"CornerTag\":\"X\",\"salePercent\":0.5}") + "]")) + "}");
		return save;
	}

	static string Merchant(string save, string commands)
	{
		return Play.Run(save, "wait 3;tap merchantBtn;wait 1;" + commands);
	}

	// Job 15: each category lists its items; buying with coins and with credits adds the item and spends the
	// money, saved; the older screen shows them as the player's, in the same session too, and sells the one picked.
	[Fact]
	public void CategoriesAndBuyingWithCoinsAndCredits()
	{
		string save = Save();
		string[] shown = Play.Shows(Merchant(save, "tap showWeapon;show;tap backBtn;tap showArmory;show;tap backBtn;tap showSupplies;show;tap backBtn;" +
			"tap showCurrency;show;tap backBtn;tap showTrinkets;show;tap coinsBuyBtn;show;tap yesBtn;tap creditBuyBtn;show;tap yesBtn;show;" +
			"tap backBtn;tap backBtn;wait 3;tap merchantBtn;wait 1;tap bag2;show"));
		Assert.Contains("panelTitle: WEAPONS\n", shown[0]);
		Assert.Contains("title: Ion Carbine\n", shown[0]);
		Assert.Contains("lockTxt: Unlock at level 3\n", shown[0]);
		Assert.Contains("title: Weave Robe\n", shown[1]);
		Assert.Contains("title: Chest Key\n", shown[2]);
		Assert.Contains("title: 150 Credits\n", shown[3]);
		Assert.Contains("title: Jet Boots\n", shown[4]);
		Assert.Contains("infoTxt: This will cost 500 coins, are you sure ?", shown[5]);
		Assert.Contains("infoTxt: This will cost 15 credits, are you sure ?", shown[6]);
		Assert.Contains("coinsText: 500\ncreditsText: 5\n", shown[7]);
		Assert.Contains("nameText: Lucky Charm\npriceText: Sale Price: 250 Coins\n", shown[8]);

		string again = Merchant(save, "tap bag0;show;tap bag1;show;tap sellButton;tap showTrinkets;tap coinsBuyBtn;tap yesBtn");
		Assert.Contains("coinsText: 500\ncreditsText: 5\nnameText: Lucky Charm\n", again);
		Assert.Contains("nameText: Shield Chip\npriceText: Sale Price: 1500 Coins", again);
		string after = Merchant(save, "tap bag0;show;tap bag1;show");
		Assert.Equal(2, Play.Shows(after).Count(s => s.Contains("coinsText: 1500\ncreditsText: 5\nnameText: Lucky Charm\n")));
	}

	// Job 13: picking a weapon of two hero classes or of one in the older screen's bag shows its sale price.
	[Fact]
	public void TheOlderScreenPricesAWeapon()
	{
		string save = Save();
		Play.SetSaved(save, "equipmentIDList", "1200|1015");
		string[] shown = Play.Shows(Merchant(save, "tap bag0;show;tap bag1;show"));
		Assert.Contains("nameText: Ion Carbine\npriceText: Sale Price: 400 Coins\n", shown[0]);
		Assert.Contains("nameText: Pulse Rifle\npriceText: Sale Price: 0 Coins\n", shown[1]);
	}

	// Job 13: what the older screen sells is gone from the bag on the next start.
	[Fact]
	public void WhatTheOlderScreenSellsIsGoneOnTheNextStart()
	{
		string save = Save();
		Play.SetSaved(save, "equipmentIDList", "1200|1015");
		Merchant(save, "tap bag0;tap sellButton");
		Assert.Contains("coinsText: 1400\ncreditsText: 20\nnameText: Pulse Rifle\n", Merchant(save, "tap bag0;show"));
	}

	// Job 16: a credit pack bought with money goes to the store, which answers unpaid: the waiting shield lifts
	// and nothing is added.
	[Fact]
	public void BuyingCreditsWithMoneyEndsUnpaid()
	{
		string output = Merchant(Save(), "tap Buy099;show;frames 2;show");
		string[] shown = Play.Shows(output);
		Assert.Contains("StoreKit: buy credits1", output);
		Assert.Contains("PlayHaven: purchase credits1 Cancel", output);
		Assert.Contains("creditsFront(Clone)", shown[0]);
		Assert.DoesNotContain("creditsFront(Clone)", shown[1]);
		Assert.Contains("creditsText: 20\n", shown[1]);
		Assert.DoesNotContain("purchaseCredit.BuyCancel_CallBack", output);

		// The same from the combined armory's credit packs.
		output = Play.Run(Save(), "wait 3;tap gearBtn;wait 2;send ButtonEven Buy499;show;frames 2;show");
		shown = Play.Shows(output);
		Assert.Contains("PlayHaven: purchase credits3 Cancel", output);
		Assert.Contains("creditsFront(Clone)", shown[0]);
		Assert.DoesNotContain("creditsFront(Clone)", shown[1]);
	}

	// Job 27: the news bar and the sale banner open the merchant at their item and back leads home; the
	// Facebook reward shows its amount and a coin.
	[Fact]
	public void NewsBarAndSaleBannerOpenTheirItem()
	{
		string output = Play.Run(Save(), "wait 3;show;tap NewsBar;wait 1;show;tap backBtn;wait 1;tap saleGoToMerchant;wait 1;show;tap backBtn;wait 1;show");
		string[] shown = Play.Shows(output);
		Assert.Contains("newsText: New at the merchant: the Power Cell trinket!\n", shown[0]);
		Assert.Contains("rewardAmount: And get 500\ncoinIcon\n", shown[0]);
		Assert.DoesNotContain("creditIcon", shown[0]);
		Assert.StartsWith("merchant\n", shown[1]);
		Assert.Contains("panelTitle: TRINKETS\n", shown[1]);
		Assert.Contains("panelTitle: TRINKETS\n", shown[2]);
		Assert.StartsWith("mainMenu\n", shown[3]);
		Assert.Equal(2, output.Split("__>shen me ;;;200").Length - 1);
	}

	// Too poor: the offer leads to the currency page at the coin or the credit packs; Supernova stays locked.
	[Fact]
	public void TooPoorLeadsToTheCurrencyPage()
	{
		string output = Merchant(Save(), "tap showSupplies;tap coinsBuyBtn;tap noBtn;tap coinsBuyBtn;show;tap yesBtn;show;tap backBtn;" +
			"tap showTrinkets;tap creditBuyBtn;tap yesBtn;tap creditBuyBtn;show;tap yesBtn;show;tap backBtn;tap showHighlyDifficult;show");
		string[] shown = Play.Shows(output);
		Assert.Matches("track declinePurchase .*\"item\":\"9901\"", output);
		Assert.Contains("infoTxt: Not enongh coins ! Do you want to buy some ?", shown[0]);
		Assert.Contains("panelTitle: CURRENCY\n", shown[1]);
		Assert.Contains("infoTxt: Not enongh credits ! Do you want to buy some ?", shown[2]);
		Assert.Contains("panelTitle: CURRENCY\n", shown[3]);
		Assert.Contains("__>shen me ;;;0 ", output.Substring(output.IndexOf("enongh coins")));
		Assert.Contains("__>shen me ;;;400 ", output.Substring(output.IndexOf("enongh credits")));
		Assert.Contains("infoTxt: You can't go here.", shown[4]);
	}

	// Today's sale (keyed by the day of the month) lowers a coin and a credit price, shown and charged, with the
	// time left; another day's entry does not apply, and a list with no entry for today leaves the list prices.
	[Fact]
	public void TodaysSalePrice()
	{
		string sale = "{\"merchandiseID\":\"3000\",\"CornerRGB\":\"255,64,0\",\"CornerTag\":\"HOT\",\"salePercent\":0.5}," +
			"{\"merchandiseID\":\"3002\",\"CornerRGB\":\"255,64,0\",\"CornerTag\":\"HOT\",\"salePercent\":0.5}";
		string output = Merchant(Save(sale), "tap showTrinkets;show;tap coinsBuyBtn;tap yesBtn;tap creditBuyBtn;tap yesBtn;show");
		string[] shown = Play.Shows(output);
		Assert.Contains("title: Lucky Charm\ndes: LUCK +5\nprice: 250\n", shown[0]);
		Assert.Contains("tagText: HOT\n", shown[0]);
		Assert.Matches("timer: .+ hours left!\npercentage: 50%\nsale: 500\n", shown[0]);
		Assert.Contains("title: Power Cell\ndes: ATK +8\nprice: 900\n", shown[0]);
		Assert.Contains("title: Shield Chip\ndes: DEF +6\nprice: 8\n", shown[0]);
		Assert.Contains("coinsText: 750\ncreditsText: 12\n", shown[1]);
		Assert.Matches("track itemPurchase (?=.*\"price\":250\\b)(?=.*\"listPrice\":500\\b)", output);

		string save = Play.Returning();
		File.WriteAllText(Directory.GetFiles(save, "*sale.json").Single(), "{}");
		Assert.Contains("title: Lucky Charm\ndes: LUCK +5\nprice: 500\n", Merchant(save, "tap showTrinkets;show"));
	}
}
