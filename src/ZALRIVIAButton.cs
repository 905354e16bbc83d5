/*
 * Sends an NGUI click to a zalrivia action chosen by ZALRIVIAButtonType in the inspector. None and
 * TEST do nothing.
 */
using UnityEngine;

public class ZALRIVIAButton : MonoBehaviour {
	public enum enumZALRIVIAButonType : int {
		None = 0,
		MoreGames = 1,
		AppOfDay = 2,
		ZALRIVIANews = 3,
		OpenFromPromoDialog = 4,
		Close = 5,
		RenriVanLogo = 6,
		TEST = 7
	};

	public ZALRIVIAButton.enumZALRIVIAButonType ZALRIVIAButtonType;

	// Use this for initialization
	void Start () {
	}

	void OnClick() {

		switch (ZALRIVIAButtonType) {
		case enumZALRIVIAButonType.None:
			
			break;
		case enumZALRIVIAButonType.MoreGames:
			// The list screens call checkUIRoot before showing; the app-of-day path does not.
			zalrivia.Instance.checkUIRoot();
			zalrivia.Instance.showMoreGames();
			break;
		case enumZALRIVIAButonType.ZALRIVIANews:
			zalrivia.Instance.checkUIRoot();
			zalrivia.Instance.showNews();
			break;
		case enumZALRIVIAButonType.AppOfDay:
			zalrivia.Instance.onClickAppofDay();
			break;
		case enumZALRIVIAButonType.OpenFromPromoDialog:
			// The download request runs before clean and close. Close alone additionally
			// broadcasts that the list closed.
			zalrivia.Instance.DialogDownload();
			zalrivia.Instance.clean(true);
			zalrivia.Instance.closeZALRIVIAItem();
			break;
		case enumZALRIVIAButonType.Close:
			zalrivia.Instance.clean(true);
			zalrivia.Instance.closeZALRIVIAItem();
			zalrivia.Instance.broadcastCloseList();
			break;
		case enumZALRIVIAButonType.RenriVanLogo:
			// Opens a fixed external address in the browser.
			Application.OpenURL("http://m.renrivan.example/?os=android");
			break;
		case enumZALRIVIAButonType.TEST:
			break;
		}
	}
}
