/*
 * Checks the rules under the menu jobs: what the save keeps or rejects, how screen size picks the
 * aspect flags, how a missing network or pack file surfaces, and how billing reports change coins.
 * Settings put in environment variables here are cleared by the base class's Dispose. Billing
 * results are pushed through the report hooks directly rather than through the shop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : MenuTest
{
	/// <summary>
	/// Builds a billing result carrying only the product and state that the coin rules read.
	/// </summary>
	static GooglePurchase Purchase(string productId, GooglePurchase.GooglePurchaseState state)
	{
		return new GooglePurchase { productId = productId, purchaseState = state };
	}

	[Fact]
	public void TheNextStartLoadsProgressAndCoinsButIgnoresASaveOfAnotherVersion()
	{
		globals.CurrentLiga = 4;
		globals.gameLeague[2, 5] = 1;
		globals.gameLeagueStar[3, 2] = 3;
		globals.LeagueLock[3] = 1;
		globals.loadedgameLeague[1] = 3;
		globals.userCoinNum = 1234;
		// The restart below reads back each saved field.
		globals.Save();
		Restart();
		Assert.Equal(4, globals.CurrentLiga);
		Assert.Equal(1, globals.gameLeague[2, 5]);
		Assert.Equal(3, globals.gameLeagueStar[3, 2]);
		Assert.Equal(1, globals.LeagueLock[3]);
		Assert.Equal(3, globals.loadedgameLeague[1]);
		Assert.Equal(1234, globals.userCoinNum);
		byte[] save = File.ReadAllBytes(saveFile);
		// After the fifth byte is overwritten, the restart loads none of the saved progress or
		// coins.
		save[4] = (byte)'9';
		File.WriteAllBytes(saveFile, save);
		Restart();
		Assert.Equal(0, globals.LeagueLock[3]);
		Assert.Equal(0, globals.userCoinNum);
	}

	/// <summary>
	/// Width-to-height ratios 1.775, 1.5 and 1.6 each set one flag, and 1024x768 (about 1.33) sets
	/// none.
	/// </summary>
	[Theory]
	[InlineData("1136x640", true, false, false)]
	[InlineData("960x640", false, true, false)]
	[InlineData("1280x800", false, false, true)]
	[InlineData("1024x768", false, false, false)]
	public void TheAspectFlagsFollowTheScreen(string screen, bool iphone5, bool normal, bool per10)
	{
		Environment.SetEnvironmentVariable("UNITY_SCREEN", screen);
		Restart();
		Assert.Equal(iphone5, globals.bIphone5);
		Assert.Equal(normal, globals.bNormal);
		Assert.Equal(per10, globals.b16per10);
	}

	[Fact]
	public void WithoutNetworkOrPackTheMessageBoxSaysWhyAndLeaguesWaitForItsClose()
	{
		globals.LeagueLock[4] = 1;
		Press("OnClick_Play", "OnClick_Gspanel_League");
		// Without network, the league choice shows the no-internet message. While that box is
		// open, later choices start no download, and the current league stays 1.
		Environment.SetEnvironmentVariable("UNITY_REACHABILITY", "NotReachable");
		Press("OnMode_Novice");
		Assert.True(Shown("MessagePanel"));
		Assert.Equal("No Internet access! Please try again later.", Message);
		Environment.SetEnvironmentVariable("UNITY_REACHABILITY", null);
		Press("OnMode_Novice", "OnMode_XXL");
		Assert.DoesNotContain("WWW", Log);
		Assert.Equal(1, globals.CurrentLiga);
		Press("MessagePanelClose");
		Assert.False(Shown("MessagePanel"));
		// The save folder holds no pack file, so the download fails. The message names the missing
		// file, the panel stays put and the pack stays unloaded.
		Environment.SetEnvironmentVariable("UNITY_PACK_FOLDER", Path.GetDirectoryName(saveFile));
		Press("OnMode_Novice");
		Assert.True(Shown("MessagePanel"));
		Assert.Contains("liga01.unity3d", Message);
		Assert.Equal("LEAGUE_PANEL", scene.State);
		Assert.Equal(0, globals.loadedgameLeague[0]);
	}

	[Fact]
	public void AResumeRestartsADownloadThatThePauseBroke()
	{
		Press("OnClick_Play", "OnClick_Gspanel_League");
		// The first request fails against the empty folder. After the pause, the folder setting is
		// cleared, so the resumed request finds the pack, and the loading flag is reset.
		Environment.SetEnvironmentVariable("UNITY_PACK_FOLDER", Path.GetDirectoryName(saveFile));
		scene.menu.gameObject.SendMessage("OnMode_Novice");
		Frames(1);
		Engine.Pause(true);
		Environment.SetEnvironmentVariable("UNITY_PACK_FOLDER", null);
		Engine.Pause(false);
		scene.Run();
		Assert.Equal(2, Count("WWW.LoadFromCacheOrDownload"));
		Assert.False(Shown("MessagePanel"));
		Assert.Equal("LEVEL_BY_LEVEL", scene.State);
		Assert.Equal(3, globals.loadedgameLeague[0]);
		Assert.False(globals.bAssetsBeginLoading);
	}

	[Fact]
	public void AStorePurchaseCreditsCoinsDropsTheBannerForGoodAndIsConsumed()
	{
		// Coin pack b credits 40000 and sets the bought flag. The flag survives a restart, and the
		// banner is then never created.
		GoogleIABManager.ReportPurchase(Purchase("trucksim_np_coin_b", GooglePurchase.GooglePurchaseState.Purchased));
		Assert.Equal(40000, globals.userCoinNum);
		Assert.True(globals.bCoinBuyed);
		Assert.Contains("AdMobAndroid.destroyBanner", Log);
		Assert.Contains("GoogleIAB.consumeProduct: trucksim_np_coin_b", Log);
		Restart();
		Assert.True(globals.bCoinBuyed);
		Assert.DoesNotContain("createBanner", Log);
	}

	[Fact]
	public void RefundsCancellationsAndOwnedItemsAreSettledAndConsumed()
	{
		// Refunding pack a takes back 20000 (50000 to 30000) and clears the bought flag. A
		// cancellation changes no coins, but both are consumed. An owned pack c found in the
		// inventory credits 100000 (30000 to 130000).
		globals.userCoinNum = 50000;
		globals.bCoinBuyed = true;
		GoogleIABManager.ReportPurchase(Purchase("trucksim_np_coin_a", GooglePurchase.GooglePurchaseState.Refunded));
		Assert.Equal(30000, globals.userCoinNum);
		Assert.False(globals.bCoinBuyed);
		Assert.Contains("GoogleIAB.consumeProduct: trucksim_np_coin_a", Log);
		GoogleIABManager.ReportPurchase(Purchase("trucksim_np_coin_c", GooglePurchase.GooglePurchaseState.Canceled));
		Assert.Equal(30000, globals.userCoinNum);
		Assert.Contains("GoogleIAB.consumeProduct: trucksim_np_coin_c", Log);
		GoogleIABManager.ReportInventory(new List<GooglePurchase> { Purchase("trucksim_np_coin_c", GooglePurchase.GooglePurchaseState.Purchased) });
		Assert.Equal(130000, globals.userCoinNum);
		Assert.Contains("GoogleIAB.consumeProducts: trucksim_np_coin_c", Log);
	}
}
