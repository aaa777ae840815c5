/*
 * Sends the player to level 0 on the first run only, using a stored flag, and otherwise removes
 * this object.
 */
using UnityEngine;

public class StartLevelFirstTime : MonoBehaviour {
	
	public void Start () {
		doRedirect();
	}
	
	
	bool shouldRedirectToLevel(){
		// A key that has never been set reads as 0, so the redirect happens until the flag is
		// written.
		return PlayerPrefs.GetInt("start_should_redirect") == 0;
	}
	
	void doRedirect(){
		
		if(!shouldRedirectToLevel()){
			Destroy(gameObject);
			return;		
		}
			
		PlayerPrefs.SetInt("start_should_redirect",1);
		ScreenManager.script.goToLevel(0, true);
	}
	
}
