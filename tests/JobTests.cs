// One test for each thing the player does, through the start's scenes, frame loop, taps and keys.
using System;
using System.IO;
using System.Linq;
using System.Text;
using AndroidPlugin;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public abstract class Jobs : World
{
	/// <summary>
	/// Runs engine frames until done() holds or the time budget is spent, then asserts done(). The
	/// loop allows seconds / Engine.step frames, so with a step of 0.05 the default 60 seconds give
	/// at most 1200 frames, and a condition that is already true runs none.
	/// </summary>
	protected static void Until(Func<bool> done, float seconds = 60)
	{
		for (int i = 0; i < seconds / Engine.step && !done(); i++) Engine.Frame();
		Assert.True(done());
	}

	/// <summary>
	/// This is null when Host has no stage, and otherwise the stage's runtime class name, which the
	/// tests compare to strings such as "GameStage".
	/// </summary>
	protected static string Stage { get { return Host.Stage?.GetType().Name; } }

	/// <summary>Starts the program on the saved day and plays until the first order is open.</summary>
	protected static void ToGame(int day)
	{
		// Only a positive day is written, so ToGame(0) plays on whatever day is already saved.
		if (day > 0) SecurePrefs.SetInt("ProgressDay", day);
		Start();
		Host.Tap("HOME_PLAY");
		// Waits until an order is open, so the caller can serve it or read it right away.
		Until(() => IceCreamManager.valid);
	}

	/// <summary>Taps the open order's ingredients, bottom first.</summary>
	protected static void Serve()
	{
		// Loops over a copy of the order, so it is unaffected if a tap changes
		// IceCreamManager.command. Each ingredient is turned into its shelf slot before it is
		// tapped, bottom first.
		foreach (int item in IceCreamManager.command.ToArray()) Host.Item(ItemsManager.getItemId(item));
	}

	protected static void ServeDay()
	{
		// Starts from the orders already sent, so it also finishes a day that is partly served.
		// Each pass waits for the next order to open before serving it.
		for (int i = GameManager.orderSended; i < GameManager.orderGoal; i++) {
			Until(() => IceCreamManager.valid);
			Serve();
		}
		// The day counts as finished only once GoodJobStage is shown.
		Until(() => Stage == "GoodJobStage");
	}

	protected static void ToSettings()
	{
		Start();
		Host.Tap("HOME_SETTINGS");
		// The wait lets the settings screen appear before the caller taps in it.
		Host.Wait(1.5f);
	}
}

public class MenusJobs : Jobs
{
	[Fact]
	public void FirstStartShowsHome()
	{
		SecurePrefs.SetInt("ProgressDay", 10);
		Start(0.1f);
		string screen = Host.Screen();
		// Right after the start the fader still covers the screen, and the screen is read again
		// after four seconds.
		Assert.Contains("Fader: white", screen);
		Host.Wait(4);
		string later = Host.Screen();
		Assert.DoesNotContain(" 0 jumping items", later);
		// Joining both readings lets the checks below match text shown at either moment.
		screen += later;
		Assert.Contains("== Menus / HomeStage", screen);
		Assert.Contains("text: Play | More games", screen);
		Assert.Contains("music music_icecream_menu", screen);
		Assert.Contains("background: strips, 6 bubbles", screen);
		// With day 10 saved, these two achievements must be unlocked at start.
		Assert.Contains("Achievements.unlock achievement_4", screen);
		Assert.Contains("Achievements.unlock achievement_13", screen);
		// The tap must hit a bubble and squash it, with its height scale dropping below 0.85.
		Assert.True(Host.Tap("Bubble(Clone)"));
		Assert.True(Object.FindObjectOfType<Bubble>().transform.localScale.y < 0.85f);
	}

	[Fact]
	public void PlayGoesThroughLoadingToGame()
	{
		Start();
		Host.Tap("HOME_PLAY");
		Until(() => Engine.scene == "Loading");
		// The stage is taken while Loading is open, and its label is still read after the Game
		// scene has replaced it.
		LoadingStage loading = Object.FindObjectOfType<LoadingStage>();
		Until(() => Engine.scene == "Game");
		Assert.Equal("Loading", loading.label.text);
		Host.Wait(1);
		Assert.Equal("GameStage", Stage);
	}

