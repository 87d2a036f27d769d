/*
 * Each test builds a Game, sometimes seeded with pref lines, and drives it with the host's text
 * commands such as "tap NAME", "wait SECONDS", "type TEXT", "back", "pause" and "resume". It then
 * checks scene objects, files in the save folder, prefs.txt and the logged output. The helpers are
 * imported statically from Game, so O, Text, Coins and Worn always read the scene built by the
 * latest Game or Restart. Some tests set statics between commands, such as Parser.onSalePercent or
 * AndroidSide.UnityPlayer.currentActivity.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

// One test for each thing the player does, played through the host's scene with the player's commands.
public class PlayerActions
{
	/// <summary>
	/// Its GetJar sends ReciveJar with "500" to GetJarReciverManager at once, and the purchases
	/// test sees this as coins going from 1000 to 1500.
	/// </summary>
	class PaidActivity : AndroidSide.Activity
	{
		public override void GetJar() { GameObject.Find("GetJarReciverManager").SendMessage("ReciveJar", "500"); }
	}

	[Fact]
	public void Start_IntroThenPlay_ThousandCoinsAndStartingOutfit()
	{
		// With no prefs, the intro camera stays shown until the Play tap, and the game opens with
		// 1000 coins.
		Game g = new Game();
		Assert.True(O("Camera intro").activeInHierarchy);
		g.Run(Play);
		Assert.False(O("Camera intro").activeInHierarchy);
		Assert.Equal(1000, Coins);
		Assert.True(Worn("1_GEO_Odeca_Majica02") && Worn("1_GEO_Odeca_Pantalone02") && Worn("1_GEO_Cipele01"));
		Assert.False(Worn("1_GEO_Odeca_Majica01") || Worn("1_GEO_Odeca_Pantalone01"));
		Assert.False(Shown("Grudi_Gore") || Shown("Kukovi_Guza"));
		Assert.True(Shown("Stomak_Ledja_Dole"));
		Assert.Equal("sminka01", DollMat("Glava").GetTexture("_DecalTex").name);
		Assert.Equal("oci01", DollMat("Glava", 4).mainTexture.name);
		Colour(DollMat("Grudi_Gore").color, 1, 0.87, 0.77);
	}

	[Fact]
	public void Language_ChosenTextsStayAfterRestart_ArabicFixed()
	{
		Game g = new Game();
		g.Run("tap ButtonLanguage", "tap _srb");
		Assert.Equal("Играј", Text("Play"));
		Assert.Equal("Уклони рекламе", Text("RemoveAds"));
		Assert.Equal("Врати куповине", Text("Restore"));
		Assert.Equal("FallBack", O("Play").GetComponent<TextMesh>().font.name);
		Assert.Equal("Zastava_srb", O("ButtonLanguage").GetComponent<SpriteRenderer>().sprite.name);
		// Restart rebuilds the scene from the same folder, so the Cyrillic text must come back
		// from the saved choosenLanguage pref.
		g.Restart();
		Assert.Equal("Играј", Text("Play"));
		g.Run("tap ButtonLanguage", "tap _ar");
		// The expected Arabic word is built with its characters in reverse order, so the shown
		// text is stored back to front.
		Assert.Equal(new string("العب".Reverse().ToArray()), Text("Play"));
		Assert.Contains("string choosenLanguage = _ar", g.Prefs);
	}

	[Fact]
	public void Category_ShowsItsItems_AccessoriesBringResetButtons()
	{
		// In Category_2 only item0_0 and item0_1 are active, and only item0_1 shows its lock
		// (child 0), whose own first child holds the price 600.
		Game g = new Game().Run(Play, "tap Category_2");
		Near(-3.9, Y("scroll holder"));
		Assert.True(O("item0_1").activeSelf);
		Assert.False(O("item0_2").activeSelf);
		Assert.Equal("thumb_haljina02", O("item0_1").renderer.material.mainTexture.name);
		Assert.False(O("item0_0").transform.GetChild(0).gameObject.activeSelf);
		Assert.True(O("item0_1").transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("600", O("item0_1").transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text);
		Assert.False(O("Reset dugmici").activeSelf);
		// Category_4 has items item0_0 to item0_4 and is the one that brings up the Reset dugmici
		// buttons.
		g.Run("tap Category_4");
		Assert.True(O("item0_4").activeSelf && !O("item0_5").activeSelf);
		Assert.True(O("Reset dugmici").activeSelf);
		Near(-2.6, Y("DUGMICI dressup malecki_11"));
	}

	[Fact]
	public void Dress_ItemsGoOnTheDoll_DressTakesOffTopAndTrousers_OutfitBackAfterRestart()
	{
		// Seeds two prefs under the thumbnail names thumb_sminka02 and thumb_oci02; the later
		// Category_6 taps then put sminka02 and oci02 on the head material.
		Game g = new Game("int thumb_sminka02 = 1", "int thumb_oci02 = 1");
		g.Run(Play, "tap Category_5", "tap item0_1");
		Assert.True(Worn("1_GEO_Kosa02"));
		Colour(O("1_GEO_Kosa02").transform.FindChild("GEO_Kosa02").renderer.material.color, 0.9, 0.8, 0.5);
		g.Run("tap Category_2", "tap item0_0");
		Assert.True(Worn("1_GEO_Odeca_Haljina01"));
		Assert.False(Worn("1_GEO_Odeca_Majica02") || Worn("1_GEO_Odeca_Pantalone02"));
		Assert.False(Shown("Stomak_Ledja_Dole"));
		Assert.True(Shown("Noga_Butina_Levo_Gore") && Shown("Ledja"));
		g.Run("tap Category_6", "tap item0_1", "tap item0_3", "tap item0_5");
		// Checked once right after dressing and again after Restart, so the outfit must be rebuilt
		// from the save folder.
		Action dressed = () =>
		{
			Assert.Equal("sminka02", DollMat("Glava").GetTexture("_DecalTex").name);
			Assert.Equal("oci02", DollMat("Glava", 4).mainTexture.name);
			Colour(DollMat("Grudi_Gore").color, 0.76, 0.57, 0.45);
			Colour(DollMat("Glava").color, 0.76, 0.57, 0.45);
		};
		dressed();
		g.Restart();
		Assert.True(Worn("1_GEO_Kosa02") && Worn("1_GEO_Odeca_Haljina01") && Worn("1_GEO_Cipele01"));
		Assert.False(Worn("1_GEO_Odeca_Majica02") || Worn("1_GEO_Odeca_Pantalone02"));
		Assert.False(Shown("Stomak_Ledja_Dole"));
		dressed();
	}

	[Fact]
	public void Buy_LockedItemBoughtAndKept_TooFewCoinsRefused()
	{
		// These two prefs start the game with 300 coins instead of 1000, so one 200-coin item
		// leaves 100 and the next purchase cannot be paid.
		Game g = new Game("int isFirstStart = 1", "int myMoney = 300").Run(Play);
		// Set after Play so the price is the full 200; it is set again after Restart before the
		// category opens.
		Parser.onSalePercent = 0;
		g.Run("tap Category_0", "tap item0_1");
		GameObject kupi = O("item0_1").transform.GetChild(2).gameObject;
		Assert.True(kupi.activeSelf);
		Assert.Equal("Buy 200", kupi.transform.GetChild(0).GetComponent<TextMesh>().text);
		g.Run("tap Kupi");
		Assert.Equal(100, Coins);
		// A bought item hides both its buy button (child 2) and its lock (child 0), and after
		// Restart tapping it no longer offers a purchase.
		Assert.False(kupi.activeSelf || O("item0_1").transform.GetChild(0).gameObject.activeSelf);
		g.Restart();
		Parser.onSalePercent = 0;
		g.Run(Play, "tap Category_0");
		Assert.Equal(100, Coins);
		Assert.False(O("item0_1").transform.GetChild(0).gameObject.activeSelf);
		g.Run("tap item0_1");
		Assert.False(O("item0_1").transform.GetChild(2).gameObject.activeSelf);
		// With 100 coins the purchase in Category_1 is refused: coins stay 100, the lock stays,
		// and the coins panel moves into view (y between -8.1 and -2.9).
		g.Run("tap Category_1", "tap item0_1", "tap Kupi");
		Assert.Equal(100, Coins);
		Assert.True(O("item0_1").transform.GetChild(0).gameObject.activeSelf);
		Assert.InRange(Y("InApp panel"), -8.1, -2.9);
	}

	[Fact]
	public void RemoveAccessories_ResetButtonTakesOffItsLayer_SavedOutfitForgetsIt()
	{
		Game g = new Game().Run(Play, "tap Category_4", "tap item0_0");
		Assert.True(Worn("1_GEO_Torba09"));
		Assert.Equal("HolderTorbicaRame", O("1_GEO_Torba09").transform.parent.gameObject.name);
		Assert.True(O("DUGMICI dressup malecki_14").renderer.enabled);
		Assert.Equal("item_0###4", File.ReadAllLines(g.SaveFile("DressedItem.txt"))[4]);
		g.Run("tap DUGMICI dressup malecki_14");
		Assert.False(Worn("1_GEO_Torba09"));
		Assert.False(O("DUGMICI dressup malecki_14").renderer.enabled);
		Assert.Equal("null###0", File.ReadAllLines(g.SaveFile("DressedItem.txt"))[4]);
		g.Restart();
		Assert.False(Worn("1_GEO_Torba09"));
	}

	[Fact]
	public void Backgrounds_EachButtonShowsItsBackground()
	{
		Game g = new Game().Run(Play);
		// Each pair is a button and the index of the only Pozadina_ object it should leave active;
		// the last pair repeats the first to check switching back.
		foreach (var (button, shown) in new[] { ("Pozadina dugme1", 2), ("Pozadina dugme002", 1), ("Pozadina dugme003", 0), ("Pozadina dugme1", 2) })
		{
			g.Run("tap " + button);
			for (int i = 0; i < 3; i++) Assert.Equal(i == shown, O("Pozadina_" + i).activeSelf);
		}
	}

	[Fact]
	public void PhotoMode_InAndOut_CameraBackgroundOnSwitchedOff()
	{
		Game g = new Game().Run(Play, "tap ScreenShot");
		Assert.NotNull(GameObject.Find("ScreenShotPlay"));
		Assert.True(O("ScreenShotClose").renderer.enabled && O("CameraPlay").activeSelf);
		Near(-3, O("Leva dugmad").transform.localPosition.x);
		GameObject phone = O("PhoneCamera");
		Assert.False(phone.activeSelf);
		g.Run("tap CameraPlay");
		Assert.True(phone.activeSelf && O("Interfejs splash ekran_6").activeSelf);
		// The WebCamTexture stub names its texture after the device, so a changed name after
		// tapping ekran_6 means the other camera was opened.
		string first = phone.renderer.material.mainTexture.name;
		g.Run("tap Interfejs splash ekran_6");
		Assert.NotEqual(first, phone.renderer.material.mainTexture.name);
		Assert.IsType<WebCamTexture>(phone.renderer.material.mainTexture);
		g.Run("tap ScreenShotClose");
		Assert.False(phone.activeSelf || O("CameraPlay").activeSelf || O("ScreenShotClose").renderer.enabled);
		Assert.True(GameObject.Find("ScreenShot").renderer.enabled);
		Near(0, O("Leva dugmad").transform.localPosition.x);
	}

	[Fact]
	public void Photo_ShutterWritesPngShownInTheFrame_FrameCloses()
	{
		Game g = new Game().Run(Play, "tap ScreenShot", "tap Interfejs splash ekran_3", "wait 2");
		byte[] png = File.ReadAllBytes(g.SaveFile("Screenshot0.png"));
		// The first eight bytes must be the PNG signature, and bytes 20 to 23 are the big-endian
		// height in the IHDR chunk: 0, 0, 2, 208 gives 2 * 256 + 208 = 720.
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		Assert.Equal(720, (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23]);
		Assert.Equal(720, O("SLIKA textura").renderer.material.mainTexture.height);
		// The frame rests at y 0.3 while the photo shows and is back at 12 after closing; a second
		// shutter tap writes Screenshot1.png, so the file number counts up.
		Near(0.3, O("okvir slike").transform.position.y);
		Assert.True(O("Share IKONE").activeSelf);
		Assert.False(O("Interfejs splash ekran_3").activeSelf);
		g.Run("tap OkvirSlikeClose", "wait 2");
		Near(12, O("okvir slike").transform.position.y);
		Assert.True(O("Interfejs splash ekran_3").activeSelf);
		g.Run("tap Interfejs splash ekran_3", "wait 2");
		Assert.True(File.Exists(g.SaveFile("Screenshot1.png")));
	}

	[Fact]
	public void Gallery_PhotoCopiedWithToast()
	{
		Game g = new Game().Run(Play, "tap ScreenShot", "tap Interfejs splash ekran_3", "wait 2", "tap Share ikone_3");
		// Share ikone_3 copies Screenshot0.png byte for byte into the Gallery folder and logs the
		// toast.
		Assert.Equal(File.ReadAllBytes(g.SaveFile("Screenshot0.png")), File.ReadAllBytes(g.SaveFile("Gallery/Screenshot0.png")));
		Assert.Contains("Toast: Image saved to gallery", g.Out);
	}

	[Fact]
	public void Share_TypedTextGoesToFacebook_TwitterAndInstagramGetPhoto()
	{
		Game g = new Game().Run(Play, "tap ScreenShot", "tap Interfejs splash ekran_3", "wait 2", "tap Share ikone_0");
		Assert.True(O("HolderTextInput").activeSelf);
		// The typed text is posted into the facebook folder as a .txt file, with a .png copy of
		// the photo under the same name beside it.
		g.Run("tap GetTastature", "type Look at her", "enter");
		Assert.False(O("HolderTextInput").activeSelf);
		Assert.Contains("granted email,publish_actions", g.Out);
		string post = Directory.GetFiles(g.SaveFile("facebook"), "*.txt").Single();
		Assert.Equal("Look at her", File.ReadAllText(post));
		Assert.Equal(File.ReadAllBytes(g.SaveFile("Screenshot0.png")), File.ReadAllBytes(Path.ChangeExtension(post, "png")));
		g.Run("tap Share ikone_1", "tap Share ikone_2");
		Assert.Contains("Share to Twitter: " + g.SaveFile("Screenshot0.png"), g.Out);
		// Twitter gets the typed text, looked for only in output after its log line; Instagram
		// gets LanguageManager.shareTextInstagram instead.
		Assert.Contains("\"Look at her\"", g.Out.Substring(g.Out.IndexOf("Share to Twitter")));
		Assert.Contains("Share to Instagram: " + g.SaveFile("Screenshot0.png"), g.Out);
		Assert.Contains("\"" + LanguageManager.shareTextInstagram + "\"", g.Out);
	}

	[Fact]
	public void LikePage_FiveHundredCoinsOnceAfterResume_ButtonGoes()
	{
		Game g = new Game().Run(Play, "tap InApp_0");
		Assert.True(O("LikeFacebook").activeSelf);
		// The 500 coins arrive only at the next resume after the tap, and only once; a second
		// pause and resume gives nothing more.
		g.Run("tap LikeFacebook");
		Assert.Equal(1000, Coins);
		g.Run("pause", "resume");
		Assert.Equal(1500, Coins);
		Assert.False(O("LikeFacebook").activeSelf);
		g.Run("pause", "resume", "tap Plane016", "tap InApp_0");
		Assert.Equal(1500, Coins);
		Assert.False(O("LikeFacebook").activeSelf);
	}

	[Fact]
	public void DailyReward_DayOldOffersStreakAmount_MissedDayStartsAgain()
	{
		// Ago(1.05) puts the last claim 25.2 hours back, so at level 2 the offer is 90. Claiming
		// gives 1000 + 90 = 1090, disables the collider and saves level 3.
		Game g = new Game("string LastDailyRewards = " + Ago(1.05), "int DailyRewadsLevel = 2");
		Assert.Equal("90", Text("Claim coins tekst"));
		Near(0, Y("Claim money_2"));
		g.Run(Play, "tap Claim money_1");
		Assert.Equal(1090, Coins);
		Assert.False(O("Claim money_1").collider.enabled);
		Near(10, Y("Claim money_2"));
		Assert.Contains("int DailyRewadsLevel = 3", g.Prefs);
		// A second Game with a claim 3 days old shows 30, the amount a broken streak starts again
		// from.
		new Game("string LastDailyRewards = " + Ago(3), "int DailyRewadsLevel = 2");
		Assert.Equal("30", Text("Claim coins tekst"));
	}

	[Fact]
	public void NewItems_TwoDaysLater_JoinCategoriesMarkedNew_CardShowsThemAndCloses()
	{
		// Ago(2.05) puts the last start 49.2 hours back with dayNotification 0, so the new-items
		// card opens by itself, listing four thumbnails in this order.
		Game g = new Game("string LastStartTime = " + Ago(2.05), "int dayNotification = 0");
		Assert.InRange(Y("Kartica pokloni_2"), -8.1, -2.9);
		Assert.Equal("Great new items", Text("Naslov"));
		string[] shown = Enumerable.Range(0, 6).Select(i => O("Poklon_" + i)).Where(p => p.activeSelf).Select(p => p.renderer.material.mainTexture.name).ToArray();
		Assert.Equal(new[] { "thumb_majica04", "thumb_haljina03", "thumb_kosa04", "thumb_sminka03" }, shown);
		Assert.Equal("New", O("Poklon_0").transform.GetChild(0).GetComponent<TextMesh>().text);
		// thumb_majica04 now appears as item0_2 in Category_0, marked new by its child 1, which
		// the older item0_1 keeps hidden.
		g.Run(Play, "tap Category_0");
		Assert.Equal("thumb_majica04", O("item0_2").renderer.material.mainTexture.name);
		Assert.True(O("item0_2").transform.GetChild(1).gameObject.activeSelf);
		Assert.False(O("item0_1").transform.GetChild(1).gameObject.activeSelf);
		g.Run("tap Kartica pokloni_2");
		Near(0, Y("Kartica pokloni_2"));
		Assert.Contains("int dayNotification = 1", g.Prefs);
	}

	[Fact]
	public void Sale_LockedItemCostsSeventyPercent()
	{
		Game g = new Game().Run(Play);
		// Thirty percent off the 200 price gives 200 * 0.7 = 140, leaving 1000 - 140 = 860.
		Parser.onSalePercent = 30;
		g.Run("tap Category_0", "tap item0_1");
		Assert.Equal("Buy 140", O("item0_1").transform.GetChild(2).GetChild(0).GetComponent<TextMesh>().text);
		g.Run("tap Kupi");
		Assert.Equal(860, Coins);
	}

	[Fact]
	public void Notifications_FirstStartSchedulesThreeWithOwnIds()
	{
		new Game();
		var n = AndroidSide.Activity.notifications;
		// The time ranges allow a tenth of an hour between scheduling and the check.
		Assert.Equal(new[] { 1112331, 1112332, 1112333 }, n.Keys.OrderBy(k => k));
		Assert.Equal("New item received", n[1112331].text);
		Assert.InRange((n[1112331].fires - DateTime.Now).TotalHours, 47.9, 48);
		Assert.Equal("Daily rewards", n[1112333].text);
		Assert.InRange((n[1112333].fires - DateTime.Now).TotalHours, 23.9, 24);
		Assert.Equal("All items on sale", n[1112332].text);
		Assert.Equal(DayOfWeek.Saturday, n[1112332].fires.AddSeconds(2).DayOfWeek);
	}

	[Fact]
	public void CoinsPanel_OpensCloses_VideoAddsThreeHundred_OfferWallAsked()
	{
		Game g = new Game().Run(Play, "tap InApp_0");
		// The open coins panel sits at y -8, with Plane016 at y 0 acting as its closer; tapping
		// Plane016 returns the panel to 0.
		Near(-8, Y("InApp panel"));
		Near(0, O("Plane016").transform.position.y);
		g.Run("tap Plane016");
		Near(0, Y("InApp panel"));
		// Button1 asks Zenvirix for Reward, whose stub sends ReciveZenvirixFreeCoins, and the game
		// adds 300 (1000 to 1300). Button0 only opens Tapjoy's offer wall and adds nothing.
		g.Run("tap InApp_0", "tap InAppGet_Button1");
		Assert.Equal(1300, Coins);
		Assert.Contains("Zenvirix: action Reward", g.Out);
		g.Run("tap InApp_0", "tap InAppGet_Button0");
		Assert.Contains("Tapjoy: offer wall opened", g.Out);
		Assert.Equal(1300, Coins);
	}

	[Fact]
	public void Back_ClosesPanelFirst_ThenMenu_ThenExitAd()
	{
		// The first back only closes the panel, the second returns to the intro without an exit
		// ad, and only the third asks for the Exit action.
		Game g = new Game().Run(Play, "tap InApp_0", "back");
		Near(0, Y("InApp panel"));
		Assert.False(O("Camera intro").activeSelf);
		g.Run("back");
		Assert.True(O("Camera intro").activeSelf);
		Assert.DoesNotContain("action Exit", g.Out);
		g.Run("back");
		Assert.Contains("Zenvirix: action Exit", g.Out);
	}

	[Fact]
	public void Ads_ActionsAskedAndBannerHiddenWhileTakingPhoto()
	{
		Game g = new Game().Run(Play, "tap Category_0", "tap ScreenShot", "tap Interfejs splash ekran_3", "wait 2");
		Assert.EndsWith("Zenvirix: banner hidden", g.Out.Split('\n').Where(l => l.StartsWith("Zenvirix")).Last().Trim());
		g.Run("tap Share ikone_3", "tap OkvirSlikeClose", "wait 2", "tap ScreenShotClose", "tap Back");
		// Keeps only the lines starting with Zenvirix, without their prefixes, so the list gives
		// the order of ad actions and banner changes over the whole run.
		string[] ads = g.Out.Split('\n').Where(l => l.StartsWith("Zenvirix")).Select(l => l.Trim()).ToArray();
		Assert.Equal(new[] { "Click", "banner hidden", "Save", "banner Banner shown", "BackPhoto", "BackMenu" },
			ads.Select(l => l.Replace("Zenvirix: action ", "").Replace("Zenvirix: ", "")));
	}

	[Fact]
	public void Purchases_UnpaidCreditsNothing_PaidActivityCredits_RemoveAdsStored()
	{
		Game g = new Game();
		// RemoveAds is called on the intro's Intro component before Play; it saves RemoveAds = 1
		// and hides ekran_0.5 and ekran_0.
		O("Camera intro").GetComponent<Intro>().RemoveAds();
		Assert.Contains("int RemoveAds = 1", g.Prefs);
		Assert.False(O("Interfejs splash ekran_0.5").activeSelf || O("Interfejs splash ekran_0").activeSelf);
		g.Run(Play);
		MainClass main = GameObject.Find("Main Camera").GetComponent<MainClass>();
		// With the default activity this call credits nothing; once PaidActivity is set as the
		// current activity, the same call adds 500.
		main.GetInApp_Jar();
		Assert.Equal(1000, Coins);
		AndroidSide.UnityPlayer.currentActivity = new PaidActivity();
		main.GetInApp_Jar();
		Assert.Equal(1500, Coins);
	}

	[Fact]
	public void FortumoBridge_NotBilled_QueryCallsBack_NoHistory_BroadcastIdsInOrder()
	{
		Game g = new Game();
		Assert.Equal(mp.MessageStatus.NotBilled, mp.MpUtils.GetNonConsumablePaymentStatus("s", "a", "coins"));
		Assert.Equal(mp.MessageStatus.NotBilled, mp.MpUtils.GetLocalNonConsumablePaymentStatus("s", "a", "coins"));
		mp.PaymentResponse response = null;
		mp.MpUtils.QueryPaymentResponse(42, r => response = r);
		System.Collections.Generic.List<mp.PaymentResponse> history = null;
		mp.MpUtils.QueryPurchaseHistory("s", "a", h => history = h);
		// The query callbacks have run only once the scene has advanced, here after wait 0.2.
		g.Run("wait 0.2");
		Assert.Equal(mp.MessageStatus.NotBilled, response.billingStatus);
		Assert.Equal(42, response.messageId);
		Assert.Empty(history);
		// Each pull returns the next numeric id from the comma-separated wallet pref, so "5,x,7"
		// yields 5 and 7 with x skipped, then -1 once none is left.
		PlayerPrefs.SetString(mp.MpJVMBridge.WALLET_PLAYER_PREFS_KEY, "5,x,7");
		Assert.Equal(new long[] { 5, 7, -1 }, new[] { mp.MpUtils.PullBroadcastMessageId(), mp.MpUtils.PullBroadcastMessageId(), mp.MpUtils.PullBroadcastMessageId() });
	}
}
