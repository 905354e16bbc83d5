using UnityEngine; 

using System.Collections.Generic;

#if PUB_SCRIPT
public class InAppManager : MonoBehaviour
{
    bool paid = false;
    private static Dictionary<string, int> cp;

    void Start ()
    {		
    }
    
    public void OnInApp(bool buy, PluginProps.InAppType type, string identifier){
        Debug.Log("OnInApp: " + identifier );
        if (buy) {
            bool isFind = true;
            switch(identifier){
            case "com.renrivan.game.IceCream.RemoveAds":
                isFind = true;
                PluginScript.Instance.track("removeads/buy");
                break;
            default:
                Debug.Log("WRONGINAPPNAME");
                isFind = false;
                return;
            }
            if(isFind){
            }
        }
    }
    
    public void setL(){
        if (paid){
            PlayerPrefs.SetString("l", Encrypt("removeads",getMagicKey()));
        }
        else
            PlayerPrefs.SetString("l",string.Empty);
        PlayerPrefs.Save();
    }

    public static string Encrypt(string strIn, string strKey)
    {
        string strRet = string.Empty;
        for (int i = 0; i < strIn.Length; i++)
            strRet += string.Format("{0:0000}", (strIn[i] ^ strKey[i % strKey.Length]));
        return strRet;
    }
    public void checkL()
    {
        string str = PlayerPrefs.GetString("l", string.Empty);
        if (str != string.Empty)
        {
            if (Decrypt(str, getMagicKey()) == "removeads")
            {
                paid = true;
            }
        }

        if (paid)
        {
            PluginScript.Instance.hidePub();
            PluginScript.Instance.pub = false;
        }
        else
        {
            PluginScript.Instance.pub = true;
        }
    }

    public static string getMagicKey()
    {
        string cle = PlayerPrefs.GetString("sesame", string.Empty);
        if (cle == string.Empty)
        {
            cle = UnityEngine.Random.Range(1000000, 2000000).ToString();
            PlayerPrefs.SetString("sesame", cle);
            PlayerPrefs.Save();
        }
        return cle;
    }
    public static string Decrypt(string strIn, string strKey)
    {
        // Preserve the initial value to return
        string strRet = string.Empty;

        for (int i = 0; i < strIn.Length; i += 4)
        {
            int intChar = System.Convert.ToByte(strIn.Substring(i, 4));
            strRet += ((char)(intChar ^ strKey[(i / 4) % strKey.Length]));
        }
        return strRet;
    }

    public void PaidWP8InApp() {
        paid = true;
        setL();
        checkL();
    }
    public void RefundedWP8InApp() {
        paid = false;
        setL();
        checkL();
    }

	public void PaidIOSInApp() {
		paid = true;
		setL();
		checkL();
	}

	private static InAppManager _instance;
	public InAppManager()
	{
	}
	public static InAppManager Instance
	{
		get { return _instance; }
	}
	private void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(this);
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(this);
	}
}
#endif