	[Fact]
	public void MoreGamesOpensThePageAndOneInterstitial()
	{
		Start();
		Host.Tap("HOME_MOREGAME");
		// The button is tapped twice, yet the screen must hold exactly one interstitial line.
		Host.Tap("HOME_MOREGAME");
		string screen = Host.Screen();
		Assert.Contains("plugin Zalrivia.showMoreGames", screen);
		Assert.Contains("plugin Achievements.unlock achievement_2", screen);
		Assert.Single(screen.Split('\n'), l => l.Contains("Adskit.showInterstitial"));
	}

	[Fact]
	public void GooglePlayDialogSignsInAndOut()
	{
		Start();
		Host.Tap("HOME_GAMECENTER");
		Host.Wait(1.5f);
		string screen = Host.Screen();
		// The dialog opens signed in: it offers Disconnect and shows the On icon.
		Assert.Contains("Disconnect | Leaderboard | Achievements", screen);
		Assert.Contains("Bouton_Option_GooglePlay_On", screen);
		Host.Tap("SOCIAL_LEADERBOARD");
		Host.Tap("SOCIAL_ACHIEVEMENT");
		// After the leaderboard and achievement taps, this tap signs out, which turns both buttons
		// off and switches the icon to Off.
		Host.Tap("SOCIAL_CONNECT");
		screen = Host.Screen();
		Assert.Contains("Leaderboards.showAll", screen);
		Assert.Contains("Achievements.show", screen);
		Assert.Contains("Connect | Leaderboard", screen);
		Assert.Contains("SOCIAL_LEADERBOARD(off) SOCIAL_ACHIEVEMENT(off)", screen);
		Assert.Contains("Bouton_Option_GooglePlay_Off", screen);
		// A second tap on the same button signs back in.
		Host.Tap("SOCIAL_CONNECT");
		Host.Wait(0.1f);
		Assert.Contains("Disconnect", Host.Screen());
		Host.Tap("DIALOGUE_CLOSE");
		Host.Wait(1.5f);
		Assert.DoesNotContain("Disconnect", Host.Screen());
		Host.Tap("HOME_GAMECENTER");
		Host.Wait(1.5f);
		// With the dialog open, Back closes it instead of quitting the program.
		Host.Back();
		Host.Wait(1.5f);
		Assert.DoesNotContain("Disconnect", Host.Screen());
		Assert.False(Engine.quit);
	}

	[Fact]
	public void FacebookOpensThePage()
	{
		Start();
		Host.Tap("HOME_FACEBOOK");
		string screen = Host.Screen();
		Assert.Contains("open http://www.facebook.com/RenriVan", screen);
		Assert.Contains("Achievements.unlock achievement_0", screen);
	}

	[Fact]
	public void ShareSendsTheAppsLink()
	{
		Start();
		Host.Tap("HOME_SHARE");
		string screen = Host.Screen();
		Assert.Contains("plugin Core.share I serve ice creams in Ice Cream! Come and play: http://goo.gl/z2n1kh", screen);
		Assert.Contains("Achievements.unlock achievement_1", screen);
	}

	[Fact]
	public void NewsletterOpensItsAddress()
	{
		Start();
		Host.Tap("HOME_NEWS_LETTER");
		Assert.Contains("open http://m.gamestudio.example/redir.aspx?quid=nl&os=Android&source=IceCream", Host.Screen());
	}

