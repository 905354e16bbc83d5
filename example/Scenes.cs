// The scenes the game loads by name, built as their scene files would hold them: the objects,
// their components and inspector values, wired to each other. Parts that a stage inits in its
// Start are created before the stage, since components start in the order they are created.
using System.Collections.Generic;
using System.Linq;
using PluginProps;
using UnityEngine;
using static Kit;

public static class Scenes
{
	/// <summary>
	/// The game's own package id, given to the plugin and listed as ignored by the app-of-the-day
	/// button.
	/// </summary>
	public const string PACKAGE = "com.example.icecream";

	/// <summary>
	/// Each loop gets its own AudioSource in Keepers, so this array's length sizes that pool.
	/// </summary>
	static readonly string[] LOOPS = { "music_icecream_menu", "music_icecream_ingame", "loop_ingame_newingredient" };
	static readonly string[] SOUNDS = {
		"sfx_ingame_bell", "sfx_ingame_chantilly", "sfx_ingame_chocolate", "sfx_ingame_cookies", "sfx_ingame_icecream1",
		"sfx_ingame_icecream2", "sfx_ingame_icecream3", "sfx_ingame_jinglevictory", "sfx_ingame_newdayarrive",
		"sfx_ingame_newdayleave", "sfx_ingame_pot", "sfx_ingame_potcarton", "sfx_ingame_potmetal", "sfx_ingame_pouit",
		"sfx_ingame_russian", "sfx_ingame_timer", "sfx_ingame_wrong", "sfx_jingle_defeat", "sfx_menu_glideintro",
		"sfx_menu_pause", "sfx_menu_wave" };

	public static void Register()
	{
		// Each name maps to the builder the engine runs when that scene is loaded; Host.Start
		// loads "Menus".
		Engine.RegisterScene("Menus", Menus);
		Engine.RegisterScene("Loading", Loading);
		Engine.RegisterScene("Game", Game);
	}

	static void Menus()
	{
		// The kept objects are made first, so they start before the StageManager and the stages.
		Keepers();
		StageManager manager = Go("StageManager", null).AddComponent<StageManager>();
		Background background = Background(out Camera bgCam);
		Camera homeCam = Camera("Camera Home", true);
		Camera quitCam = Camera("Camera Quit", false);
		Camera settingsCam = Camera("Camera Settings", false);
		manager.background = background;
		// Only the background and home cameras start active; each stage below is parented to its
		// camera.
		manager.cameras = new[] { bgCam, homeCam, quitCam, settingsCam };
		Home(homeCam);
		Quit(quitCam);
		Settings(settingsCam);
	}

	// The objects kept across scenes; a second copy destroys itself when Menus is loaded again.
	static void Keepers()
	{
		PluginScript plugin = Go("PluginScript", null).AddComponent<PluginScript>();
		// Every plugin feature flag is switched on; the achievements get ids achievement_0 to
		// achievement_27.
		plugin.zalrivia = plugin.inApp = plugin.tracker = plugin.gameCenter = plugin.pub = plugin.cloud = true;
		plugin.idApp = PACKAGE;
		for (int i = 0; i < 28; i++) plugin.listAchievements.Add(new Achievement { idAndroid = "achievement_" + i });
		plugin.listLeaderboards.Add(new Leaderboard { idAndroid = "leaderboard_days" });
		plugin.listInApp.Add(new InApp { identifier = "com.renrivan.game.IceCream.RemoveAds" });
		// A single phone banner ad at the bottom centre, served by the DEBUG provider.
		plugin.listPubAndroid.Add(new PubAndroid { identifier = "banner", device = PubChooser.DeviceType.PHONE, provider = AdProvider.DEBUG, type = AdType.BANNER, posX = AdPos.CENTER_HORIZONTAL, posY = AdPos.BOTTOM });

		GameObject go = Go("SoundManager", null);
		SoundManager sound = go.AddComponent<SoundManager>();
		sound.toLoad = new List<AudioClip>();
		sound.listLoop = new List<Sound>();
		sound.listOneShot = new List<Sound>();
		// Clips are created with zero samples, two channels and 44100 Hz; only the loops are
		// flagged to loop.
		foreach (string name in LOOPS) sound.listLoop.Add(new Sound { clip = AudioClip.Create(name, 0, 2, 44100, false), loop = true });
		foreach (string name in SOUNDS) sound.listOneShot.Add(new Sound { clip = AudioClip.Create(name, 0, 2, 44100, false) });
		sound.MAX_SOUND_ONESHOT = 8;
		sound.audioSourcesLoop = new AudioSource[LOOPS.Length];
		for (int i = 0; i < LOOPS.Length; i++) sound.audioSourcesLoop[i] = go.AddComponent<AudioSource>();
		// The one-shot pool holds MAX_SOUND_ONESHOT sources, 8 here, so the object ends up with 3
		// + 8 = 11 AudioSources.
		sound.audioSourcesOneShot = new AudioSource[sound.MAX_SOUND_ONESHOT];
		for (int i = 0; i < sound.MAX_SOUND_ONESHOT; i++) sound.audioSourcesOneShot[i] = go.AddComponent<AudioSource>();

		Go("CloudManager", null).AddComponent<CloudManager>();
		FontManager fonts = Go("FontManager", null).AddComponent<FontManager>();
		fonts.DefaultFont = new Font("Default");
		fonts.AlternativeFont = new Font("Alternative");
		fonts.SystemFont = new Font("System");
	}

