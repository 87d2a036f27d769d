/*
 * Unit tests that boot the game through the Game helper, drive its static classes (Parser,
 * MyPlayer, HidePartOfGirl, MainClass) and assert on scene objects and saved preferences. The
 * helper takes saved values as strings in a "type name = value" form, and g.Prefs reports saves in
 * that same form. Restart reloads the game from what was saved, so each test first sets up state
 * and then checks what the next start reads back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game;

// The rules the player's actions rest on, and their error paths, grouped per class.
public class ParserRules
{
	[Fact]
	public void Catalog_ParsedFromXml_BoughtItemsFree()
	{
		// The saved "thumb_majica03" flag is what makes the first top free, while the bottom
		// checked below, with no such flag, stays unbought.
		new Game("int thumb_majica03 = 1");
		var c = Parser.getListCategories();
		Assert.Equal(new[] { "Tops", "Bottoms", "Dresses", "Shoes", "Accessories", "Hair", "Makeup" }, c.Select(x => x.name));
		struct_Item top = c[0].listItems[1];
		Assert.Equal(("Majica 03", 1, "1_GEO_Odeca_Majica03", "thumb_majica03", 200, 0), (top.name, top.layerIndex, top.model, top.thumbnail, top.price, top.typeIndex));
		Colour(top.color, 0.9, 0.6, 0.7);
		Assert.True(top.isFree);
		Assert.False(c[1].listItems[1].isFree);
		Assert.Equal(new[] { "x_3" }, top.listTypeToDisabled);
		Assert.Equal(new[] { "x_1", "x_2" }, c[2].listItems[0].listTypeToDisabled);
	}

	[Fact]
	public void DayFilter_LaterItemsLeftOut_NewOnesMarked()
	{
		// With dayNotification at 1 and a "newthumb_majica04" flag, the first category keeps three
		// items and only the third is marked new.
		new Game("int dayNotification = 1", "string LastStartTime = " + Ago(0.5), "int newthumb_majica04 = 1");
		var c = Parser.getListCategories();
		Assert.Equal(new[] { 3, 2, 3, 2, 5, 4, 7 }, c.Select(x => x.listItems.Count));
		Assert.Equal(new[] { false, false, true }, c[0].listItems.Select(i => i.isNew));
		Assert.False(c[2].listItems[2].isNew);
		Assert.Empty(Parser.materials);
	}

	[Fact]
	public void BuyItem_PriceSpent_TooFewCoinsRefused()
	{
		// With the sale set to 0 below, the dress costs the full price: 800 coins minus the 600 it
		// costs leaves 200.
		Game g = new Game("int isFirstStart = 1", "int myMoney = 800");
		var c = Parser.getListCategories();
		Parser.onSalePercent = 0;
		Assert.True(Parser.buyItem(c[2].listItems[1]));
		Assert.Equal(200, Coins);
		Assert.True(c[2].listItems[1].isFree);
		Assert.Contains("int thumb_haljina02 = 1", g.Prefs);
		// A refused purchase keeps the 200 coins, leaves the item unbought and saves no flag, and
		// a null item is refused as well.
		Assert.False(Parser.buyItem(c[1].listItems[1]));
		Assert.Equal(200, Coins);
		Assert.False(c[1].listItems[1].isFree);
		Assert.DoesNotContain("thumb_suknja01", g.Prefs);
		Assert.False(Parser.buyItem(null));
	}

	[Fact]
	public void Outfit_MissingFileFallsBackToStartingOutfit()
	{
		Game g = new Game();
		// The item is added before DressedItem.txt is deleted, and after Restart the starting
		// outfit is worn in place of that item.
		Parser.AddListItem("item_1", 5, 0);
		File.Delete(g.SaveFile("DressedItem.txt"));
		g.Restart();
		Assert.False(Worn("1_GEO_Kosa02"));
		Assert.True(Worn("1_GEO_Odeca_Majica02"));
	}
}

public class MyPlayerRules
{
	[Fact]
	public void Coins_FirstStartThousand_LaterStartsReadSaved_SpendOnlyWhatThereIs()
	{
		Game g = new Game();
		Assert.Contains("int isFirstStart = 1", g.Prefs);
		// A first start gives 1000 coins, so spending 958 leaves 42, and after Restart that 42 is
		// read back from the save.
		MyPlayer.SpentMoney(958);
		g.Restart();
		Assert.Equal(42, Coins);
		MyPlayer.AddMoney(8);
		Assert.Equal(50, Coins);
		Assert.Contains("int myMoney = 50", g.Prefs);
		// The check is inclusive: exactly 50 coins is enough for a cost of 50, while 51 is not.
		Assert.True(MyPlayer.isEnoughMoney(50));
		Assert.False(MyPlayer.isEnoughMoney(51));
	}
}

public class HidePartOfGirlRules
{
	[Fact]
	public void Part_StaysHiddenWhileAnyWornModelCoversIt_UnknownModelChangesNothing()
	{
		Game g = new Game();
		HidePartOfGirl.Disable("1_GEO_Odeca_Haljina01");
		HidePartOfGirl.Disable("1_GEO_Odeca_Haljina02");
		Assert.False(Shown("Stomak_Ledja_Dole"));
		// Both dresses cover the same part, so it only shows again after both have been taken off.
		HidePartOfGirl.Enable("1_GEO_Odeca_Haljina01");
		Assert.False(Shown("Stomak_Ledja_Dole"));
		HidePartOfGirl.Enable("1_GEO_Odeca_Haljina02");
		Assert.True(Shown("Stomak_Ledja_Dole"));
		Assert.False(Shown("Grudi_Gore"));
		// An unknown model only writes a message to the output and leaves the parts as they were.
		HidePartOfGirl.Disable("nema");
		Assert.Contains("Ne postoji model sa ovim imenom nema", g.Out);
		Assert.True(Shown("Stomak_Ledja_Dole"));
	}
}

public class DailyRewardsAndNotifikacijeRules
{
	[Fact]
	public void Streak_WrapsAfterFive()
	{
		// A saved level of 5 wraps back to 1, and the claim text then reads 30.
		Game g = new Game("string LastDailyRewards = " + Ago(1.05), "int DailyRewadsLevel = 5");
		Assert.Equal("30", Text("Claim coins tekst"));
		Assert.Contains("int DailyRewadsLevel = 1", g.Prefs);
		Assert.True(AndroidSide.Activity.notifications.ContainsKey(1112333));
	}

	[Fact]
	public void NotADayYet_NoRewardNoNewItems()
	{
		Game g = new Game("string LastDailyRewards = " + Ago(0.5), "string LastStartTime = " + Ago(1.5), "int dayNotification = 0", "string LastNextTimeOnSale = " + DateTime.Now.AddDays(7).ToString());
		Near(10, Y("Claim money_2"));
		Near(0, Y("Kartica pokloni_2"));
		Assert.Contains("int dayNotification = 0", g.Prefs);
		// Less than a day since the last reward leaves dayNotification at 0, keeps the first
		// category at two items and schedules no notification.
		Assert.Equal(2, Parser.getListCategories()[0].listItems.Count);
		Assert.Empty(AndroidSide.Activity.notifications);
	}

	[Fact]
	public void NewItems_StopAfterTheLastDay_SaleOnWeekends()
	{
		Game g = new Game("string LastStartTime = " + Ago(30), "int dayNotification = 15");
		Assert.Contains("int dayNotification = 15", g.Prefs);
		Assert.False(AndroidSide.Activity.notifications.ContainsKey(1112331));
		Near(0, Y("Kartica pokloni_2"));
		DayOfWeek d = DateTime.Now.DayOfWeek;
		// The sale percent is 30 on a Saturday or Sunday and 0 on any other day.
		Assert.Equal(d == DayOfWeek.Saturday || d == DayOfWeek.Sunday ? 30 : 0, Parser.onSalePercent);
	}
}

public class MainClassRules
{
	[Fact]
	public void WrapKeyboardText_BreaksBeforeTheWordThatPassesTheBound()
	{
		new Game();
		MethodInfo wrap = typeof(MainClass).GetMethod("WrapKeyboardText", BindingFlags.NonPublic | BindingFlags.Instance);
		TextMesh mesh = O("Tekst posta").GetComponent<TextMesh>();
		Func<string, string> w = t => (string)wrap.Invoke(O("Main Camera").GetComponent<MainClass>(), new object[] { t, mesh, 0.8f });
		Assert.Equal("short text ", w("short text"));
		// With a bound of 0.8, the fourth word would pass it, so a line break goes before that
		// word. Each word keeps a trailing space, including the last one.
		Assert.Equal("aaaaaaaaa bbbbbbbbb ccccccccc \nddddddddd eeeeeeeee ", w("aaaaaaaaa bbbbbbbbb ccccccccc ddddddddd eeeeeeeee"));
	}
}
