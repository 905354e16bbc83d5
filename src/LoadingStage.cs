/*
 * Shows a localized loading label with animated dots while the Game scene loads; Start lays out
 * and scales the label, and Update cycles the dots.
 */
using UnityEngine;

public class LoadingStage : MonoBehaviour
{
    public GameObject contener;
    public UILabel label;
    public GameObject dotsContener;
    public GameObject[] dots;

    private const int DOTS_W = 82;
    private const int MAX_WIDTH = 580;
    private const int COUNT = 60;

    private int _dotCount;
    private int _count = COUNT;

    void Start()
    {
        label.text = TextManager.GetText("res_loading");
        int width = label.width + DOTS_W;
        Vector3 pos = Vector3.zero;
        contener.transform.localPosition = pos;
        // Uses integer halving: a label width of 400 gives width 482 and x = 400 - 241 = 159.
        pos.x = label.width - width / 2;
        label.transform.localPosition = pos;
        dotsContener.transform.localPosition = pos;
        if (width > MAX_WIDTH)
        {
            // Example: a width of 640 scales by 580/640, about 0.91.
            float scale = (float)MAX_WIDTH / width;
            contener.transform.localScale = Vector3.one * scale;
        }
        Application.LoadLevel("Game");
        _count = COUNT;
    }

    void Update()
    {
        // Counts frames, not seconds. Every 60 frames _dotCount steps through 0 to 5; the dots
        // switch off one by one from the first, then back on from the first.
        _count--;
        if (_count == 0)
        {
            _count = COUNT;
            _dotCount++;
            _dotCount %= 6;
            dots[0].SetActive(!(_dotCount > 0 && _dotCount < 4));
            dots[1].SetActive(!(_dotCount > 1 && _dotCount < 5));
            dots[2].SetActive(_dotCount < 3);
        }
    }
}