	static Background Background(out Camera cam)
	{
		GameObject go = Go("Background", null);
		Background background = go.AddComponent<Background>();
		// UIRoot sits on the background object itself, and the background camera becomes its
		// child.
		background.root = go.AddComponent<UIRoot>();
		cam = Camera("Camera Background", true);
		cam.transform.parent = go.transform;
		background.cam = cam;
		// Host tells the two modes apart by whether cols[0] is active.
		background.cols = new[] { Texture("Strip1", go), Texture("Strip2", go) };
		background.gradient = Texture("Gradient", go);

		// The bubble template is built at the root, made a prefab and handed to BubblesPanel,
		// which is set to 6 bubbles; Host counts the Bubbles object's children.
		GameObject bubble = Engine.Prefab(Go("Bubble", null));
		Bubble b = bubble.AddComponent<Bubble>();
		b.sprite = Sprite(bubble, "Bubble01");
		bubble.AddComponent<BoxCollider>();
		background.bubbles = Go("Bubbles", go).AddComponent<BubblesPanel>();
		background.bubbles.count = 6;
		background.bubbles.bubble = bubble;

		GameObject item = Go("JumpItem", null);
		item.AddComponent<UIWidget>();
		JumpItem jump = item.AddComponent<JumpItem>();
		jump.part = Engine.Prefab(PartPrefab());
		// Each jumping item holds its own part prefab and a "Contener" child, whose children Host
		// lists by height.
		jump.contener = Go("Contener", item);
		jump.shadow = Sprite("Shadow", item, "");
		background.jumpItems = Go("JumpItems", go).AddComponent<JumpPanel>();
		background.jumpItems.itemPrefab = Engine.Prefab(item);

		// The sun group starts inactive, with the sun sprite inside it.
		background.sunny = Go("Sunny", go, false);
		background.sun = Sprite("Sun", background.sunny, "Sun").gameObject;
		return background;
	}

