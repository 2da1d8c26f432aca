/*
 * Logs a message when cameraScript reports a touch on this object.
 */
using UnityEngine;

public class LampShaderScript : MonoBehaviour {

	public void onTouchBegin(){
		Debug.Log ("object has been touched");
	}
}
