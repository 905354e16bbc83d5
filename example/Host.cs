// The host's part beside the scenes: the player's taps and keys as NGUI and the engine would send
// them, and what the screen shows, as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>Registers the scenes and loads the first one.</summary>
	public static void Start()
	{
		// Registration comes first so that "Menus" names one of the builders handed to
		// Engine.RegisterScene when LoadScene looks it up.
		Scenes.Register();
		Engine.LoadScene("Menus");
	}

	public static void Wait(float seconds) { Engine.Run(seconds); }

	/// <summary>Taps a button (by its MenuButton.buttonType) or an object (by its name): OnPress(true), a frame, OnPress(false), OnClick.</summary>
	public static bool Tap(string name)
	{
		GameObject target = null;
		// A name that parses as a buttonType, such as "HOME_PLAY", picks the first tappable
		// MenuButton of that type; Enum.TryParse also accepts digits, so "3" tries the type whose
		// value is 3.
		if (Enum.TryParse(name, out MenuButton.buttonType type))
			target = Find<MenuButton>(b => b.type == type)?.gameObject;
		// Otherwise any tappable object with exactly that name is taken; when names repeat, as
		// with the several "Yes" buttons, the first in Engine.objects order wins.
		if (target == null)
			target = All<Component>().Where(c => c.name == name && Tappable(c.gameObject)).Select(c => c.gameObject).FirstOrDefault();
		return Tap(target);
	}

	/// <summary>Taps shelf slot N.</summary>
	public static bool Item(int slot) { return Tap(Find<Item>(i => i.id == slot)?.gameObject); }

	/// <summary>
	/// One frame passes while the press is held and another after OnClick, so the click's effects
	/// are in place before Screen reads them. Only a null target gives false; an object with no
	/// receivers still counts as tapped.
	/// </summary>
	static bool Tap(GameObject target)
	{
		if (target == null) return false;
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
		return true;
	}

	public static void Back()
	{
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
	}

	public static void Focus(bool on)
	{
		// Focus(false) pauses the application and Focus(true) resumes it; the frame lets pause
		// handlers run before the next command.
		Engine.ApplicationPause(!on);
		Engine.Frame();
	}

	/// <summary>A message sent to an object as a native plugin sends it.</summary>
	public static bool Send(string name, string method, string value)
	{
		// There is no tappability check here; value is null when the command has no fourth word,
		// and the result is false only when no object carries the name.
		GameObject go = GameObject.Find(name);
		if (go == null) return false;
		go.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
		return true;
	}

	static bool Tappable(GameObject go)
	{
		// Tap's search and Screen's button list share this test: the object must be active in its
		// hierarchy and carry an enabled BoxCollider.
		BoxCollider collider = go.GetComponent<BoxCollider>();
		return go.activeInHierarchy && collider != null && collider.enabled;
	}

	static IEnumerable<T> All<T>() where T : Component
	{
		// ToArray copies the object list and each component list when enumeration starts, so
		// handlers that add or destroy objects do not change what is being walked.
		return Engine.objects.ToArray().SelectMany(go => go.components.OfType<T>().ToArray());
	}

	static T Find<T>(Func<T, bool> match) where T : Component
	{
		return All<T>().FirstOrDefault(c => Tappable(c.gameObject) && match(c));
	}

	/// <summary>The stage on show (the Stages or LoadingStage under the current camera).</summary>
	public static MonoBehaviour Stage {
		get {
			StageManager manager = StageManager.Instance;
			// With no StageManager instance the LoadingStage is taken; otherwise the stage is the
			// active Stages parented to the current camera, which is where Scenes places every
			// stage.
			if (manager == null) return All<LoadingStage>().FirstOrDefault();
			return All<Stages>().FirstOrDefault(s => s.gameObject.activeInHierarchy && s.transform.parent == manager.currentCamera.transform);
		}
	}

	static bool Visible(UIWidget w)
	{
		Vector3 scale = w.transform.lossyScale;
		return w.gameObject.activeInHierarchy && w.alpha > 0.01f && scale.x != 0 && scale.y != 0;
	}

	/// <summary>What the screen shows, and what happened outside since the last call.</summary>
	public static string Screen()
	{
		StringBuilder text = new StringBuilder();
		MonoBehaviour stage = Stage;
		text.AppendLine("== " + Engine.scene + " / " + (stage == null ? "-" : stage.GetType().Name));
		if (stage != null) {
			List<string> labels = new List<string>(), buttons = new List<string>();
			foreach (UILabel l in stage.GetComponentsInTree<UILabel>())
				if (Visible(l) && l.text.Length > 0) labels.Add(l.text.Replace("\n", " / "));
			foreach (MenuButton b in stage.GetComponentsInTree<MenuButton>())
				if (Tappable(b.gameObject)) buttons.Add(b.type + (b.enabled ? "" : "(off)"));
			text.AppendLine("text: " + string.Join(" | ", labels));
			text.AppendLine("buttons: " + string.Join(" ", buttons));
			// Each direct child of the stage gets one line of sprite names; children that show
			// nothing are left out.
			foreach (Transform child in stage.transform.children) {
				List<string> names = Sprites(child.gameObject);
				if (names.Count > 0) text.AppendLine(child.name + ": " + string.Join(" ", names));
			}
		}
		Background background = StageManager.Instance?.background;
		if (background != null && background.root.gameObject.activeInHierarchy) {
			// Whether the first strip is active tells strip mode from sun mode; only strip mode
			// counts the bubble and jumping-item children.
			bool strips = background.cols[0].gameObject.activeInHierarchy;
			text.AppendLine("background: " + (strips ? "strips" : "sun") +
				(strips ? ", " + background.bubbles.transform.childCount + " bubbles, " + background.jumpItems.transform.childCount + " jumping items" : ""));
		}
		List<string> events = Engine.TakeEvents();
		for (int i = 0, n; i < events.Count; i += n) {
			// n grows over the run of equal events that starts at i, and i then skips the run:
			// ["a","a","b"] prints "> a (x2)" then "> b".
			for (n = 1; i + n < events.Count && events[i + n] == events[i]; n++) { }
			text.AppendLine("> " + events[i] + (n > 1 ? " (x" + n + ")" : ""));
		}
		return text.ToString();
	}

	static List<string> Sprites(GameObject go)
	{
		List<string> names = new List<string>();
		// The walk is depth first; a Part or a Fader ends it at its own object, so their children
		// are never listed.
		if (!go.activeInHierarchy) return names;
		Part part = go.GetComponent<Part>();
		if (part != null) {
			if (Visible(part.sprite)) names.Add(PartsPanel.getSpriteName(part.item));
			return names;
		}
		Fader fader = go.GetComponent<Fader>();
		if (fader != null) {
			if (fader.alpha > 0.01f) names.Add((fader.color.r > 0.5f ? "white " : "black ") + fader.alpha.ToString("0.00", CultureInfo.InvariantCulture));
			return names;
		}
		UISprite sprite = go.GetComponent<UISprite>();
		Item item = go.GetComponent<Item>();
		MenuButton button = go.GetComponent<MenuButton>();
		if (button != null && button.label != null) sprite = null;
		// A labelled button's background sprite and an empty shelf slot, where getItemAt gives 0,
		// are dropped; a filled slot prints as "id:sprite", e.g. "5:" plus its sprite name.
		if (item != null && ItemsManager.getItemAt(item.id) == 0) sprite = null;
		if (sprite != null && Visible(sprite) && sprite.spriteName.Length > 0)
			names.Add(item != null ? item.id + ":" + sprite.spriteName : sprite.spriteName);
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture != null && Visible(texture)) names.Add(texture.mainTexture.name);
		IEnumerable<Transform> children = go.transform.children;
		// Children of a PartsPanel or of a "Contener" are listed by ascending local y, lowest
		// first, instead of creation order.
		if (go.GetComponent<PartsPanel>() != null || go.name == "Contener")
			children = children.OrderBy(t => t.localPosition.y);
		foreach (Transform child in children.ToArray()) names.AddRange(Sprites(child.gameObject));
		return names;
	}

	static IEnumerable<T> GetComponentsInTree<T>(this Component root) where T : Component
	{
		// An object's own components come before each child's subtree, inactive ones included,
		// which is why callers filter with Visible or Tappable.
		foreach (T c in root.gameObject.components.OfType<T>()) yield return c;
		foreach (Transform child in root.transform.children.ToArray())
			foreach (T c in child.GetComponentsInTree<T>()) yield return c;
	}
}