	static void Home(Camera cam)
	{
		GameObject go = Go("HomeStage", cam.gameObject);
		GameObject logo = Sprite("Logo", go, "Logo").gameObject;
		// Because Home has no title, the logo takes the title's place as the first slide, the one
		// that ends last.
		logo.transform.localPosition = new Vector3(0, 300, 0);

		PlayButton play = Button<PlayButton>("Play", go, MenuButton.buttonType.HOME_PLAY, new Vector3(0, -50, 0));
		// PlayButton gets a MeshFilter whose shared mesh holds twelve vertices, all at the origin.
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[12];
		play.gameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
		ButtonLabel more = Button("MoreGames", go, MenuButton.buttonType.HOME_MOREGAME, new Vector3(0, -200, 0));
		// The option row sits at y -420, spaced 100 apart from x -250 to 250.
		Optionbutton google = Option("GooglePlay", go, MenuButton.buttonType.HOME_GAMECENTER, new Vector3(-250, -420, 0), "Bouton_Option_GooglePlay_Off");
		Optionbutton facebook = Option("Facebook", go, MenuButton.buttonType.HOME_FACEBOOK, new Vector3(-150, -420, 0), "Bouton_Option_Facebook");
		Optionbutton share = Option("Share", go, MenuButton.buttonType.HOME_SHARE, new Vector3(-50, -420, 0), "Bouton_Option_Share");
		Optionbutton settings = Option("Settings", go, MenuButton.buttonType.HOME_SETTINGS, new Vector3(50, -420, 0), "Bouton_Option_Settings");
		Optionbutton news = Option("Newsletter", go, MenuButton.buttonType.HOME_NEWS_LETTER, new Vector3(150, -420, 0), "Bouton_Option_Newsletter");
		Optionbutton aotd = Option("NGUIButtonAppOfTheDayAndroid", go, MenuButton.buttonType.HOME_AOTD, new Vector3(250, -420, 0), "Bouton_Option_AppOfTheDay");
		// The app-of-the-day button skips the game's own package and shows its icon on an "Icon"
		// texture child.
		AppOfTheDay appOfTheDay = aotd.gameObject.AddComponent<AppOfTheDay>();
		appOfTheDay.listIgnorePackageName.Add(PACKAGE);
		appOfTheDay.spriteButton = Texture("Icon", aotd.gameObject);

		DialogBox dial = Dialog(go, out MenuButton[] dialButtons);
		GameObject socialGo = Go("Social", go);
		SocialConnect social = socialGo.AddComponent<SocialConnect>();
		// The social panel starts inactive, so its three buttons are not tappable until it is
		// shown.
		social.go = Go("Panel", socialGo, false);
		social.buttons = new[] {
			Button("Connect", social.go, MenuButton.buttonType.SOCIAL_CONNECT, new Vector3(0, 120, 0)),
			Button("Leaderboard", social.go, MenuButton.buttonType.SOCIAL_LEADERBOARD, Vector3.zero),
			Button("Achievements", social.go, MenuButton.buttonType.SOCIAL_ACHIEVEMENT, new Vector3(0, -120, 0)) };
		// Social delays are 0, 0.1 and 0.2 s at equal speeds, so the third slide ends last and is
		// kept as lastTransition.
		social.transitions = new Transitions[3];
		for (int i = 0; i < 3; i++) social.transitions[i] = Slide(social.buttons[i].gameObject, new Vector3(0, -60, 0), i * 0.1f);
		social.lastTransition = social.transitions[2];

		MenuButton[] buttons = { play, more, google, facebook, share, settings, news, aotd };
		Fader fader = Fader("Fader", go);
		// stage.buttons holds the eight home buttons, then the dialog's six, then the three social
		// ones, 17 in all, but only the home buttons slide.
		HomeStage home = Stage<HomeStage>(go, cam, null, fader, buttons.Concat(dialButtons).Concat(social.buttons).ToArray(), Slides(null, logo, buttons));
		home.logo = logo;
		home.dial = dial;
		// Both social fields point to one SocialConnect, which links back to the stage.
		home.social = home.socialConnect = social;
		home.gameCenter = google.sprite;
		social.home = home;
	}

	static void Quit(Camera cam)
	{
		GameObject go = Go("QuitStage", cam.gameObject);
		TitleLabel title = Title(go);
		// Buttons stack 150 apart, from y 0 down to -300.
		MenuButton[] buttons = {
			Button("Yes", go, MenuButton.buttonType.QUIT_YES, new Vector3(0, 0, 0)),
			Button("No", go, MenuButton.buttonType.QUIT_NO, new Vector3(0, -150, 0)),
			Button("OtherGames", go, MenuButton.buttonType.QUIT_OTHERGAMES, new Vector3(0, -300, 0)) };
		Stage<QuitStage>(go, cam, title, Fader("Fader", go), buttons, Slides(title, null, buttons));
	}

