/*
 * Holds one news entry. A click passes the item to zalrivia.newsDownload.
 */
using UnityEngine;

public class ZALRIVIANewsItem : MonoBehaviour {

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
		zalrivia.Instance.newsDownload(this);
	}	
}
