/*
 * Wraps SecurePrefs keys as static properties with defaults: sound, music and rating prompts
 * default to on, day and game time to 0. Booleans are stored as 0 or 1.
 */
using System;

using UnityEngine; 

public static class PrefManager
{
	private const int _dayDefault = 0;
	private const int _musicDefault = 1;
	private const int _soundDefault = 1;
	static PrefManager(){
	}
	public static int progressDay
	{
		get{	return SecurePrefs.GetInt("ProgressDay", _dayDefault); }
		set{
			SecurePrefs.SetInt("ProgressDay", value);
			// Every write also goes to the cloud, so this setter needs PluginScript.Instance to
			// exist; resetGameData goes through it too.
			PluginScript.Instance.saveIntForCloud("ProgressDay", value);
		}
	}
	public static bool isFirstSignIn
	{
		get{ return Convert.ToBoolean(SecurePrefs.GetInt("FirstSignIn", 1)); }
		set{ SecurePrefs.SetInt("FirstSignIn", Convert.ToInt32(value)); }
	}
	public static float totalGameTime
	{
		get{ return SecurePrefs.GetFloat("TotalGameTime", 0); }
		set{ SecurePrefs.SetFloat("TotalGameTime", value); }
	}
	/// <summary>
	/// Read-modify-write of the stored total, returning the new sum; 10 plus 2.5 stores and returns
	/// 12.5.
	/// </summary>
	public static float addGameTime(float dayTime)
	{
		totalGameTime += dayTime;
		return totalGameTime;
	}
    public static bool soundEnabled
    {
        get { return Convert.ToBoolean (SecurePrefs.GetInt ("SoundEnabled", _soundDefault)); }
	    set { SecurePrefs.SetInt ("SoundEnabled", Convert.ToInt32 (value));}
    }
	
    public static bool musicEnabled
	{
	    get { return Convert.ToBoolean (SecurePrefs.GetInt ("MusicEnabled", _musicDefault)); }
	    set { SecurePrefs.SetInt ("MusicEnabled", Convert.ToInt32 (value));}
	    }
	    
    /// <summary>
    /// Only the day is reset; counters, game time and settings are left as they are.
    /// </summary>
    public static void resetGameData()
    {
	    progressDay = _dayDefault;
    }
    public static void addGameCount(){
	    int count = SecurePrefs.GetInt ("GameCount", 0);
	    count ++;
	    SecurePrefs.SetInt("GameCount", count);
    }
    public static int gameCount{
	    get { return SecurePrefs.GetInt("GameCount", 0); }
    }
    public static int lastAsk4RateGame{
	    get { return SecurePrefs.GetInt("LastAsk4RateGame", 0); }
	    set { SecurePrefs.SetInt("LastAsk4RateGame", value); }
    }
    
    /// <summary>
    /// Returns true only on the first call ever, then stores 0 so later calls return false.
    /// </summary>
    public static bool isFirstAsk4Rate(){
	    int i = SecurePrefs.GetInt ("FirstAsk4Rate", 1);
	    if(i == 1){
		    SecurePrefs.SetInt ("FirstAsk4Rate", 0);
		    return true;
	    }
	    
	    return false;
    }

    public static bool ask4RateEnabled
    {
        get { return Convert.ToBoolean(SecurePrefs.GetInt("Ask4RateEnabled", 1)); }
        set { SecurePrefs.SetInt("Ask4RateEnabled", Convert.ToInt32(value)); }
    }
    
    public static void  disableAsk4Rate(){
	    ask4RateEnabled = false;
    }
}