	static void Settings(Camera cam)
	{
		GameObject go = Go("SettingsStage", cam.gameObject);
		TitleLabel title = Title(go);
		ButtonCheck sound = Button<ButtonCheck>("Sound", go, MenuButton.buttonType.SETTINGS_SOUND, new Vector3(0, 200, 0));
		ButtonCheck music = Button<ButtonCheck>("Music", go, MenuButton.buttonType.SETTINGS_MUSIC, new Vector3(0, 80, 0));
		// Each check mark is a sprite child of its own button.
		sound.check = Sprite("Check", sound.gameObject, "Check");
		music.check = Sprite("Check", music.gameObject, "Check");
		MenuButton[] buttons = {
			sound, music,
			Button("About", go, MenuButton.buttonType.SETTINGS_ABOUT, new Vector3(0, -40, 0)),
			Button("Reset", go, MenuButton.buttonType.SETTINGS_RESET, new Vector3(0, -160, 0)),
			Button("Restore", go, MenuButton.buttonType.SETTINGS_RESTORE, new Vector3(0, -280, 0)),
			Option("Back", go, MenuButton.buttonType.BACK, new Vector3(-250, -420, 0), "Bouton_Back") };
		DialogBox dial = Dialog(go, out MenuButton[] dialButtons);
		// Only the six settings buttons slide; the dialog's buttons are appended after them in
		// stage.buttons.
		SettingsStage settings = Stage<SettingsStage>(go, cam, title, Fader("Fader", go), buttons.Concat(dialButtons).ToArray(), Slides(title, null, buttons));
		settings.soundCheck = sound;
		settings.musicCheck = music;
		settings.dial = dial;
	}

	static void Loading()
	{
		// The Loading scene builds no StageManager or camera; the LoadingStage is added after its
		// contener, label and dots exist.
		GameObject go = Go("LoadingStage", null);
		GameObject contener = Go("Contener", go);
		UILabel label = Label("Label", contener, 48);
		GameObject dots = Go("Dots", contener);
		LoadingStage loading = go.AddComponent<LoadingStage>();
		loading.contener = contener;
		loading.label = label;
		loading.dotsContener = dots;
		loading.dots = new[] { Sprite("Dot1", dots, "Dot").gameObject, Sprite("Dot2", dots, "Dot").gameObject, Sprite("Dot3", dots, "Dot").gameObject };
	}

	static void Game()
	{
		// Game rebuilds none of the objects made in Keepers, since those are kept across scenes.
		StageManager manager = Go("StageManager", null).AddComponent<StageManager>();
		Background background = Background(out Camera bgCam);
		// Stages are built on cams[StageManager.STAGE_*], so each constant has to index the camera
		// meant for its stage in this order.
		Camera[] cams = {
			bgCam, Camera("Camera Game", true), Camera("Camera Pause", false), Camera("Camera GoodJob", false),
			Camera("Camera BadJob", false), Camera("Camera NewItem", false), Camera("Camera UnityAds", false) };
		manager.background = background;
		manager.cameras = cams;
		// The game stage is built first because Pause keeps a reference to it.
		GameStage game = GameScreen(cams[StageManager.STAGE_GAME]);
		Pause(cams[StageManager.STAGE_PAUSE], game);
		GoodJob(cams[StageManager.STAGE_GOODJOB]);
		TwoButtons<BadJobStage>("BadJobStage", cams[StageManager.STAGE_BADJOB], MenuButton.buttonType.BADJOB_RETRY, MenuButton.buttonType.BADJOB_HOME);
		NewItem(cams[StageManager.STAGE_NEWITEM]);
		TwoButtons<UnityAdsStage>("UnityAdsStage", cams[StageManager.STAGE_UNITYADS], MenuButton.buttonType.UNITY_ADS_YES, MenuButton.buttonType.UNITY_ADS_NO);
		// The buddy manager is created after every stage.
		Go("BuddyStandAloneManager", null).AddComponent<BuddyStandAloneManager>();
	}

