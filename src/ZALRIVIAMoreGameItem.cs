/*
 * Holds one more-games entry. A click passes the whole item to zalrivia.moreGamesDownload.
 */
using UnityEngine;

public class ZALRIVIAMoreGameItem : MonoBehaviour {

	public UILabel title;
	public UILabel descr;
	public UILabel date;
	public UITexture icone;
	[HideInInspector]
	public int id;
	[HideInInspector]
	public string url;
	[HideInInspector]
	public string pname;

	void OnClick() {
		zalrivia.Instance.moreGamesDownload(this);
	}	
}
