/*
 * Exercises the menu scripts: the vehicle shop against the saved Score and prices, the menu
 * object's survival across level loads, the level strip's scrollbar and the touch buttons that set
 * vehicle input. Shop builds a fresh shop of four vehicles and their spec panels with Score
 * preset. It then runs one frame so the shop's Start has filled the cash text. A test may call it
 * twice, each time on a new set of objects.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	Text cash, price;
	GameObject[] vehicles, specs;

	GunSelection Shop(int score)
	{
		PlayerPrefs.SetInt("Score", score);
		GameObject shop = new GameObject("Shop");
		shop.AddComponent<AudioSource>();
		GunSelection selection = shop.AddComponent<GunSelection>();
		selection.CashyouHave = cash = new GameObject("Cash").AddComponent<Text>();
		selection.CarPrice = price = new GameObject("Price").AddComponent<Text>();
		selection.Locked = new GameObject("Locked");
		selection.buyButton = new GameObject("Buy");
		selection.buyButton.AddComponent<Button>();
		// Every vehicle and spec panel starts inactive, then index 0 of each is shown, the state
		// the shop browses from.
		selection.Guns = vehicles = Enumerable.Range(0, 4).Select(i => Inactive("Vehicle" + i)).ToArray();
		selection.Specs = specs = Enumerable.Range(0, 4).Select(i => Inactive("Specs" + i)).ToArray();
		foreach (GameObject vehicle in vehicles)
			vehicle.AddComponent<CarPosition>();
		vehicles[0].SetActive(true);
		specs[0].SetActive(true);
		Engine.Frames(1);
		return selection;
	}

	[Fact]
	public void ShopBrowsesBuysSelectsAndGoesBack()
	{
		// Level 3 is set first so a delayed load can be told from none: it must still read 3 at
		// 2.4 s after SelectButton and 4 at 2.6 s.
		Application.loadedLevel = 3;
		GunSelection shop = Shop(5000);
		Assert.Equal("5000", cash.text);
		shop.RightButtonClicked();
		// Moving right to vehicle 1 shows its price of 3000 and saves its name and index as the
		// chosen car.
		Assert.Equal("3000", price.text);
		Assert.Equal("Vehicle1", PlayerPrefs.GetString("GunName"));
		Assert.Equal(1, PlayerPrefs.GetInt("myCar"));
		Assert.True(vehicles[1].activeSelf && specs[1].activeSelf);
		Assert.False(vehicles[0].activeSelf || specs[0].activeSelf);

		shop.BuyButton();
		// 5000 - 3000 leaves 2000, and Car1 = 1 marks vehicle 1 as owned.
		Assert.Equal(2000, PlayerPrefs.GetInt("Score"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
		Assert.Equal("2000", cash.text);

		shop.SelectButton();
		Seconds(2.4f);
		Assert.Equal(3, Application.loadedLevel);
		Seconds(0.2f);
		Assert.Equal(4, Application.loadedLevel);

		// A second shop, with Score 0, loads level 3 within 2.6 s of BackButton.
		Shop(0).BackButton();
		Seconds(2.6f);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void ShopSellsOnlyForAtLeastThePrice()
	{
		// 2999 is one short of vehicle 1's price of 3000. The buy changes nothing, and selecting
		// the unowned car loads no level within 3 s.
		GunSelection shop = Shop(2999);
		shop.RightButtonClicked();
		shop.BuyButton();
		Assert.Equal(0, PlayerPrefs.GetInt("Car1"));
		Assert.Equal(2999, PlayerPrefs.GetInt("Score"));
		shop.SelectButton();
		Seconds(3);
		Assert.Equal(0, Application.loadedLevel);

		// At exactly 3000 the buy goes through and leaves a Score of 0.
		shop = Shop(3000);
		shop.RightButtonClicked();
		shop.BuyButton();
		Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void MenuObjectPersistsOnlyThroughTheMenuScenes()
	{
		GameObject first = new GameObject("Menu");
		first.AddComponent<Forever>();
		Engine.Frames(1);
		// Loading level 0 keeps the first Menu object. A second Menu made afterwards is gone one
		// frame later, so only one copy survives.
		Application.LoadLevel(0);
		GameObject copy = new GameObject("Menu");
		copy.AddComponent<Forever>();
		Engine.Frames(1);
		Assert.True(copy == null);
		Assert.True(first != null);

		// Level 1 still keeps the Menu object, but level 2 removes it.
		Application.LoadLevel(1);
		Engine.Frames(1);
		Assert.True(first != null);
		Application.LoadLevel(2);
		Engine.Frames(1);
		Assert.True(first == null);

		// Once the first Menu object is gone, a new one made on level 0 survives another load of
		// level 0.
		Application.LoadLevel(0);
		GameObject again = new GameObject("Menu");
		again.AddComponent<Forever>();
		Engine.Frames(1);
		Application.LoadLevel(0);
		Engine.Frames(1);
		Assert.True(again != null);
	}

	[Fact]
	public void ScrollbarSnapsTheLevelStrip()
	{
		LevelsScroll scroll = new GameObject("LevelsScroll").AddComponent<LevelsScroll>();
		scroll.levels = new GameObject("Levels");
		RectTransform strip = scroll.levels.AddComponent<RectTransform>();
		scroll.scroller = new GameObject("Scrollbar").AddComponent<Scrollbar>();
		// Setting value fires onValueChanged, and one frame later the strip sits at a fixed x: 0.1
		// gives 1283, 0.4 gives 389, 0.6 gives -644 and 0.9 gives -1453.
		float[] values = { 0.1f, 0.4f, 0.6f, 0.9f }, positions = { 1283, 389, -644, -1453 };
		for (int i = 0; i < values.Length; i++) {
			scroll.scroller.value = values[i];
			Engine.Frames(1);
			Assert.Equal(positions[i], strip.localPosition.x);
		}
	}

	[Fact]
	public void TouchButtonsDriveTheVehicleInput()
	{
		GameObject vehicle = new GameObject("Tractor");
		VehicleStandardInput input = vehicle.AddComponent<VehicleStandardInput>();
		Drive drive = vehicle.AddComponent<Drive>();
		// Each button's EventTrigger starts empty, so the frame that runs Drive must add the
		// pointer entries the test fires next.
		drive.controls = new Drive.Controls { Race = TouchButton("Race"), Reverse = TouchButton("Reverse"), handBrake = TouchButton("HandBrake") };
		Engine.Frames(1);

		EventTrigger race = drive.controls.Race.GetComponent<EventTrigger>(), reverse = drive.controls.Reverse.GetComponent<EventTrigger>();
		EventTrigger handBrake = drive.controls.handBrake.GetComponent<EventTrigger>();
		// Down and up on race set throttle to 1 and back to 0, on reverse to -1 and 0, and on the
		// hand brake set handbrake to 1 and 0.
		race.OnPointerDown(null);
		Assert.Equal(1, input.throttle);
		race.OnPointerUp(null);
		Assert.Equal(0, input.throttle);
		reverse.OnPointerDown(null);
		Assert.Equal(-1, input.throttle);
		reverse.OnPointerUp(null);
		Assert.Equal(0, input.throttle);
		handBrake.OnPointerDown(null);
		Assert.Equal(1, input.handbrake);
		handBrake.OnPointerUp(null);
		Assert.Equal(0, input.handbrake);
	}

	/// <summary>
	/// A touch button is a Button plus an EventTrigger with no entries, which Drive is left to add.
	/// </summary>
	static GameObject TouchButton(string name)
	{
		GameObject button = new GameObject(name);
		button.AddComponent<Button>();
		button.AddComponent<EventTrigger>();
		return button;
	}
}