	[Fact]
	public void AppOfTheDayHidesWithoutNetworkAndFollowsThePluginsMessage()
	{
		Start();
		string screen = Host.Screen();
		// Without a network the icon download fails and the button stays hidden. The pattern
		// accepts either of two icons.
		Assert.Matches("fetch http://apps.example/icons/(pizzeria|bakery).png: no network", screen);
		Assert.DoesNotContain("HOME_AOTD", screen);

		string dir = Application.persistentDataPath;
		File.WriteAllBytes(Path.Combine(dir, "pick.png"), new byte[] { 1 });
		// Each line holds five fields split by ';'. Only pick.png is written to disk, and after
		// the restart the button shows that icon.
		File.WriteAllText(Path.Combine(dir, "appofdayios"),
			"com.example.icecream;Ice Cream;1;file://" + dir + "/self.png;100\n" +
			"com.example.none;None;2;file://" + dir + "/none.png;0\n" +
			"com.example.pick;Pick;3;file://" + dir + "/pick.png;5\n");
		Restart();
		Assert.Contains("NGUIButtonAppOfTheDayAndroid: Bouton_Option_AppOfTheDay pick.png", Host.Screen());
		// A ready message from the plugin, with fields split by '§', carries the click id 42 and
		// the link that the tap below logs and opens.
		Core.Send(h => h.Zalrivia_AppOfTheDayReady("1§file://" + dir + "/pick.png§42§http://apps.example/pick"));
		Host.Wait(0.1f);
		Host.Tap("HOME_AOTD");
		screen = Host.Screen();
		Assert.Contains("plugin Zalrivia.logAppOfDayClick 42", screen);
		Assert.Contains("open http://apps.example/pick", screen);
	}
}

public class SettingsJobs : Jobs
{
	[Fact]
	public void SoundAndMusicAreKeptAcrossRestarts()
	{
		ToSettings();
		// another sound stopped while the music fades out
		SoundManager.Instance.PlaySound("sfx_menu_pause");
		Host.Tap("SETTINGS_MUSIC");
		SoundManager.Instance.StopSound("sfx_menu_pause");
		Host.Wait(0.5f);
		// The first tap on SETTINGS_MUSIC stops the menu music within half a second, and the
		// second tap starts it again.
		Assert.False(SoundManager.Instance.isMusicPlaying("music_icecream_menu"));
		Host.Tap("SETTINGS_MUSIC");
		Assert.Contains("music music_icecream_menu", Host.Screen());
		// Turning sound off while music stays on must leave only the Music check.
		Host.Tap("SETTINGS_SOUND");
		Host.Wait(0.5f);
		string screen = Host.Screen();
		Assert.DoesNotContain("Sound: Check", screen);
		Assert.Contains("Music: Check", screen);
		// After a restart both choices hold, and with sound off the intro sound is not played.
		Restart();
		Host.Tap("HOME_SETTINGS");
		Host.Wait(1.5f);
		screen = Host.Screen();
		Assert.DoesNotContain("sound sfx_menu_glideintro", screen);
		Assert.DoesNotContain("Sound: Check", screen);
		Assert.Contains("Music: Check", screen);
	}

	[Fact]
	public void AboutShowsTheChangelogAndThePolicy()
	{
		ToSettings();
		Host.Tap("SETTINGS_ABOUT");
		Host.Wait(1);
		Assert.Contains("What's new: / - New ingredients: cookie and wafer roll", Host.Screen());
		Host.Tap("DIALOGUE_VALID");
		Assert.Contains("open http://www.studio.example/privacypolicy/", Host.Screen());
		Host.Tap("DIALOGUE_CLOSE");
		Host.Wait(1.5f);
		Assert.DoesNotContain("What's new", Host.Screen());
	}

	[Fact]
	public void ResetAsksThenResetsTheProgress()
	{
		SecurePrefs.SetInt("ProgressDay", 5);
		ToSettings();
		Host.Tap("SETTINGS_RESET");
		Host.Wait(1);
		// The day in the question is written with two digits, so day 5 reads "05".
		Assert.Contains("You are on day 05.", Host.Screen());
		// Answering no keeps the progress. Asking again and answering yes sets it to 0, saves that
		// to the cloud and turns the reset button off.
		Host.Tap("DIALOGUE_NO");
		Host.Wait(1.5f);
		Assert.Equal(5, PrefManager.progressDay);
		Host.Tap("SETTINGS_RESET");
		Host.Wait(1);
		Host.Tap("DIALOGUE_YES");
		Host.Wait(2);
		string screen = Host.Screen();
		Assert.Equal(0, PrefManager.progressDay);
		Assert.Contains("Snapshots.commitAndClose Ice Cream: Day 0", screen);
		Assert.Contains("Your progress has been reset.", screen);
		Assert.Contains("SETTINGS_RESET(off)", screen);
	}