	static GameStage GameScreen(Camera cam)
	{
		GameObject go = Go("GameStage", cam.gameObject);
		// One part prefab is shared by the counter's PartsPanel and the order's CommandPanel.
		GameObject partPrefab = Engine.Prefab(PartPrefab());

		GameObject shelf = Go("Shelf", go, new Vector3(-40, -500, 0));
		ItemsPanel items = shelf.AddComponent<ItemsPanel>();
		UIPanel shelfPanel = shelf.AddComponent<UIPanel>();
		// Slot ids run from 0 to 15, with column id / 4 and row id % 4: Supports take row 0 of
		// each column, Glaces rows 1 and 2, and Agrements row 3.
		items.supports = Slots("Supports", shelf, 0, 4, 8, 12);
		items.glaces = Slots("Glaces", shelf, 1, 2, 5, 6, 9, 10, 13, 14);
		items.agrements = Slots("Agrements", shelf, 3, 7, 11, 15);

		GameObject counter = Go("Counter", go, new Vector3(160, -100, 0));
		// The counter's PartsPanel children are the ones Host lists by local y.
		PartsPanel parts = counter.AddComponent<PartsPanel>();
		parts.partPrefab = partPrefab;
		GameObject handGo = Go("TutoHand", go, false);
		// The tutorial hand starts inactive and is given the shelf's UIPanel.
		parts.tutoHand = handGo.AddComponent<TutoHand>();
		parts.tutoHand.itemPanel = shelfPanel;
		parts.tutoHand.hand = Sprite("Hand", handGo, "Tuto_Hand");
		parts.tutoHand.halo = Sprite("Halo", handGo, "Tuto_Halo");

		GameObject order = Go("Order", go, new Vector3(0, 380, 0));
		order.AddComponent<UIAnchor>();
		CommandPanel command = order.AddComponent<CommandPanel>();
		command.partPrefab = partPrefab;
		command.contener = Go("Contener", order);
		command.timer = Label("Timer", order, 40);
		// The shelf is linked to the counter and order panels only once both exist.
		items.parts = parts;
		items.command = command;

		GameObject count = Go("Score", go, new Vector3(0, 500, 0));
		CounterPanel counterPanel = count.AddComponent<CounterPanel>();
		counterPanel.orders = Label("Orders", count);
		counterPanel.misses = Label("Misses", count);

		GameObject messageGo = Go("Message", go);
		MessageGame message = messageGo.AddComponent<MessageGame>();
		message.banner = Banner("Banner", messageGo, Vector3.zero);

		GameObject customer = Go("Customer", go, new Vector3(0, 150, 0));
		BuddyContener buddy = customer.AddComponent<BuddyContener>();
		// The customer's buddy starts inactive, with a 256-wide Look texture.
		GameObject buddyGo = Go("Buddy", customer, false);
		buddy.buddy = buddyGo.AddComponent<Buddy>();
		Texture("Look", buddyGo).width = 256;

		Optionbutton pause = Option("Pause", go, MenuButton.buttonType.GAME_PAUSE, new Vector3(280, 560, 0), "Bouton_Pause");
		// Pause is the stage's only button, and its single slide, from 200 above, serves as both
		// last transitions.
		GameStage game = Stage<GameStage>(go, cam, null, Fader("Fader", go), new MenuButton[] { pause }, Slide(pause.gameObject, new Vector3(0, 200, 0)));
		game.items = items;
		game.parts = parts;
		game.command = command;
		game.counter = counterPanel;
		game.message = message;
		game.buddy = buddy;
		return game;
	}

	// A column of shelf slots, the Item ids being the slot indexes ItemsManager and TutoHand use.
	static ItemPanel Slots(string name, GameObject shelf, params int[] ids)
	{
		GameObject go = Go(name, shelf);
		ItemPanel panel = go.AddComponent<ItemPanel>();
		// panel.items keeps the order of ids as they are passed.
		panel.items = new GameObject[ids.Length];
		for (int i = 0; i < ids.Length; i++) {
			int id = ids[i];
			// x = (id / 4 - 3) * 106 - 53 and y = (id % 4) * 106: id 9 is column 2, row 1, at
			// (-159, 106); id 0 is at (-371, 0) and id 15 at (-53, 318).
			GameObject slot = Go("Slot" + id, go, new Vector3((id / 4 - 3) * 106 - 53, (id % 4) * 106, 0));
			Sprite(slot, "item_empty", 96, 96);
			slot.AddComponent<BoxCollider>();
			// Each slot gets a BoxCollider, so Host can tap it, and an Item whose id Host's item
			// command matches.
			slot.AddComponent<Item>().id = id;
			panel.items[i] = slot;
		}
		return panel;
	}

