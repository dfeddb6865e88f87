/*
 * Checks start-up and the wallet HUD against the player data saved in PlayerPrefs. SavedPlayer
 * writes the stored player JSON; Boot loads a StartMenu scene holding GameStart and runs a frame.
 * One test changes gold and storage, quits and boots again to see the changes kept. The other
 * checks that the wallet labels follow PlayerInfo changes with caps, and that writes at or above a
 * cap mark the player as a cheater. RaceScene.Register also uses SavedPlayer to seed the data
 * model.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : HostTest
{
	// A saved player, as an earlier run of the game would have left it in the prefs.
	internal static void SavedPlayer(int gold, int premium = 0, int bullets = 100, float storage = 0)
	{
		// Each amount is stored as an object with a hiddenValue field; storage capacity is fixed
		// at 350, which the storage label shows as its denominator.
		PlayerPrefs.SetString("playerInfo", "{\"gold\":{\"hiddenValue\":" + gold + "},\"premium\":{\"hiddenValue\":" + premium
			+ "},\"bullets\":{\"hiddenValue\":" + bullets + "},\"stuffStorageCapacity\":350,\"stuffStorageValue\":" + storage + "}");
	}

	static void Boot()
	{
		// The StartMenu factory puts GameStart on a new object; loading it and one frame start the
		// game and its data model.
		Host.Scenes["StartMenu"] = () => new GameObject("GameStart").AddComponent<GameStart>();
		Host.LoadNow("StartMenu");
		Host.Frame();
	}

	[Fact]
	public void StartLoadsSavedPlayerAndKeepsChangesAcrossRestart()
	{
		SavedPlayer(5000);
		Boot();
		Assert.True(DataModel.IsInitialized);
		Assert.Equal(5000, (int)DataModel.PlayerInfo.Gold);
		// The starting car holds 50, the denominator of the car label in the wallet test.
		Assert.Equal(50, DataModel.Inventory.CurrentCar.capacity);
		DataModel.PlayerInfo.Gold -= 1200;
		DataModel.PlayerInfo.StuffStorage = 42;
		Host.LoadNow("Lobby"); // GameStart must live on to save at quit
		Host.Quit();

		Restart();
		Boot();
		// 5000 - 1200 = 3800, read back after the restart and a new boot.
		Assert.Equal(3800, (int)DataModel.PlayerInfo.Gold);
		Assert.Equal(42f, DataModel.PlayerInfo.StuffStorage);
	}

	[Fact]
	public void WalletLabelsFollowPlayerInfoWithCapsAndCheaterRule()
	{
		SavedPlayer(100, 5, 20, 10);
		DataModel.Init();
		var ui = new GameObject("Wallet");
		// The wallet object stays inactive while the observers' labels are attached, so they start
		// with every field set.
		ui.SetActive(false);
		var money = ui.AddComponent<MoneyObserver>();
		money.cashLabel = Make<TextMeshProUGUI>();
		money.premiumLabel = Make<TextMeshProUGUI>();
		var bullets = ui.AddComponent<BulletsObserver>();
		bullets.countLabel = Make<TextMeshProUGUI>();
		var storage = ui.AddComponent<StuffStorageObserver>();
		storage.valueLabel = Make<TextMeshProUGUI>();
		storage.slider = Make<Slider>();
		storage.glow = Make<Image>();
		var car = ui.AddComponent<StuffCarObserver>();
		car.valueLabel = Make<TextMeshProUGUI>();
		car.slider = Make<Slider>();
		// 25 in delivery out of the car's 50 gives the label 25/50 and slider value 0.5.
		DataModel.deliveringStuff = 25;
		ui.SetActive(true);
		Host.Frame();
		Assert.Equal("100", money.cashLabel.text);
		Assert.Equal("5", money.premiumLabel.text);
		Assert.Equal("20", bullets.countLabel.text);
		Assert.Equal("10/350", storage.valueLabel.text);
		Assert.Equal("25/50", car.valueLabel.text);
		Assert.Equal(0.5f, car.slider.value);

		var p = DataModel.PlayerInfo;
		p.Gold += 400;
		p.Premium += 10;
		p.Bullets -= 5;
		// 500 is over the capacity of 350, so the storage label shows 350/350 and the slider is
		// full.
		p.StuffStorage = 500;
		Host.Run(1.5f);
		Assert.Equal("500", money.cashLabel.text);
		Assert.Equal("15", money.premiumLabel.text);
		Assert.Equal("15", bullets.countLabel.text);
		Assert.Equal("350/350", storage.valueLabel.text);
		Assert.Equal(1f, storage.slider.value, 3);
		Assert.False(p.IsCheater);
		ui.SetActive(false);	// the panel hidden and shown again keeps following
		ui.SetActive(true);
		p.Gold += 1;
		p.Bullets += 1;
		// These labels change on the write itself, with no frame run.
		Assert.Equal(("501", "16"), (money.cashLabel.text, bullets.countLabel.text));

		// A write at or past a cap is replaced and marks a cheater: gold, premium, then bullets.
		var cheater = typeof(PlayerInfo).GetField("isCheater", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		p.Gold = 20000000;
		Assert.True(p.IsCheater);
		// The gold is replaced by a value below 300, not the one written.
		Assert.InRange((int)p.Gold, 0, 299);
		// The private flag is cleared after each check, so the next cap is tested on its own.
		cheater.SetValue(p, false);
		p.Premium = 20000;
		Assert.True(p.IsCheater);
		Assert.Equal(0, (int)p.Premium);
		Assert.Equal("0", money.premiumLabel.text);
		cheater.SetValue(p, false);
		p.Bullets = 60000;
		Assert.True(p.IsCheater);
		Assert.InRange((int)p.Bullets, 0, 29);

		// A fresh player's defaults sit past the caps; writes below them are kept.
		var fresh = new PlayerInfo();
		fresh.Gold = 10;
		fresh.Bullets = 30;
		// Writes below the caps keep their values and do not mark a cheater.
		Assert.Equal((10, 30, false), ((int)fresh.Gold, (int)fresh.Bullets, fresh.IsCheater));
	}
}