	[Fact]
	public void BackLeavesSettingsAndQuitsFromHome()
	{
		ToSettings();
		// an empty slot in the stage's transitions
		SettingsStage settings = Object.FindObjectOfType<SettingsStage>();
		// The appended null entry checks that Back still reaches home with such a slot in the
		// list.
		settings.transitions = settings.transitions.Concat(new Transitions[] { null }).ToArray();
		Host.Tap("BACK");
		Host.Wait(1.5f);
		Assert.Equal("HomeStage", Stage);
		Host.Tap("HOME_SETTINGS");
		Host.Wait(1.5f);
		// From settings, Back returns home; only a Back on the home screen quits.
		Host.Back();
		Host.Wait(1.5f);
		Assert.Equal("HomeStage", Stage);
		Assert.False(Engine.quit);
		Host.Back();
		Assert.True(Engine.quit);
	}
}

public class GameJobs : Jobs
{
	[Fact]
	public void TrainingDayPlaysTheFixedOrders()
	{
		// With no day saved, Play starts the training day.
		Start();
		Host.Tap("HOME_PLAY");
		Host.Wait(2);
		Assert.Contains("Training day", Host.Screen());
		Until(() => IceCreamManager.valid);
		Host.Wait(0.5f);
		string screen = Host.Screen();
		Assert.Contains("Order: part_support_cornet part_icecream_vanille", screen);
		Assert.Contains("TutoHand: Tuto_Hand", screen);
		// asked for another item while it fades out, the hand comes back
		TutoHand hand = Object.FindObjectOfType<PartsPanel>().tutoHand;
		hand.hide();
		// One frame between hide and showAt lets the fade begin before the next item is asked for.
		Engine.Frame();
		hand.showAt(IceCreamManager.command[1]);
		Host.Wait(0.5f);
		Assert.True(hand.gameObject.activeSelf);
		// The training day shows no order timer.
		Assert.False(Object.FindObjectOfType<CommandPanel>().timer.gameObject.activeSelf);
		// The first four orders must be the tutorial's fixed ones in turn, and after them the hand
		// is gone.
		for (int order = 0; order < 4; order++) {
			Until(() => IceCreamManager.valid);
			Assert.Equal(TutoManager.getOrder(order), IceCreamManager.command);
			Serve();
		}
		Until(() => IceCreamManager.valid);
		Host.Wait(0.5f);
		Assert.DoesNotContain("TutoHand", Host.Screen());
		ServeDay();
		Host.Wait(1);
		// Finishing the training day saves day 1.
		Assert.Equal(1, PrefManager.progressDay);
		Assert.Contains("text: Good job!", Host.Screen());
	}

	[Fact]
	public void NormalDayServesTrashesAndIgnores()
	{
		ToGame(1);
		string screen = Host.Screen();
		Assert.Contains("Day 1", screen);
		Assert.Contains("0/" + GameManager.orderGoal, screen);
		Assert.Matches("Customer: buddy_", screen);
		Assert.NotEqual("0", Object.FindObjectOfType<CommandPanel>().timer.text);

		int support = IceCreamManager.command[0];
		// A scoop tapped before any support adds nothing, and a second support on the first is
		// ignored, so the length goes 0 and then 1.
		Host.Item(ItemsManager.getItemId(IceCreamManager.command[1]));
		Assert.Equal(0, IceCreamManager.length);
		Host.Item(ItemsManager.getItemId(support));
		Host.Item(ItemsManager.getItemId(support));
		Assert.Equal(1, IceCreamManager.length);

		// The first shelf flavour that differs from the order's second item is wrong here. It
		// trashes the cone back to length 0 with the wrong sound.
		int wrong = ItemsManager.glaces.First(g => g != IceCreamManager.command[1]);
		Host.Item(ItemsManager.getItemId(wrong));
		Assert.Contains("sound sfx_ingame_wrong", Host.Screen());
		Assert.Equal(0, IceCreamManager.length);
		Host.Wait(2);
		// Two seconds later the trashed counter is gone.
		Assert.DoesNotContain("Counter:", Host.Screen());

		// Serving the full order raises the count to 1 of the goal.
		Serve();
		Host.Wait(2);
		Assert.Contains("1/" + GameManager.orderGoal, Host.Screen());
		Until(() => IceCreamManager.valid);
	}

