using UnityEngine; 

#if UNITY_ANDROID


public class CloudManager : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        PluginScript.Instance.CloudChange += onCloudChange;
        PluginScript.Instance.CloudFinish += onCloudFinish;
    }
	
    // Update is called once per frame
    void Update ()
    {
	
    }

    
    public void snapshotLoaded(byte[] data){
        Debug.Log("IceCream: SnapShot Loaded");
        if(data == null){
            commitSnapshot();
            return;
        }       
        Debug.Log("IceCream: " +data);

        char[] chars = new char[data.Length / sizeof(char)];
        System.Buffer.BlockCopy(data, 0, chars, 0, data.Length);
        string fileContent = new string (chars);
        Debug.Log("IceCream : " +fileContent);
        char[] delimiterChars = { '/'};
        string[] splittedString = fileContent.Split(delimiterChars);
        Debug.Log("IceCream : " +splittedString.Length);

        if(splittedString.Length == 4){
            if("ProgressDay".Equals(splittedString[0]) && "TotalGameTime".Equals(splittedString[2])){
                Debug.Log("===== ?");
                bool send = false;
                int progressDay = int.Parse(splittedString[1]);
                float gameTime = long.Parse(splittedString[3])/1000.0f;
                if( progressDay >= PrefManager.progressDay){
                    PrefManager.progressDay = progressDay;
                }else{
                    send = true;
                }
                
                if( gameTime >= PrefManager.totalGameTime){
                    PrefManager.totalGameTime = gameTime;
                }else{
                    send = true;
                }
                
                if( send){
                    commitSnapshot();
                }
            }
        }
    }
    
    public void commitSnapshot(){
        commitSnapshot(null);    
    }
    
    public void commitSnapshot(Texture2D texturePromo){
        long gameTime = (long)(PrefManager.totalGameTime*1000.0f);
        string fileContent =   "ProgressDay/" + PrefManager.progressDay + "/TotalGameTime/" + gameTime;
        byte[] data =  new byte[fileContent.Length * sizeof(char)];
        System.Buffer.BlockCopy(fileContent.ToCharArray(), 0, data, 0, data.Length);
        string description = TextManager.GetText("app_name")+": "+ TextManager.GetText("res_message_day")+" "+PrefManager.progressDay; 
        byte[] jpgBytes = null;
        if(texturePromo != null){
            try{
                jpgBytes = texturePromo.EncodeToJPG();
            }catch(System.Exception e){
                Debug.LogException (e);
            }
        }  
        AndroidPlugin.GameServices.Snapshots.commitAndClose(gameTime, description, jpgBytes, data);
            
    }
    
    private void  onCloudChange (string keyvalue){
        Debug.Log("oncloudChange"+keyvalue);
        int data = 0;
        string[] splitted = keyvalue.Split('/');
        if("ProgressDay".Equals(splitted[0])){
            data =  int.Parse(splitted[1]);
            if(data >=  PrefManager.progressDay){
                PrefManager.progressDay = data;
            }else{ 
                cloudToSend = true;
            }
        }
    }
	
    private bool cloudToSend; 
    private void  onCloudFinish (){
        Debug.Log("cloudfinish");
        if(cloudToSend ){
            PluginScript.Instance.saveIntForCloud("ProgressDay", PrefManager.progressDay);
            cloudToSend = false; 
        }
    }

    public void resetCloud(){
        commitSnapshot();
    }

    private static CloudManager _instance;
	
    public static CloudManager Instance { get{ return _instance; } }

	private void Awake()
	{
		if( _instance != null && _instance != this ) {
			Destroy( this );
			Destroy( gameObject );
			return;
		} else {
			_instance = this;
		}
		
		DontDestroyOnLoad( this );
	}
}
#endif
