/*
 * Holds three font references assigned on the component and exposes the first instance through a
 * static accessor.
 */
using UnityEngine; 

public class FontManager : MonoBehaviour{
    public Font DefaultFont;
    public Font AlternativeFont;
    public Font SystemFont;

    private static FontManager _instance;
    private FontManager()
    {
    }
    public static FontManager Instance
    {
        get { return _instance; }
    }
    private void Awake()
    {
        // A later copy destroys itself and its GameObject, keeping the first instance.
        if (_instance != null && _instance != this)
        {
            Destroy(this);
            Destroy(gameObject);
            return;
        }
        _instance = this;
    }
}