	[Fact]
	public void MissedOrdersEndTheDayBadly()
	{
		// On day 150 nothing is served, so orders run out of time. The first miss shows 1/3 and
		// the bell, and the third brings the ad offer within 200 seconds without advancing the
		// day.
		ToGame(150);
		Until(() => GameManager.orderMissed == 1);
		string screen = Host.Screen();
		Assert.Contains("1/3", screen);
		Assert.Contains("sound sfx_ingame_bell", screen);
		Until(() => Stage == "UnityAdsStage", 200);
		Assert.Equal(3, GameManager.orderMissed);
		Assert.Equal(150, PrefManager.progressDay);
	}

	[Fact]
	public void WonDayIsSavedAndScored()
	{
		// Winning day 1 saves day 2, submits 2 as the score, counts one game and records more than
		// ten seconds of play.
		ToGame(1);
		ServeDay();
		string screen = Host.Screen();
		Assert.Contains("sound sfx_ingame_jinglevictory", screen);
		Assert.Contains("plugin Leaderboards.submitScore leaderboard_days 2", screen);
		Assert.Contains("Achievements.unlock achievement_3", screen);
		Assert.Contains("Achievements.unlock achievement_8", screen);
		Assert.Equal(2, PrefManager.progressDay);
		Assert.Equal(1, PrefManager.gameCount);
		Assert.True(PrefManager.totalGameTime > 10);
	}

	[Fact]
	public void PauseHoldsTheDay()
	{
		ToGame(1);
		CommandPanel command = Object.FindObjectOfType<CommandPanel>();
		// Back during a day opens the pause stage, and the order timer's text must not change
		// while paused.
		Host.Back();
		Host.Wait(1);
		Assert.Equal("PauseStage", Stage);
		string time = command.timer.text;
		Host.Wait(3);
		Host.Tap("PAUSE_OTHERGAMES");
		Host.Tap("PAUSE_CONTINUE");
		Host.Wait(0.5f);
		Assert.Equal("GameStage", Stage);
		Assert.Equal(time, command.timer.text);
		Assert.Contains("plugin Zalrivia.showOtherGames", Host.Screen());

		// Losing focus pauses as well, and Retry then starts day 1 again.
		Host.Focus(false);
		Assert.Equal("PauseStage", Stage);
		Host.Focus(true);
		Host.Tap("PAUSE_RETRY");
		Host.Wait(2);
		Assert.Equal("GameStage", Stage);
		Assert.Contains("Day 1", Host.Screen());

		// The on-screen pause button does what Back does, and Home leaves for the Menus scene.
		Host.Wait(6);
		Host.Tap("GAME_PAUSE");
		Host.Wait(1);
		Host.Tap("PAUSE_HOME");
		Host.Wait(1);
		Assert.Equal("Menus", Engine.scene);
	}

	[Fact]
	public void GoodJobContinuesAndAsksForARate()
	{
		// With 9 games saved, finishing one more day makes Continue ask for a rating. Yes opens
		// the game's page and stops further asks, then play goes on.
		SecurePrefs.SetInt("GameCount", 9);
		Start();
		Host.Tap("HOME_PLAY");
		Host.Wait(6);
		ServeDay();
		Host.Wait(1.5f);
		Assert.Contains("text: Good job! | New ingredient in 1 days | Continue | Home", Host.Screen());
		Host.Tap("GOODJOB_CONTINUE");
		Host.Wait(1);
		Assert.Contains("Do you enjoy Ice Cream?", Host.Screen());
		Host.Tap("DIALOGUE_YES");
		Assert.Contains("plugin Core.showGooglePlayGamePage", Host.Screen());
		Assert.False(PrefManager.ask4RateEnabled);
		Until(() => Stage == "GameStage");
		Host.Wait(2);
		Assert.Contains("Day 1", Host.Screen());
	}

