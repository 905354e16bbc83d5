// The rules the game rests on, related cases grouped.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class OrderRules : Jobs
{
	/// <summary>
	/// Sets the saved day and runs the managers' setup directly, without any scene.
	/// </summary>
	static void Day(int day)
	{
		SecurePrefs.SetInt("ProgressDay", day);
		GameManager.init();
		ItemsManager.init();
		GameManager.initDifficulty();
	}

	[Fact]
	public void GeneratedOrdersFollowTheShopsRules()
	{
		foreach (int day in new[] { 1, 30, 150 }) {
			Day(day);
			List<int> previous = new List<int>();
			// at most five ice creams in a row, fewer as the days get harder
			int most = Mathf.Min(5, Mathf.RoundToInt(Mathf.Lerp(8, 3, GameManager.coeff)));
			// For example, coeff 0 gives Lerp 8, capped to 5, and coeff 1 gives 3. Each day draws
			// 300 orders, and each order must differ from the one before.
			for (int n = 0; n < 300; n++) {
				List<int> order = new List<int>(IceCreamGenerator.generate());
				// Every order starts with a support and never ends with a cookie.
				Assert.True(ItemsManager.isSupport(order[0]));
				Assert.NotEqual(Item.COOKIE, order.Last());
				Assert.NotEqual(previous, order);
				int glaces = 0;
				for (int i = 1; i < order.Count; i++) {
					int item = order[i], under = order[i - 1];
					Assert.True(ItemsManager.getItemId(item) >= 0);
					Assert.False(ItemsManager.isSupport(item));
					// Counts ice creams in a row and resets on any other item.
					glaces = ItemsManager.isGlace(item) ? glaces + 1 : 0;
					Assert.True(glaces <= most);
					// Items for which isAgrement holds may not repeat the item below or sit on a
					// support. Chocolate sauce and the roll need an ice cream below, and the sauce
					// must not sit on chocolate.
					if (!ItemsManager.isAgrement(item)) continue;
					Assert.NotEqual(under, item);
					Assert.False(ItemsManager.isSupport(under));
					if (item == Item.COULIS_CHOCOLAT || item == Item.CIGARETTE) Assert.True(ItemsManager.isGlace(under));
					if (item == Item.COULIS_CHOCOLAT) Assert.NotEqual(Item.CHOCOLAT, under);
				}
				previous = order;
			}
		}
		// The support's draw (the second, after the size) comes out at exactly 1.
		typeof(UnityEngine.Random).GetField("_random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new DrawOfOne(2));
		Assert.True(ItemsManager.isSupport(IceCreamGenerator.generate()[0]));
	}

	class DrawOfOne : System.Random
	{
		int _draws;
		public DrawOfOne(int draw) { _draws = draw; }
		/// <summary>
		/// Counts calls down. The call that brings the count to zero returns maxValue - 1, the
		/// highest value allowed, and every other call draws normally. With 2, the first call is
		/// normal and the second is forced.
		/// </summary>
		public override int Next(int minValue, int maxValue) { return --_draws == 0 ? maxValue - 1 : base.Next(minValue, maxValue); }
	}

	static bool Add(params int[] items)
	{
		bool added = true;
		// Uses &= rather than &&, so every item is offered even after one is refused, and the
		// result is true only if all were taken.
		foreach (int item in items) added &= IceCreamManager.addItem(item);
		return added;
	}

	static void Order(params int[] command)
	{
		// Sets the order, refreshes it, empties the cone and clears validated.
		IceCreamManager.command = new List<int>(command);
		IceCreamManager.refreshCommand();
		IceCreamManager.clear();
		IceCreamManager.validated = false;
	}

	[Fact]
	public void IceCreamTakesASupportFirstAndARollAtItsPlace()
	{
		Order(Item.CORNET_CLASSIC, Item.CHOCOLAT, Item.CIGARETTE, Item.VANILLE, Item.COOKIE);
		// While valid is false, even the right support is refused.
		Assert.False(Add(Item.CORNET_CLASSIC));
		IceCreamManager.valid = true;
		Assert.False(Add(Item.CHOCOLAT));
		Assert.True(Add(Item.CORNET_CLASSIC));
		// Once a support is down, another support, a sauce or a roll placed before its turn is
		// refused.
		Assert.False(Add(Item.POT));
		Assert.False(Add(Item.COULIS_CHOCOLAT));
		Assert.False(Add(Item.CIGARETTE));
		// The roll is taken only once both items below it are in place, and only once.
		Assert.True(Add(Item.CHOCOLAT, Item.VANILLE));
		Assert.True(Add(Item.CIGARETTE));
		Assert.False(Add(Item.CIGARETTE));
		Assert.Equal(IceCreamManager.command.Take(4), IceCreamManager.iceCream);
		Assert.True(Add(Item.COOKIE));
		// The finished cone matches the order and is validated.
		Assert.True(IceCreamManager.compare());
		Assert.True(IceCreamManager.validated);
	}

	[Fact]
	public void CompareSkipsAnUnplacedRollButNotAWrongItem()
	{
		IceCreamManager.valid = true;
		Order(Item.CORNET_CLASSIC, Item.CHOCOLAT, Item.CIGARETTE, Item.VANILLE);
		Add(Item.CORNET_CLASSIC, Item.CHOCOLAT, Item.VANILLE);
		// Leaving out the roll still compares true but is not validated, while a wrong item
		// compares false.
		Assert.True(IceCreamManager.compare());
		Assert.False(IceCreamManager.validated);
		IceCreamManager.clear();
		Add(Item.CORNET_CLASSIC, Item.CHOCOLAT, Item.BANANE);
		Assert.False(IceCreamManager.compare());

		Order(Item.CORNET_CLASSIC, Item.CHOCOLAT, Item.CIGARETTE);
		// Another item where the roll belongs compares false.
		Add(Item.CORNET_CLASSIC, Item.CHOCOLAT, Item.CHANTILLY);
		Assert.False(IceCreamManager.compare());
		Assert.False(IceCreamManager.validated);
	}

	[Fact]
	public void ShelfSlotsFollowTheDay()
	{
		Day(20);
		Assert.Equal(new[] { 1, 2 }, ItemsManager.supports);
		Assert.Equal(new[] { 5, 6, 8, 7 }, ItemsManager.glaces);
		Assert.Equal(new[] { 13, 14 }, ItemsManager.agrements);
		// The non-empty slots read 1, 5, 6, 13, 2, 8, 7, 14, the three lists' items mixed across
		// the shelf.
		Assert.Equal(new[] { 1, 5, 6, 13, 2, 8, 7, 14 }, ItemsManager.items.Where(i => i != 0));
		Assert.Equal(4, ItemsManager.getItemId(Item.POT));
		// An item not on the shelf has slot -1, and adding MENTHE on day 20 is refused.
		Assert.Equal(-1, ItemsManager.getItemId(Item.BLUE_MOON));
		Assert.False(ItemsManager.addItem(Item.MENTHE));

		Day(150);
		// By day 150 all 16 slots are used.
		Assert.Equal(16, ItemsManager.length);
		Assert.Equal(new[] { 1, 2, 3, 4 }, ItemsManager.supports);
		Assert.Equal(8, ItemsManager.glaces.Length);
		Assert.Equal(new[] { 13, 14, 16, 15 }, ItemsManager.agrements);
	}

	[Fact]
	public void DifficultyRisesWithTheDaysAndTheirItems()
	{
		Day(0);
		// Day 0 is untimed and uses the tutorial's order count as its goal.
		Assert.False(GameManager.orderTimed);
		Assert.Equal(TutoManager.totalOrder, GameManager.orderGoal);

		Day(1);
		float first = GameManager.coeff;
		// Day 1 asks for MIN_ORDER or one more, and the next item is one day away.
		Assert.InRange(GameManager.orderGoal, GameManager.MIN_ORDER, GameManager.MIN_ORDER + 1);
		Assert.Equal(1, GameManager.nextItemDayLeft);
		Day(5);
		Assert.True(GameManager.coeff > first);
		Assert.Equal(1, GameManager.nextItemDayLeft);
		Day(120);
		// By day 120, coeff is capped at 1 and the goal at MAX_ORDER. A five-item order gets
		// MIN_TIME_BASE plus five times MIN_TIME_PER_ITEM, and with no further item left,
		// nextItemDayLeft is -1.
		Assert.Equal(1f, GameManager.coeff);
		Assert.Equal(GameManager.MAX_ORDER, GameManager.orderGoal);
		Assert.Equal(GameManager.MIN_TIME_BASE + 5 * GameManager.MIN_TIME_PER_ITEM, GameManager.getCommandTime(5), 3);
		Assert.Equal(-1, GameManager.nextItemDayLeft);

		// Day 2 brings mint and day 3 brings nothing new, though getDailyItem still returns POT
		// for day 3.
		Assert.True(GameManager.hasNewItem(2));
		Assert.False(GameManager.hasNewItem(3));
		Assert.Equal(Item.MENTHE, GameManager.getDailyItem(2));
		Assert.Equal(Item.POT, GameManager.getDailyItem(3));
	}
}

public class PanelRules : Jobs
{
	[Fact]
	public void RollGoesInAtItsPlaceAndAWrongItemThereTrashes()
	{
		ToGame(150);
		List<int> command;
		int roll;
		// Serves orders until one has the roll strictly inside it, neither first nor last, so an
		// item sits above it.
		while (true) {
			Until(() => IceCreamManager.valid);
			command = IceCreamManager.command;
			roll = command.IndexOf(Item.CIGARETTE);
			if (roll > 0 && roll < command.Count - 1) break;
			Serve();
		}
		for (int i = 0; i < roll; i++) Host.Item(ItemsManager.getItemId(command[i]));
		// This taps the items below the roll, then a flavour other than the one meant above it,
		// and the cone is trashed.
		Host.Item(ItemsManager.getItemId(ItemsManager.glaces.First(g => g != command[roll + 1])));
		Assert.Equal(0, IceCreamManager.length);
		Assert.Contains("sound sfx_ingame_wrong", Host.Screen());

		// Tapping up to the item above the roll while skipping the roll, and then tapping the
		// roll, must leave the panel with the order's first roll + 2 items in order.
		for (int i = 0; i <= roll + 1; i++)
			if (i != roll) Host.Item(ItemsManager.getItemId(command[i]));
		Host.Item(ItemsManager.getItemId(Item.CIGARETTE));
		Assert.Equal(command.Take(roll + 2), Object.FindObjectOfType<PartsPanel>().parts.Select(p => p.item));
		Assert.DoesNotContain("sfx_ingame_wrong", Host.Screen());
	}
}

public class SavedRules : Jobs
{
	[Fact]
	public void SecurePrefsKeepValuesHiddenAndGiveDefaults()
	{
		SecurePrefs.SetInt("ProgressDay", 12);
		SecurePrefs.SetFloat("TotalGameTime", 2.5f);
		SecurePrefs.SetString("Name", "shop");
		// After the key is reloaded the values still read back. PlayerPrefs has nothing under the
		// plain key, and the raw stored text is not the plain number.
		SecurePrefs.reloadKey();
		Assert.Equal(12, SecurePrefs.GetInt("ProgressDay"));
		Assert.Equal(2.5f, SecurePrefs.GetFloat("TotalGameTime"));
		Assert.Equal("shop", SecurePrefs.GetString("Name"));
		Assert.Equal("none", PlayerPrefs.GetString("ProgressDay", "none"));
		Assert.NotEqual("12", SecurePrefs.RAWGetString("ProgressDay"));
		// Missing keys give the default passed in, or an empty string.
		Assert.Equal(3, SecurePrefs.GetInt("Missing", 3));
		Assert.Equal(1.5f, SecurePrefs.GetFloat("Missing", 1.5f));
		Assert.Equal("", SecurePrefs.GetString("Missing"));
	}

	[Fact]
	public void StringsFileReadsNewLinesAndItsLastPair()
	{
		// An escaped new line in the strings file becomes a real one, and the file's last pair is
		// read.
		Assert.Equal("You are on day %1d.\nStart again from the training day?", TextManager.GetText("res_resetask"));
		Assert.Equal("Cookie", TextManager.GetText("res_item_cookie"));
	}

	[Fact]
	public void CloudSnapshotMergesDayAndTimeApart()
	{
		Start();
		SecurePrefs.SetInt("ProgressDay", 4);
		PrefManager.totalGameTime = 100;
		Engine.TakeEvents();
		// Cloud day 6 beats local day 4, while cloud time 50000 counts as 50 against local 100,
		// which stays. The merged result is committed.
		CloudManager.Instance.snapshotLoaded(Encoding.Unicode.GetBytes("ProgressDay/6/TotalGameTime/50000"));
		Assert.Equal(6, PrefManager.progressDay);
		Assert.Equal(100f, PrefManager.totalGameTime);
		Assert.Contains("Snapshots.commitAndClose Ice Cream: Day 6", Host.Screen());

		// Here both cloud values are higher (8, and 200000 read as 200), so both are taken and no
		// commit follows.
		CloudManager.Instance.snapshotLoaded(Encoding.Unicode.GetBytes("ProgressDay/8/TotalGameTime/200000"));
		Assert.Equal(8, PrefManager.progressDay);
		Assert.Equal(200f, PrefManager.totalGameTime);
		Assert.DoesNotContain("commitAndClose", Host.Screen());

		// A null snapshot commits the local values.
		CloudManager.Instance.snapshotLoaded(null);
		Assert.Contains("Snapshots.commitAndClose Ice Cream: Day 8", Host.Screen());
	}

	[Fact]
	public void InAppIsPaidOnlyWhenBoughtOrRestored()
	{
		Start();
		PluginScript plugin = PluginScript.Instance;
		PluginProps.InApp removeAds = plugin.listInApp[0];
		string id = removeAds.identifier.ToLower();
		// With the "4/" prefix, a failed transaction leaves the item unpaid and a good one pays.
		// With "3/", a failure keeps it paid and a success unpays it.
		plugin.transactionNok("4/" + id);
		Assert.False(removeAds.paid);
		plugin.transactionOk("4/" + id);
		Assert.True(removeAds.paid);
		plugin.transactionNok("3/" + id);
		Assert.True(removeAds.paid);
		plugin.transactionOk("3/" + id);
		Assert.False(removeAds.paid);
	}

	[Fact]
	public void AchievementsUnlockAtTheirThresholds()
	{
		Start();
		Engine.TakeEvents();
		// Ending on day 49 unlocks achievement_4 but not _5, and five scoops do not unlock _24.
		AchievementsManager.endOftheDay(49);
		AchievementsManager.iceBalls(5);
		string screen = Host.Screen();
		Assert.Contains("unlock achievement_4", screen);
		Assert.DoesNotContain("achievement_5", screen);
		Assert.DoesNotContain("achievement_24", screen);

		// Nine perfect days are not enough for _9, while eight scoops unlock _25. The tenth
		// perfect day unlocks _9.
		for (int i = 0; i < 9; i++) AchievementsManager.anotherPerfectDay();
		AchievementsManager.iceBalls(8);
		screen = Host.Screen();
		Assert.DoesNotContain("achievement_9", screen);
		Assert.Contains("unlock achievement_25", screen);
		AchievementsManager.anotherPerfectDay();
		Assert.Contains("unlock achievement_9", Host.Screen());
	}
}
