// The start's building blocks: what a scene file would hold for each kind of object (widgets,
// buttons, faders, dialogs, the shared prefabs), built with the engine stand-in.
using System.Collections.Generic;
using UnityEngine;

static class Kit
{
	public static GameObject Go(string name, GameObject parent, bool active = true)
	{
		// The parent is set before SetActive(false), so an inactive object still sits in its tree;
		// with a null parent it stays at the root.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (!active) go.SetActive(false);
		return go;
	}

	public static GameObject Go(string name, GameObject parent, Vector3 position)
	{
		// Objects placed by position are always created active.
		GameObject go = Go(name, parent);
		go.transform.localPosition = position;
		return go;
	}

	public static UISprite Sprite(GameObject go, string spriteName, int width = 128, int height = 128)
	{
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		sprite.width = width;
		sprite.height = height;
		return sprite;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName, bool active = true)
	{
		return Sprite(Go(name, parent, active), spriteName);
	}

	public static UILabel Label(string name, GameObject parent, int fontSize = 32, UILabel.Overflow overflow = UILabel.Overflow.ResizeFreely)
	{
		// Every label gets a ResizeFontTranslation beside it; ResizeFreely is the default
		// overflow, while the dialog text passes ResizeHeight.
		UILabel label = Go(name, parent).AddComponent<UILabel>();
		label.fontSize = fontSize;
		label.overflowMethod = overflow;
		label.gameObject.AddComponent<ResizeFontTranslation>();
		return label;
	}

	public static UITexture Texture(string name, GameObject parent, bool active = true)
	{
		return Go(name, parent, active).AddComponent<UITexture>();
	}

	public static Camera Camera(string name, bool active)
	{
		// CameraFade is added before the Camera, so it is created and starts first; the value
		// returned is the Camera component.
		GameObject go = Go(name, null, active);
		go.AddComponent<CameraFade>();
		return go.AddComponent<Camera>();
	}

	public static Transitions Slide(GameObject go, Vector3 translation, float delay = 0)
	{
		// Show and hide share one delay, but hiding runs faster, at 3 against 2.5.
		Transitions t = go.AddComponent<Transitions>();
		t.position = true;
		t.translation = translation;
		t.showDelay = delay;
		t.hideDelay = delay;
		t.showSpeed = 2.5f;
		t.hideSpeed = 3f;
		return t;
	}

	/// <summary>A button with its sprite, label and collider; the label is left out for sprite-only buttons.</summary>
	public static T Button<T>(string name, GameObject parent, MenuButton.buttonType type, Vector3 position, bool withLabel = true) where T : MenuButton
	{
		// The button component is added last, once its sprite, collider and label exist; the
		// BoxCollider is what lets Host find and tap it.
		GameObject go = Go(name, parent, position);
		UISprite sprite = Sprite(go, "Bouton_BG_02", 300, 96);
		go.AddComponent<BoxCollider>();
		UILabel label = withLabel ? Label("Label", go) : null;
		T button = go.AddComponent<T>();
		button.sprite = sprite;
		button.label = label;
		button.type = type;
		return button;
	}

	public static ButtonLabel Button(string name, GameObject parent, MenuButton.buttonType type, Vector3 position)
	{
		return Button<ButtonLabel>(name, parent, type, position);
	}

	public static Optionbutton Option(string name, GameObject parent, MenuButton.buttonType type, Vector3 position, string spriteName)
	{
		// Option buttons carry no label, so Host's screen lists their icon sprite, resized to 96
		// by 96 from the 300 by 96 background.
		Optionbutton button = Button<Optionbutton>(name, parent, type, position, false);
		button.sprite.spriteName = spriteName;
		button.sprite.width = button.sprite.height = 96;
		return button;
	}

	public static TitleLabel Title(GameObject parent)
	{
		// Titles sit 420 above the stage centre, with a 600 by 120 plate and a size-48 label.
		GameObject go = Go("Title", parent, new Vector3(0, 420, 0));
		TitleLabel title = go.AddComponent<TitleLabel>();
		title.sprite = Sprite(go, "Title_BG", 600, 120);
		title.label = Label("Label", go, 48);
		return title;
	}

	public static Fader Fader(string name, GameObject parent)
	{
		// The fader is a full 720 by 1280 texture, created inactive and fully transparent; Screen
		// reports it only once its alpha passes 0.01.
		UITexture texture = Texture(name, parent, false);
		texture.width = 720;
		texture.height = 1280;
		texture.alpha = 0;
		return texture.gameObject.AddComponent<Fader>();
	}