	[Fact]
	public void NewItemComesWithItsDay()
	{
		ToGame(1);
		ServeDay();
		Host.Wait(1.5f);
		Host.Tap("GOODJOB_CONTINUE");
		// Winning day 1 and continuing shows day 2's new ingredient, mint, which then sits in
		// shelf slot 5.
		Until(() => Stage == "NewItemStage");
		Host.Wait(2);
		string screen = Host.Screen();
		Assert.Contains("New ingredient! | Mint", screen);
		Assert.Contains("part_icecream_menthe", screen);
		Assert.Contains("Achievements.unlock achievement_12", screen);
		Host.Tap("NEWITEM_CONTINUE");
		Until(() => Stage == "GameStage");
		Host.Wait(2);
		screen = Host.Screen();
		Assert.Contains("Day 2", screen);
		Assert.Contains("5:item_icecream_menthe", screen);
	}

	[Fact]
	public void VideoOfferForgivesAMiss()
	{
		ToGame(150);
		Until(() => Stage == "UnityAdsStage", 200);
		Host.Wait(1.5f);
		// Accepting the video forgives one miss, so play resumes at 2/3.
		Host.Tap("UNITY_ADS_YES");
		Host.Wait(1.5f);
		Assert.Contains("ads Show rewardedVideoZone", Host.Screen());
		Until(() => IceCreamManager.valid);
		Assert.Equal("GameStage", Stage);
		Assert.Contains("2/3", Host.Screen());
	}

	[Fact]
	public void BadJobRetriesOrGoesHome()
	{
		ToGame(150);
		Until(() => Stage == "UnityAdsStage", 200);
		Host.Wait(1.5f);
		Host.Tap("UNITY_ADS_NO");
		Until(() => Stage == "BadJobStage");
		Host.Wait(1.5f);
		Assert.Contains("text: Bad job! | Retry | Home", Host.Screen());
		// Retry replays day 150 with the misses back at 0. Refusing the video again and choosing
		// Home returns to Menus.
		Host.Tap("BADJOB_RETRY");
		Until(() => Stage == "GameStage");
		Host.Wait(1);
		Assert.Contains("Day 150", Host.Screen());
		Assert.Equal(0, GameManager.orderMissed);

		Until(() => Stage == "UnityAdsStage", 200);
		Host.Wait(1.5f);
		Host.Tap("UNITY_ADS_NO");
		Until(() => Stage == "BadJobStage");
		Host.Wait(1.5f);
		Host.Tap("BADJOB_HOME");
		Until(() => Engine.scene == "Menus");
	}
}

