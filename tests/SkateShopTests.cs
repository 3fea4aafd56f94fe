/*
 * Checks the shop's two pages, EXP bundles and items, and what buying does to the profile.
 * OpenShop starts a game, names the rider, lets setup change the profile and then taps SHOP, so
 * the shop reads those changes as it opens. Purchases go through RRIAP, which fails unless told
 * otherwise; Paid sets TestPaid around a run of commands so the store answers paid, then clears
 * it. Text walks a slash-separated object path under the shop's prefab to its label, and the tests
 * compare labels, title colours, popups, billing and analytics lines with the profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EldaDor;
using EldaDor.UI;
using RRPlugin;
using UnityEngine;
using Xunit;

public class SkateShopTests
{
	/// <summary>Starts the game with a named rider, lets setup change the profile, then opens the shop from the main menu.</summary>
	static List<string> OpenShop(Action<SnowboardPlayerProfile> setup = null, string device = "phone")
	{
		Play.Start(device: device);
		Play.Do("type rider", "tap BTN_OK");
		// setup runs between name entry and opening the shop, so its changes are in place when the
		// shop first draws.
		if (setup != null)
			setup(Play.Profile);
		return Play.Do("tap SHOP");
	}

	/// <summary>Runs the commands with the store answering paid.</summary>
	static List<string> Paid(params string[] commands)
	{
		// The finally puts the store back to failing even if a command throws, so later commands
		// are unpaid by default.
		RRIAP.TestPaid = true;
		try { return Play.Do(commands); }
		finally { RRIAP.TestPaid = false; }
	}

	static SpriteText Text(string path)
	{
		// The first part is looked up under the prefab root and each later part under the one
		// before, as in BTN_PACK_ITEMS_1/NORMAL/TITLE.
		string[] parts = path.Split('/');
		GameObject root = Play.Find<SkateShopHandler>().prefabGO;
		GameObject go = Utils.FindChildByName(root, parts[0]);
		for (int i = 1; i < parts.Length; i++)
			go = Utils.FindChildByName(go, parts[i]);
		return go.GetComponent<SpriteText>();
	}

	[Fact]
	public void OpeningShowsTheExpBundlesTheHeaderTheTipAndOwnedItemsGreyed()
	{
		// Owning double EXP greys the first item and swaps its text for the disabled info.
		List<string> opened = OpenShop(p => { p.profileEXP = 1234; p.IsDoubleEXP = true; });
		Assert.Contains("scene: skate_shop", opened);
		// The first-pack tip shows while no bundle has been bought.
		Assert.Contains("popup: Tip | Your first EXP pack counts double! | BTN_OK", opened);
		string[] screen = Play.Do("tap BTN_OK", "screen").ToArray();
		Assert.Contains("TAB_EXP [ON]", screen);
		Assert.Contains("NAME: Name: RIDER", screen);
		Assert.Contains("PTS: 1,234 EXP", screen);
		// All eight EXP bundles show on the EXP page, and no item buttons do.
		for (int i = 1; i <= 8; i++)
			Assert.Contains("[BTN_PACK_EXP_" + i + "]", screen);
		Assert.DoesNotContain(screen, l => l.StartsWith("[BTN_PACK_ITEMS"));
		Assert.Equal(Language.Get("in_app_doubleexp_items_1_info_disabled"), Text("BTN_PACK_ITEMS_1").text);
		Assert.Equal(Color.gray, Text("BTN_PACK_ITEMS_1/NORMAL/TITLE").color);
		Assert.NotEqual(Color.gray, Text("BTN_PACK_ITEMS_2/NORMAL/TITLE").color);
		Assert.DoesNotContain(Play.Lines, l => l.Contains("exception"));

		// Once a bundle was bought the tip isn't shown any more.
		Assert.DoesNotContain(OpenShop(p => p.HasPurchasedFirstBundle = true), l => l.StartsWith("popup:"));
	}

	[Fact]
	public void TabsSwitchThePagesAndTheirPanelTexts()
	{
		OpenShop();
		string[] items = Play.Do("tap BTN_OK", "tap TAB_ITEMS", "screen").ToArray();
		Assert.Contains("TAB_ITEMS [ON]", items);
		Assert.Contains("TAB_EXP [OFF]", items);
		Assert.Contains("PANEL_TEXT: " + Language.Get("skate_shop_items_panel_text"), items);
		Assert.Contains("[BTN_PACK_ITEMS_6]", items);
		Assert.DoesNotContain("[BTN_PACK_EXP_1]", items);
		string[] exp = Play.Do("tap TAB_EXP", "screen").ToArray();
		Assert.Contains("TAB_EXP [ON]", exp);
		Assert.Contains("PANEL_TEXT: " + Language.Get("skate_shop_exp_panel_text"), exp);
		Assert.DoesNotContain("[BTN_PACK_ITEMS_1]", exp);
	}

	[Fact]
	public void UnpaidPurchaseShowsThePriceThenTheErrorAndChangesNothing()
	{
		// Without Paid the store fails: the price popup comes first with no billing, confirming
		// reaches the store, and the failure popup leaves EXP and the first-bundle flag unchanged.
		OpenShop(p => p.profileEXP = 500);
		List<string> confirm = Play.Do("tap BTN_OK", "tap BTN_PACK_EXP_3");
		Assert.Contains("popup: Buy | Buy Novice pack for $2.99? | BTN_CONFIRM BTN_CANCEL", confirm);
		Assert.DoesNotContain(confirm, l => l.StartsWith("billing:"));
		List<string> bought = Play.Do("tap BTN_CONFIRM");
		Assert.Contains("billing: purchase iapbundle_novice: failed", bought);
		Assert.Contains(bought, l => l.StartsWith("popup: Failed | " + Language.Get("popup_inapp_error_text")));
		Assert.Equal(500, Play.Profile.profileEXP);
		Assert.False(Play.Profile.HasPurchasedFirstBundle);

		// Cancelling the confirm popup doesn't go to the store.
		Play.Do("tap BTN_OK", "tap TAB_ITEMS", "tap BTN_PACK_ITEMS_4");
		Assert.DoesNotContain(Play.Do("tap BTN_CANCEL"), l => l.StartsWith("billing:"));
		Assert.Empty(Play.Profile.purchasedLevels);
	}

	[Fact]
	public void WithoutAStorePriceThePurchaseGoesStraightToTheStore()
	{
		ProductDefinition product = PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_QUADEXP_GEN);
		string price = product.Price;
		try
		{
			// With no price the confirm popup is skipped and the tap goes straight to the store;
			// the finally restores the shared product's price for later tests.
			product.Price = string.Empty;
			OpenShop();
			List<string> lines = Play.Do("tap BTN_OK", "tap TAB_ITEMS", "tap BTN_PACK_ITEMS_2");
			Assert.DoesNotContain(lines, l => l.StartsWith("popup: Buy"));
			Assert.Contains("billing: purchase quadexp_gen: failed", lines);
		}
		finally { product.Price = price; }
	}

	[Fact]
	public void OwnedOrNeedlessProductsAreRefusedWithoutThePopupOrTheStore()
	{
		// Unlimited EXP refuses every bundle and itself.
		OpenShop(p => p.IsUnlimitedEXP = true);
		Play.Do("tap BTN_OK");
		// A refused product prints nothing at all.
		Assert.Empty(Play.Do("tap BTN_PACK_EXP_1"));
		Assert.Empty(Play.Do("tap TAB_ITEMS", "tap BTN_PACK_ITEMS_3"));

		// Quad EXP refuses double and quad; double refuses only double.
		OpenShop(p => p.IsQuadEXP = true);
		Assert.Empty(Play.Do("tap BTN_OK", "tap TAB_ITEMS", "tap BTN_PACK_ITEMS_1", "tap BTN_PACK_ITEMS_2"));
		OpenShop(p => p.IsDoubleEXP = true);
		Play.Do("tap BTN_OK", "tap TAB_ITEMS");
		Assert.Empty(Play.Do("tap BTN_PACK_ITEMS_1"));
		// Double EXP still lets quad be bought.
		Assert.Contains(Play.Do("tap BTN_PACK_ITEMS_2"), l => l.StartsWith("popup: Buy | Buy Quad EXP"));

		// Everything of a kind unlocked refuses its unlock.
		OpenShop(p =>
		{
			// Buying every level, board and character leaves nothing to unlock, so all three
			// unlocks are refused and greyed.
			foreach (SnowboardLevelDefinition level in SnowboardGameDatabase.Instance.LevelDefinitions)
				p.AddNewLevelPurchase(level.ID);
			foreach (SnowboardBoardDefinition board in SnowboardGameDatabase.Instance.BoardDefinitions)
				p.AddNewBoardPurchase(board.ID);
			foreach (SnowboardCharacterDefinition character in SnowboardGameDatabase.Instance.CharacterDefinitions)
				p.GetCharacterProgress(character.ID).isPurchased = true;
		});
		Assert.Empty(Play.Do("tap BTN_OK", "tap TAB_ITEMS", "tap BTN_PACK_ITEMS_4", "tap BTN_PACK_ITEMS_5", "tap BTN_PACK_ITEMS_6"));
		Assert.Equal(Color.gray, Text("BTN_PACK_ITEMS_5/NORMAL/TITLE").color);
	}

	[Fact]
	public void PaidBundlesAddTheirExpAndOnlyTheFirstCountsDoubleAndLogsItsEvents()
	{
		// The session count set here is reported with the first purchase.
		OpenShop(p => p.TotalSessionsBeforeIAP = 3);
		List<string> first = Paid("tap BTN_OK", "tap BTN_PACK_EXP_1", "tap BTN_CONFIRM");
		Assert.Contains("billing: purchase iapbundle_poseur: paid", first);
		Assert.Contains("analytics: Shop_FirstTimeEXPBundlePurchased {FirstTimeEXPPurchase=01_Poseur}", first);
		Assert.Contains("analytics: Shop_SessionsBeforeFirstPurchase {SessionsBeforePurchase=3}", first);
		Assert.Contains("analytics: Shop_EXPPurchased_NEW {EXPBundlePurchased=01_Poseur}", first);
		// The first Poseur pack gives 10,000 EXP while the second adds 5,000, to 15,000, so only
		// the first counted double.
		Assert.Equal(10000, Play.Profile.profileEXP);
		Assert.True(Play.Profile.HasPurchasedFirstBundle);
		// The gain shows beside the header, which stays at 0 until the count rolls in during the
		// wait, after which the gain label hides.
		Assert.Equal("+10,000 EXP", Text("EXP").text);
		Assert.False(Text("EXP").IsHidden());
		Assert.Equal("0 EXP", Text("PTS").text);
		Play.Do("wait 6");
		Assert.Equal("10,000 EXP", Text("PTS").text);
		Assert.True(Text("EXP").IsHidden());

		// A bundle's own amount after the first.
		List<string> lines = Paid("tap BTN_OK", "tap BTN_PACK_EXP_1", "tap BTN_CONFIRM");
		Assert.DoesNotContain(lines, l => l.Contains("FirstTime"));
		Assert.Equal(15000, Play.Profile.profileEXP);
	}

	[Fact]
	public void PaidMultipliersSetTheirFlagsAndGreyOut()
	{
		OpenShop(p => p.profileEXP = 100);
		// A multiplier sets its flag, leaves EXP at 100 and greys its button.
		List<string> lines = Paid("tap BTN_OK", "tap TAB_ITEMS", "tap BTN_PACK_ITEMS_1", "tap BTN_CONFIRM");
		Assert.Contains("analytics: Shop_ItemPurchased_NEW {ItemPurchased=02_DoubleEXPGen}", lines);
		Assert.Contains("popup: " + Language.Get("popup_sucessful_title") + " | " + Language.Get("popup_item_doubleexp_text") + " | BTN_OK", lines);
		Assert.True(Play.Profile.IsDoubleEXP);
		Assert.Equal(100, Play.Profile.profileEXP);
		Assert.Equal(Color.gray, Text("BTN_PACK_ITEMS_1/NORMAL/TITLE").color);

		Paid("tap BTN_OK", "tap BTN_PACK_ITEMS_2", "tap BTN_CONFIRM");
		Assert.True(Play.Profile.IsQuadEXP);
		Assert.Equal(Language.Get("in_app_quadexp_items_2_info_disabled"), Text("BTN_PACK_ITEMS_2").text);

		Paid("tap BTN_OK", "tap BTN_PACK_ITEMS_3", "tap BTN_CONFIRM");
		Assert.True(Play.Profile.IsUnlimitedEXP);
		// Unlimited EXP shows 999,999 and greys the EXP bundles, down to the last.
		Assert.Equal("999,999 EXP", Text("PTS").text);
		Assert.Equal(Color.gray, Text("BTN_PACK_EXP_8/NORMAL/TITLE").color);
	}

	[Fact]
	public void PaidUnlocksUnlockShowTheirPopupThenAnAchievementRollsIntoTheHeader()
	{
		OpenShop(p => p.profileEXP = 1000);
		List<string> lines = Paid("tap BTN_OK", "tap TAB_ITEMS", "tap BTN_PACK_ITEMS_5", "tap BTN_CONFIRM");
		// Unlocking all boards shows its success popup and greys the button.
		Assert.Contains("popup: " + Language.Get("popup_sucessful_title") + " | " + Language.Get("popup_item_unlockboards_text") + " | BTN_OK", lines);
		Assert.True(Play.Profile.HasUnlockedAllBoards());
		Assert.Equal(Color.gray, Text("BTN_PACK_ITEMS_5/NORMAL/TITLE").color);

		// Closing it brings the achievement popup; closing that adds 2,500 EXP, from 1,000 to
		// 3,500.
		List<string> achievement = Play.Do("tap BTN_OK");
		Assert.Contains(achievement, l => l.StartsWith("popup: " + Language.Get("achievement_unlocked_title")));
		Assert.Contains("ALL_BOARDS", Play.Profile.UnlockedAchievements);
		Play.Do("tap BTN_OK");
		Assert.Equal(3500, Play.Profile.profileEXP);
		Assert.Equal("+2,500 EXP", Text("EXP").text);
		Play.Do("wait 6");
		Assert.Equal("3,500 EXP", Text("PTS").text);

		// Levels and riders unlock the same way, and the riders unlock earns its own achievement.
		Paid("tap BTN_PACK_ITEMS_4", "tap BTN_CONFIRM", "tap BTN_OK");
		Assert.True(Play.Profile.HasUnlockedAllLevels());
		Paid("tap BTN_OK", "tap BTN_OK", "tap BTN_PACK_ITEMS_6", "tap BTN_CONFIRM", "tap BTN_OK");
		Assert.True(Play.Profile.HasUnlockedAllRiders());
		Assert.Contains("ALL_RIDERS", Play.Profile.UnlockedAchievements);
	}

	[Fact]
	public void TheOfferButtonStaysHidden()
	{
		Play.Start(device: "firetv");
		// On firetv the offer button is not shown, while the EXP page text is.
		string[] screen = Play.Do("tap BTN_OK", "type rider", "tap BTN_OK", "tap SHOP", "tap BTN_OK", "screen").ToArray();
		Assert.DoesNotContain("[BTN_OFFER]", screen);
		Assert.Contains("PANEL_TEXT: " + Language.Get("skate_shop_exp_panel_text"), screen);
	}

	[Fact]
	public void BackReturnsToTheSceneThatOpenedTheShop()
	{
		OpenShop();
		Assert.Contains("scene: main_menu", Play.Do("tap BTN_OK", "tap BTN_BACK"));

		// Opened from the congratulations screen: back to the scene before it.
		OpenShop();
		// Marking the previous scene as congratulations after the shop opened makes back go to the
		// scene before it, level selection.
		SnowboardMenuHelper.Instance.KEY_PREV_SCENE = SnowboardConst.CONGRATS;
		SnowboardMenuHelper.Instance.CongratsHandlerHelper.PREV_SCENE = SnowboardConst.LEVEL_SELECTION;
		Assert.Contains("scene: level_selection", Play.Do("tap BTN_OK", "tap BTN_BACK"));
	}

	[Fact]
	public void GamepadMovesAlongTheGraphSwitchesTabsAndIgnoresOkOnTabs()
	{
		Play.Start();
		// The key ok closes the opening tip from the gamepad, and focus then starts on back.
		Play.Do("type rider", "tap BTN_OK", "pad on", "tap SHOP", "key ok");
		SkateShopHandler shop = Play.Find<SkateShopHandler>();
		Assert.Equal("OnBack", shop.currentNav.CallBack);
		// Up then right reaches the sixth EXP bundle, whose ok opens its price popup.
		Play.Do("key up", "key right");
		Assert.Equal("OnBuyExp6", shop.currentNav.CallBack);
		Assert.Contains("popup: Buy | Buy Master pack for $19.99? | BTN_CONFIRM BTN_CANCEL", Play.Do("key ok"));
		// Right then ok in the popup closes it without buying, and focus returns to the bundle.
		Play.Do("key right", "key ok");
		Assert.Null(PopUpController.GetInstance().ActivePopup);
		Assert.Equal("OnBuyExp6", shop.currentNav.CallBack);

		// Up to the first row, then to the EXP tab; right onto the items tab switches the page.
		Play.Do("key up");
		// Each up moves one row: from the sixth bundle to the second, then onto the EXP tab.
		Assert.Equal("OnBuyExp2", shop.currentNav.CallBack);
		Play.Do("key up");
		Assert.Equal("OnExpTab", shop.currentNav.CallBack);
		// Moving right onto the items tab switches the page, but ok on a tab does nothing.
		Assert.Contains("TAB_ITEMS [ON]", Play.Do("key right", "screen"));
		Assert.Equal("OnItemsTab", shop.currentNav.CallBack);
		Assert.DoesNotContain(Play.Do("key ok"), l => l.StartsWith("popup:"));
		Play.Do("key down");
		// Down from the items tab lands on the third item; up and left return to the EXP tab and
		// its page.
		Assert.Equal("OnBuyItem3", shop.currentNav.CallBack);
		Assert.Contains("TAB_EXP [ON]", Play.Do("key up", "key left", "screen"));
		Assert.Contains("scene: main_menu", Play.Do("key back"));
	}
}