	// The stages after the game's leave through their fader (navigate), so their hide has no last
	// transition to end on: it would set the stage before the fader ends.
	static void Pause(Camera cam, GameStage game)
	{
		GameObject go = Go("PauseStage", cam.gameObject);
		TitleLabel title = Title(go);
		MenuButton[] buttons = {
			Button("Continue", go, MenuButton.buttonType.PAUSE_CONTINUE, new Vector3(0, 150, 0)),
			Button("Retry", go, MenuButton.buttonType.PAUSE_RETRY, new Vector3(0, 0, 0)),
			Button("Home", go, MenuButton.buttonType.PAUSE_HOME, new Vector3(0, -150, 0)),
			Button("OtherGames", go, MenuButton.buttonType.PAUSE_OTHERGAMES, new Vector3(0, -300, 0)) };
		PauseStage pause = Stage<PauseStage>(go, cam, title, Fader("Fader", go), buttons, Slides(title, null, buttons));
		// The pause stage keeps a reference to the game stage.
		pause.game = game;
		pause.lastTransitionOut = null;
	}

	static void GoodJob(Camera cam)
	{
		GameObject go = Go("GoodJobStage", cam.gameObject);
		TitleLabel title = Title(go);
		ButtonBanner dayLeft = Banner("DaysLeft", go, new Vector3(0, 250, 0));
		MenuButton[] buttons = {
			Button("Continue", go, MenuButton.buttonType.GOODJOB_CONTINUE, new Vector3(0, 0, 0)),
			Button("Home", go, MenuButton.buttonType.GOODJOB_HOME, new Vector3(0, -150, 0)),
			Button("RemoveAds", go, MenuButton.buttonType.GOODJOB_REMOVEADS, new Vector3(0, -300, 0)) };
		DialogBox dial = Dialog(go, out MenuButton[] dialButtons);
		// A second fader, separate from the stage's own, goes to faderDial.
		Fader faderDial = Fader("FaderDial", go);
		// Only Continue and Home slide; RemoveAds is in stage.buttons but gets no transition.
		GoodJobStage stage = Stage<GoodJobStage>(go, cam, title, Fader("Fader", go), buttons.Concat(dialButtons).ToArray(), Slides(title, null, buttons[0], buttons[1]));
		stage.lastTransitionOut = null;
		stage.dayLeft = dayLeft;
		stage.dial = dial;
		stage.faderDial = faderDial;
	}

	static void NewItem(Camera cam)
	{
		GameObject go = Go("NewItemStage", cam.gameObject);
		TitleLabel title = Title(go);
		// A live part, not a prefab, sits 100 above centre; its Part becomes newItem, which Host
		// prints by its item's sprite name.
		GameObject item = PartPrefab(go);
		item.transform.localPosition = new Vector3(0, 100, 0);
		ButtonBanner description = Banner("Description", go, new Vector3(0, -150, 0));
		MenuButton[] buttons = { Button("Continue", go, MenuButton.buttonType.NEWITEM_CONTINUE, new Vector3(0, -350, 0)) };
		NewItemStage stage = Stage<NewItemStage>(go, cam, title, Fader("Fader", go), buttons, Slides(title, null, buttons));
		stage.lastTransitionOut = null;
		stage.newItem = item.GetComponent<Part>();
		stage.description = description;
	}

	static void TwoButtons<T>(string name, Camera cam, MenuButton.buttonType first, MenuButton.buttonType second) where T : Stages
	{
		GameObject go = Go(name, cam.gameObject);
		TitleLabel title = Title(go);
		MenuButton[] buttons = {
			Button(first.ToString(), go, first, new Vector3(0, 0, 0)),
			Button(second.ToString(), go, second, new Vector3(0, -150, 0)) };
		Stage<T>(go, cam, title, Fader("Fader", go), buttons, Slides(title, null, buttons)).lastTransitionOut = null;
	}
}