public class ThroughoutJobs : Jobs
{
	static void Cloud(int day)
	{
		// Writes the cloud file as UTF-16 text of key/value pairs split by '/'. CloudDay reads
		// back field 1, the value after "ProgressDay".
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "cloudsave"), Encoding.Unicode.GetBytes("ProgressDay/" + day + "/TotalGameTime/0"));
	}

	static string CloudDay()
	{
		return Encoding.Unicode.GetString(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "cloudsave"))).Split('/')[1];
	}

	[Fact]
	public void CloudSaveKeepsTheHigherProgress()
	{
		// A cloud day of 7, above the fresh local day, is taken at start.
		Cloud(7);
		Start();
		Assert.Equal(7, PrefManager.progressDay);

		// With local 9 against cloud 8, signing out and back in keeps the higher 9 and writes it
		// back to the cloud.
		SecurePrefs.SetInt("ProgressDay", 9);
		Cloud(8);
		Host.Tap("HOME_GAMECENTER");
		Host.Wait(1.5f);
		Host.Tap("SOCIAL_CONNECT");
		Host.Tap("SOCIAL_CONNECT");
		Host.Wait(0.5f);
		Assert.Equal(9, PrefManager.progressDay);
		Assert.Equal("9", CloudDay());

		// Of the two values sent, 12 and 3, the higher one is applied when the change finishes.
		Host.Send("PluginScript", "changeCloudValue", "ProgressDay/12");
		Host.Send("PluginScript", "changeCloudValue", "ProgressDay/3");
		Host.Send("PluginScript", "finishChangeCloud", "");
		Assert.Equal(12, PrefManager.progressDay);
	}

	[Fact]
	public void SavedDataSurvivesARestart()
	{
		// With no day saved this is the training day, so winning it saves day 1.
		ToGame(0);
		ServeDay();
		Host.Wait(1.5f);
		Host.Tap("GOODJOB_HOME");
		Until(() => Engine.scene == "Menus");
		Host.Tap("HOME_SETTINGS");
		Host.Wait(1.5f);
		Host.Tap("SETTINGS_SOUND");
		Host.Tap("SETTINGS_MUSIC");
		// Progress, play time, game count, both sound switches and the rate choice must all
		// survive the restart.
		PrefManager.disableAsk4Rate();
		float time = PrefManager.totalGameTime;
		Restart();
		Assert.Equal(1, PrefManager.progressDay);
		Assert.Equal(time, PrefManager.totalGameTime);
		Assert.Equal(1, PrefManager.gameCount);
		Assert.False(PrefManager.soundEnabled);
		Assert.False(PrefManager.musicEnabled);
		Assert.False(PrefManager.ask4RateEnabled);
		Assert.DoesNotContain("music music_icecream_menu", Host.Screen());
	}

	[Fact]
	public void TextComesFromTheStringsFile()
	{
		Start();
		Assert.Contains("text: Play | More games", Host.Screen());
		// An unknown key comes back as the key itself.
		Assert.Equal("res_nothing", TextManager.GetText("res_nothing"));
		TextManager.GetInstance().lang = "ru";
		UILabel label = Object.FindObjectOfType<HomeStage>().buttons[0].label;
		// Added after switching to Russian on an active object, the component is woken at once by
		// AddComponent. It scales the label to 0.8 and gives it the alternative font.
		label.gameObject.AddComponent<ResizeFontTranslation>();
		Assert.Equal(0.8f, label.transform.localScale.x, 3);
		Assert.Same(FontManager.Instance.AlternativeFont, label.trueTypeFont);
	}

	class Album : MonoBehaviour
	{
		public string saved;
		/// <summary>
		/// This is reached by name through SendMessage. The stub tries a one-parameter method
		/// first, so the path arrives as the argument.
		/// </summary>
		void OnSaved(string path) { saved = path; }
	}

	[Fact]
	public void PluginMessagesReachPluginScript()
	{
		Start();
		PluginScript plugin = PluginScript.Instance;
		PluginProps.InApp removeAds = plugin.listInApp[0];
		// Asking to buy does not pay. Only the transactionOk message carrying the lowercased id
		// marks the item paid.
		plugin.showBuyFeature(removeAds.identifier, "", "", "");
		Host.Wait(1);
		Assert.False(removeAds.paid);
		Host.Send("PluginScript", "transactionOk", "6/" + removeAds.identifier.ToLower());
		Assert.True(removeAds.paid);
		// The price message is the identifier and the price split by '/'.
		Host.Send("PluginScript", "retrievePrice", removeAds.identifier + "/0.99");
		Assert.Equal("0.99", plugin.getPrice(removeAds.identifier));
		Host.Send("PluginScript", "DataCloud", Convert.ToBase64String(new byte[] { 1, 2 }));
		Album album = new GameObject("Album").AddComponent<Album>();
		// The finish message calls OnSaved by name on the given object, with the saved path.
		plugin.saveImageInAlbum("/photos/day.png", album.gameObject, "OnSaved");
		Host.Send("PluginScript", "OnFinishSaveImageInAlbum", "");
		Assert.Equal("/photos/day.png", album.saved);
	}
}
