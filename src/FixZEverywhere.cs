/*
 * At startup, moves the object named "Platforms" to world z = 0, along with each direct child and
 * each grandchild; deeper descendants are untouched, and nothing happens when the object is
 * absent.
 */
using UnityEngine;


public class FixZEverywhere : StartupAction {
	
    public override void run () {
		var platforms = GameObject.Find("Platforms");
		if (platforms == null) {
			return;
		}
		
		var zeroZ = new Vector3(1, 1, 0);
		
		platforms.transform.position = Vector3.Scale(platforms.transform.position, zeroZ);
		
		foreach (Transform platform in platforms.transform) {
			platform.position = Vector3.Scale(platform.position, zeroZ);
			
			foreach (Transform platformChild in platform) {
				platformChild.position = Vector3.Scale(platformChild.position, zeroZ);
			}
		}
	}
}
