/*
 * Sends a lamp switch request when this button is touched. If the lampShadeGO material name
 * contains "OFF", the state is "on"; otherwise it is "off". The root trackable's name, split at
 * '-', supplies the first two arguments to the Java sendMessageToMQTT call.
 */
using UnityEngine;
using Vuforia;

public class LightBtnScript : MonoBehaviour {

	/// <summary>
	/// Needs a MeshRenderer, because the name of its first material decides which state is
	/// requested.
	/// </summary>
	public GameObject lampShadeGO;

	public void onTouchBegin()
	{

		Debug.Log("onTouchBegin");

		string state = "";
		MeshRenderer mrend = lampShadeGO.GetComponent<MeshRenderer>();
		Debug.Log (mrend.material.GetPassName (0));

		AndroidJavaClass jc = new AndroidJavaClass("com.example.UnityPlayerNativeActivity");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("instance");

		if(mrend.materials[0].name.Contains("OFF")){
			state = "on";
			Debug.Log("turnLightBulbLightOn");
		}else{
			state = "off";
			Debug.Log("turnLightBulbLightOff");
		}



		string imaggeTarget = getImageTragetName();
		string[] parsedImageTarget = parse(imaggeTarget);
		jo.Call<string>("sendMessageToMQTT",parsedImageTarget[0] ,parsedImageTarget[1], "switch",state);

	}


	private string getImageTragetName(){
		Transform root=transform.root;
		TrackableBehaviour tb = (TrackableBehaviour)root.GetComponent("TrackableBehaviour");
		return tb.TrackableName;
	}

	private string[] parse(string name){
		char[] delimiters = {'-'};
		string[] names = name.Split (delimiters);
		return names;
	}
}