	/// <summary>The stage's fields as its scene holds them; the title's slide ends last, in and out.</summary>
	public static T Stage<T>(GameObject go, Camera cam, TitleLabel title, Fader fader, MenuButton[] buttons, params Transitions[] transitions) where T : Stages
	{
		T stage = go.AddComponent<T>();
		stage.cam = cam;
		stage.title = title;
		stage.fader = fader;
		stage.buttons = buttons;
		stage.transitions = transitions;
		// transitions[0] is the title's slide from Slides, delayed 0.3 s, so it finishes last both
		// ways; the array must hold at least one element. objectsToResize is an empty array rather
		// than null.
		stage.lastTransitionIn = transitions[0];
		stage.lastTransitionOut = transitions[0];
		stage.objectsToResize = new GameObject[0];
		return stage;
	}

	public static Transitions[] Slides(TitleLabel title, GameObject extra, params MenuButton[] buttons)
	{
		List<Transitions> list = new List<Transitions>();
		// The first slide comes from 400 above after 0.3 s, using extra when there is no title;
		// each button slides in from 800 to the left with no delay, so Quit's three buttons give
		// four transitions.
		list.Add(Slide((title != null ? title.gameObject : extra), new Vector3(0, 400, 0), 0.3f));
		foreach (MenuButton b in buttons) list.Add(Slide(b.gameObject, new Vector3(-800, 0, 0)));
		return list.ToArray();
	}

	public static ButtonBanner Banner(string name, GameObject parent, Vector3 position)
	{
		GameObject go = Go(name, parent, position);
		// The banner's panel clips with a 4-pixel soft edge on both axes.
		ButtonBanner banner = go.AddComponent<ButtonBanner>();
		banner.panel = go.AddComponent<UIPanel>();
		banner.panel.clipSoftness = new Vector2(4, 4);
		banner.sprite = Sprite("Sprite", go, "banner");
		banner.label = Label("Label", go, 40);
		return banner;
	}

	/// <summary>A dialog and its buttons: close, yes, no, ok, don't ask again, news.</summary>
	public static DialogBox Dialog(GameObject parent, out MenuButton[] buttons)
	{
		// The dialog is built inactive; its content sits in a clipped, scrollable panel with a
		// collider, and the title is kept to 500 wide.
		GameObject go = Go("Dialog", parent, false);
		DialogBox dial = go.AddComponent<DialogBox>();
		dial.sprite = Sprite("Background", go, "Dialog_BG");
		GameObject content = Go("Content", go);
		dial.panel = content.AddComponent<UIPanel>();
		dial.panel.clipSoftness = new Vector2(0, 8);
		dial.view = content.AddComponent<UIScrollView>();
		dial.collider = content.AddComponent<BoxCollider>();
		GameObject title = Go("Title", content);
		dial.title = title.AddComponent<FixedSizeLabel>();
		dial.title.label = Label("Label", title, 40);
		dial.title.maxWidth = 500;
		dial.separator = Sprite("Separator", content, "Dialog_Separator");
		dial.label = Label("Content", content, 28, UILabel.Overflow.ResizeHeight);
		dial.label.width = 500;

		Optionbutton close = Option("Close", go, MenuButton.buttonType.DIALOGUE_CLOSE, new Vector3(280, 300, 0), "Bouton_Close");
		// The close button starts hidden and the dialog keeps only its sprite; prompt, valid, ask,
		// stars and square start hidden too, and each button below lives under one of them, so
		// showing a group makes its buttons tappable.
		close.gameObject.SetActive(false);
		dial.close = close.sprite;
		dial.prompt = Sprite("Prompt", go, "", false);
		dial.valid = Sprite("Valid", go, "", false);
		dial.ask = Sprite("Ask", go, "", false);
		dial.stars = Sprite("Stars", go, "Dialog_Stars", false);
		dial.square = Sprite("Square", go, "", false);
		// The order is close, yes, no, ok, don't ask, news; stages append this array after their
		// own buttons.
		buttons = new MenuButton[] {
			close,
			Button("Yes", dial.prompt.gameObject, MenuButton.buttonType.DIALOGUE_YES, new Vector3(-150, 0, 0)),
			Button("No", dial.prompt.gameObject, MenuButton.buttonType.DIALOGUE_NO, new Vector3(150, 0, 0)),
			Button("Ok", dial.valid.gameObject, MenuButton.buttonType.DIALOGUE_VALID, Vector3.zero),
			Button("NoAsk", dial.ask.gameObject, MenuButton.buttonType.DIALOGUE_ASK, Vector3.zero),
			Option("News", dial.square.gameObject, MenuButton.buttonType.DIALOGUE_NEWS, new Vector3(-200, 0, 0), "Bouton_News"),
		};
		dial.buttons = buttons;
		return dial;
	}

	/// <summary>One ingredient: its sprite, the lower or upper piece, and the halo.</summary>
	public static GameObject PartPrefab(GameObject parent = null)
	{
		GameObject go = Go("Part", parent);
		Part part = go.AddComponent<Part>();
		// Sprite and Child start with empty names and the halo hidden; Host reports a part through
		// its Part component, never through these children.
		part.sprite = Sprite("Sprite", go, "");
		part.child = Sprite("Child", go, "");
		part.halo = Sprite("Halo", go, "", false);
		return go;
	}
}
