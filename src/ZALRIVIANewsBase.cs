/*
 * Drives the news list screen in the same way as the more-games screen. Escape triggers cleanup,
 * close and a close broadcast. ZALRIVIA_ResizeMeImFamous sets clipping and scroll bar size by
 * orientation. ZALRIVIA_JsonApiLoaded redraws the news after a short delay.
 */
using UnityEngine;
using System.Collections;

public class ZALRIVIANewsBase : MonoBehaviour {

	public UIPanel PanelItems;
	public UIPanel PanelUI;
	public GameObject ScrollBarBackGround;
	public GameObject ScrollBarForeGround;
	public GameObject LoadingObj;

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			zalrivia.Instance.clean(true);
			zalrivia.Instance.closeZALRIVIAItem();
			zalrivia.Instance.broadcastCloseList();
			return;
		}
	}

	public void ZALRIVIA_ResizeMeImFamous() {

		// Width greater than height selects landscape. Equal sides fall through to portrait.
		if(Screen.width > Screen.height) {
			#region Landscape
			// Clip region values are centre x, centre y, width and height. Landscape is 961x300 at
			// y -100 with the panel at y 90. Portrait is 961x700 at y -300 with the panel at y
			// 300.
			PanelItems.baseClipRegion = new Vector4(0f,-100f, 961f,300f);
			PanelItems.clipping = UIDrawCall.Clipping.SoftClip;
			PanelItems.clipSoftness = new Vector2(0f, 0f);
			PanelItems.Refresh();

			// Each change is followed by Refresh, and the clip offset is zeroed, so ResetPosition
			// measures against the new clip region.
			PanelItems.transform.localPosition = new Vector3(0f,0f,0f);
			PanelItems.Refresh();
			PanelItems.transform.localPosition = new Vector3(0f,90f,0f);
			PanelItems.Refresh();
			PanelItems.clipOffset = Vector2.zero;
			PanelItems.Refresh();
			PanelItems.GetComponent<UIScrollView>().ResetPosition();

			// Background height matches the landscape layout at 300, or 600 in portrait. The
			// foreground is 2 units wider and taller.
			ScrollBarBackGround.GetComponent<UISprite>().width = 14;
			ScrollBarBackGround.GetComponent<UISprite>().height = 300;
			ScrollBarForeGround.GetComponent<UISprite>().width = 16;
			ScrollBarForeGround.GetComponent<UISprite>().height = 302;
			#endregion
		}
		else {
			#region Portrait
			PanelItems.baseClipRegion = new Vector4(0f,-300f, 961f,700f);
			PanelItems.clipping = UIDrawCall.Clipping.SoftClip;
			PanelItems.clipSoftness = new Vector2(0f, 0f);
			PanelItems.Refresh();
			
			PanelItems.transform.localPosition = new Vector3(0f,0f,0f);
			PanelItems.Refresh();
			PanelItems.transform.localPosition = new Vector3(0f,300f,0f);
			PanelItems.Refresh();
			PanelItems.clipOffset = Vector2.zero;
			PanelItems.Refresh();
			PanelItems.GetComponent<UIScrollView>().ResetPosition();
			
			ScrollBarBackGround.GetComponent<UISprite>().width = 14;
			ScrollBarBackGround.GetComponent<UISprite>().height = 600;
			ScrollBarForeGround.GetComponent<UISprite>().width = 16;
			ScrollBarForeGround.GetComponent<UISprite>().height = 602;
			#endregion
		}
	}

	public void ZALRIVIA_JsonApiLoaded() {
		StartCoroutine(reloadMe());
	}

	/// <summary>
	/// Delays the redraw by 0.1 seconds, then calls DisplayNews on the zalrivia UI root.
	/// </summary>
	private IEnumerator reloadMe() {
		yield return new WaitForSeconds(0.1f);
		zalrivia.Instance.uirootZalrivia.DisplayNews();
	}
}
