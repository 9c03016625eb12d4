using UnityEngine;

public static partial class Scenes
{
	// MERCHANT.
	static void Merchant()
	{
	}

	// MAIN_MENU: the news bar, the sale banner and the Facebook reward.
	static void MerchantInMenu()
	{
		Obj("NewsBar", "NewsBar");
		Obj("saleGoToMerchant", "saleGoToMerchant");
		Obj("IncentiveFB", "IncentiveFB");
	}
}
