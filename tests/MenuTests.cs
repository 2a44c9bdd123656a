/*
 * Plays the menu through its buttons. LoadGame builds the main scene and finds its MenuScreen, and
 * Press gives a button the mouse-down and mouse-up messages and then steps one frame. Each test
 * reads results from the game's fields, the cameras and Player.Records. The first test saves
 * through PlayerPrefs, then reloads after Player.Reset to check what persists. The purchase test
 * sets the Prime31.GoogleIAB fields before loading.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The menu and the help pages in the program's own scene (example/ExampleScene.cs).
public class MenuTests
{
	static MenuScreen LoadGame()
	{
		Player.LoadScene(ExampleScene.BuildMain);
		Player.Step();
		return Object.FindObjectOfType(typeof(MenuScreen)) as MenuScreen;
	}

	// What a touch on the button does once IosTouches has routed it.
	static void Press(ButtonScript bs)
	{
		// With RequireReceiver, Unity logs an error when no component on the object handles the
		// message.
		bs.gameObject.SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		bs.gameObject.SendMessage("OnMouseUp", SendMessageOptions.RequireReceiver);
		Player.Step();
	}

	static bool CameraOn(Component c)
	{
		return c.GetComponent<Camera>().enabled;
	}

	[Fact]
	public void MenuOpensWithItsStatsAndServesItsButtons()
	{
		Player.Reset();
		// Starts with no saved prefs, so the stats read after the restart below come only from
		// this run.
		PlayerPrefs.DeleteAll();
		string ads = Application.persistentDataPath;
		// The ad file names menu_ad.png and the link that the ad button must open; both are
		// written before the scene loads.
		System.IO.File.WriteAllText(System.IO.Path.Combine(ads, "adf.txt"), "3\n1\nMARKET\n1\nXY\nmenu_ad.png\nhttp://example.com/menu_ad\n");
		System.IO.File.WriteAllBytes(System.IO.Path.Combine(ads, "menu_ad.png"), AdsTests.Png(16, 16));
		MenuScreen menu = LoadGame();
		// Removed once the scene has loaded, so later loads from this folder find no ad file.
		System.IO.File.Delete(System.IO.Path.Combine(ads, "adf.txt"));
		ReelControlFSM game = menu.baseGameControlFSM;
		game.cheatStops = new int[] { 0, 48, 2, 31, 8 };	// five H1 on the middle line
		Press(game.spinButton);
		Player.Run(3f);
		Assert.True(menu.gameCenter.achievementArr[6].gameObject.activeSelf);
		Press(game.menuButton);
		Assert.True(CameraOn(menu));
		Assert.False(game.baseCam.enabled);
		// The records are joined into one string because the stats line goes on past coinOut, and
		// Contains on the list matches whole records only.
		Assert.Contains("text: StatsText: Credits bet: 125 Credits won: " + game.coinOut, string.Join("|", Player.Records));
		Assert.True(menu.rateMeDialog.GetComponent<Renderer>().enabled);
		Assert.True(menu.adSGO.GetComponent<Renderer>().enabled);
		Press(menu.adButton);
		Assert.Contains("url: http://example.com/menu_ad", Player.Records);

		Press(menu.calreraWebsiteButton);
		Assert.Contains("url: market://search?q=pub:Example Publisher", Player.Records);
		Press(menu.fantasyModeButton);
		Assert.Equal(menu.fantasyModeButton.ButtonState, game.FantasyMode);
		Press(menu.addCredits);
		Assert.Contains("text: DialogText: Internet connection issue, try later.", Player.Records);
		// After 4.5 s the dialog text is empty; this Contains needs a record that equals the bare
		// prefix.
		Player.Run(4.5f);
		Assert.Contains("text: DialogText: ", Player.Records);

		// the cash-out button starts disabled (MenuScreen.Start); its listener's branch cashes out and saves
		long credits = game.credits;
		Press(menu.cashoutCredits);
		Assert.Equal(credits, game.credits);
		// Sending ButtonPressed straight to the menu runs the cash-out branch that the disabled
		// button's press skipped, and credits drop to 0.
		menu.gameObject.SendMessage("ButtonPressed", menu.cashoutCredits);
		Assert.Equal(0, game.credits);
		Press(menu.returnToGame);
		Assert.False(CameraOn(menu));
		Assert.True(game.baseCam.enabled);

		long won = game.coinOut;

		// a restart: the stats go on, the achievement shows, the toggle shows the saved mode and its first tap turns it off
		Player.Reset();
		menu = LoadGame();
		game = menu.baseGameControlFSM;
		Assert.Equal(0, game.credits);
		Assert.Equal(125, game.coinIn);
		Assert.Equal(won, game.coinOut);
		Assert.True(menu.gameCenter.achievementArr[6].gameObject.activeSelf);
		Press(game.menuButton);
		Press(menu.fantasyModeButton);
		Assert.False(game.FantasyMode);
	}

	[Fact]
	public void PurchaseIsCreditedOnlyWhenTheBillingStandInIsMadeToPay()
	{
		Player.Reset();
		PlayerPrefs.DeleteAll();
		// Set before LoadGame, so the menu finds billing supported, purchases succeeding and one
		// product to offer.
		Prime31.GoogleIAB.billingSupported = true;
		Prime31.GoogleIAB.purchasesSucceed = true;
		Prime31.GoogleIAB.products = new List<Prime31.GoogleSkuInfo>
		{
			new Prime31.GoogleSkuInfo { productId = "com.pelrino.classicfree.play.1000", title = "Credits", price = "$9.99", description = "100000 credits" },
		};
		MenuScreen menu = LoadGame();
		ReelControlFSM game = menu.baseGameControlFSM;
		Press(game.menuButton);
		Press(menu.addCredits);
		ButtonScript buy = null;
		foreach (ButtonScript bs in Object.FindObjectsOfType(typeof(ButtonScript)))
		{
			// The buy button is an instantiated prefab, so it is found by its clone name.
			if (bs.name == "IAPButton(Clone)")
			{
				buy = bs;
			}
		}
		Assert.True(buy.ButtonEnabled);
		Press(buy);
		// 105000 is the 100000 credits named in the product's description on top of the 5000 that
		// a fresh game starts with.
		Assert.Equal(105000, game.credits);
		Assert.Equal(1000, game.FantasyModeIAP);
		Assert.Contains("text: DialogText: Purchased 100000 game credits.  Good Luck!", Player.Records);
	}

	[Fact]
	public void HelpPagesTurnReturnAndShowTheDeviceIdAfterTwentyTaps()
	{
		Player.Reset();
		MenuScreen menu = LoadGame();
		Press(menu.baseGameControlFSM.menuButton);
		Press(menu.helpPaysButton);
		HelpPaysMenu first = menu.helpPaysMenu;
		Assert.True(CameraOn(first));
		Assert.False(CameraOn(menu));

		// Twenty-one ended touches, each followed by a frame, go one past the twenty taps that
		// show the device ID.
		for (int i = 0; i < 21; i++)
		{
			Input.AddTouch(new Vector2(10, 10), TouchPhase.Ended);
			Player.Step();
		}
		// Substring(20) drops the 20-character prefix "text: DeviceIDText: ", and FindLast takes
		// the latest such record.
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Player.Records.FindLast(r => r.StartsWith("text: DeviceIDText: ")).Substring(20));

		Press(first.nextHelpButton);
		Assert.True(CameraOn(first.nextHelpMenu));
		Assert.False(CameraOn(first));
		// The second page's return button goes straight to the main menu, not back to the first
		// help page.
		Press(first.nextHelpMenu.returnToMainMenu);
		Assert.True(CameraOn(menu));
		Assert.False(CameraOn(first.nextHelpMenu));
	}
}
