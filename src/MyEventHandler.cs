/*
 * Receives callbacks from the native Android plugin, which PluginScript registers through
 * Core.Initialize, and passes each one to a game-side object: the app-of-the-day button,
 * SocialConnect, CloudManager or Interstial. Every sign-in outcome refreshes SocialConnect, and
 * only a successful sign-in also requests saved state.
 */
using UnityEngine;
using AndroidPlugin;
using Visions2D;
using System;

public class MyEventHandler : AndroidPlugin.EventHandler
{
	public MyEventHandler()
	{
	}
	
	public override void Zalrivia_AppOfTheDayReady(string key)	
	{
		// The button is looked up by name on every call, and if it is not in the scene the key is
		// dropped.
		GameObject go = GameObject.Find ("NGUIButtonAppOfTheDayAndroid");
		
		if (go != null)
			go.GetComponent<AppOfTheDay> ().AppOfTheDayReady (key);
	}
	
	public override void GameServices_onSignInSucceeded()
	{
		if (SocialConnect.Instance != null)
		SocialConnect.Instance.refresh();
		
		// Asks the game services for saved state under key 0.
		AndroidPlugin.GameServices.AppState.load(0);
	}
	
	public override void GameServices_onSignInFailed()
	{
		if (SocialConnect.Instance != null)
			SocialConnect.Instance.refresh ();
	}
	
	public override void GameServices_onSignInCanceled()
	{
		if (SocialConnect.Instance != null)
			SocialConnect.Instance.refresh ();
	}	
	
	public override void GameServices_onSnapshotLoaded(byte[] data)
	{
		Debug.Log ("IceCream: GameServices_onSnapshotLoaded");
		CloudManager.Instance.snapshotLoaded (data);
	}
	
	public override void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data)
	{
		// Status code and state key are ignored, so state data is handled the same way as a loaded
		// snapshot.
		CloudManager.Instance.snapshotLoaded (data);
	}
	public override void Adskit_onInterstitialAdClosed(int index)
	{
		Interstial.NotifyClosed();		
	}
	
	public override void Adskit_onInterstitialAdLoaded(int index)
	{
		Interstial.NotifyLoaded();
	}
}
