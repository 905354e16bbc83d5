// Stand-in for Visions2D, the avatar renderer: a plain replacement that draws nothing. The chosen
// look is kept as the name of the texture on the Buddy's first child, so the customer can be read.
using GlobalEnums;
using UnityEngine;

public class Buddy : MonoBehaviour
{
	public void cleanMe() { Visions2D.BuddyLook.Put(this, null); }
}

public class BuddyStandAloneManager : MonoBehaviour
{
	public static BuddyStandAloneManager Instance { get; private set; }

	public Color32 skinColor;
	public Color32 pupilColor;
	public Color32 hairColor;
	public Color32 bodyColor;
	public enumBuddySexType buddySex;

	void Awake() { Instance = this; }

	public void createRandomBuddy(enumBuddyAngle angle)
	{
		Buddy buddy = FindObjectOfType<Buddy>();
		if (buddy != null) Visions2D.BuddyLook.Put(buddy, "buddy_" + buddySex + "_" + angle);
	}
}

namespace Visions2D
{
	public static class BuddyLook
	{
		internal static void Put(Buddy buddy, string look)
		{
			UITexture texture = buddy.transform.GetChild(0).GetComponent<UITexture>();
			Texture2D drawn = look == null ? null : new Texture2D(256, 256);
			if (drawn != null) drawn.name = look;
			texture.mainTexture = drawn;
		}
	}
}
