/*
 * Drives a light-bulb control menu in a Vuforia scene, using the on/off indicator's color as the
 * bulb's state. On start it tints every Image in the hierarchy a dim translucent color and then
 * sets the indicator red. Pressing the button reads that color and sends the opposite command
 * through a native Android object's sendMessageToMQTT, passing the first two '-'-separated parts
 * of the root trackable's name. Material swaps on children tagged "Button" and indicator updates
 * come in as "true"/"false" strings.
 */
using UnityEngine;
using Vuforia;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class lightBulbScript : MonoBehaviour {

	public Material[] LightBtnMetrials;

	public Material[] lampMetrials;

	public Material[] capsuleMaterils;

	// Use this for initialization
	void Start () {
		// This runs before onOffIndicator because the indicator is itself an Image and would
		// otherwise be overwritten by the dim tint.
		disableMenuColor (this.transform);
		onOffIndicator ("false");
	}

	public void turnAllLights(string msg){
		Debug.Log ("in turnAllLights");
		foreach(Transform mgo in this.transform){//for each child, continue
			if(mgo.tag == "Button"){
				Debug.Log ("in turnAllLights Button");
				MeshRenderer r = mgo.GetComponent<MeshRenderer>();
				Material[] materials = new Material[1];
				if(msg == "true"){
					Debug.Log ("in turnAllLights Button true");
					// "true" picks index 1 and any other string picks index 0, so the array needs
					// at least two entries.
					materials[0] = LightBtnMetrials[1];
				} else{
					Debug.Log ("in turnAllLights Button false");
					materials[0] = LightBtnMetrials[0];
				}
				// The assignment replaces every material on the renderer with this single one.
				r.materials = materials;
			}
		}
	}


	/// <summary>
	/// Checks direct children via Find first, then recurses depth-first; it returns the first match
	/// or null.
	/// </summary>
	public Transform FindDeepChild(Transform aParent, string aName){
		var result = aParent.Find(aName);
		if (result != null)
			return result;
		foreach(Transform child in aParent)
		{
			result = FindDeepChild(child, aName);
			if (result != null)
				return result;
		}
		return null;
	}


	public void onOffIndicator(string toTurnOn){
		Transform t = FindDeepChild (this.transform, "onOffButton");
		if(t != null){
			Image  i = t.GetComponent<Image>();
			if(toTurnOn == "true"){
				i.color = Color.green;
			}
			else if(toTurnOn == "false"){
				i.color = Color.red;
			}
		}
	}

	public void onOffButtonAction(){
		Debug.Log ("onTouchBegin");
		string toTurnOn = "on";
		Transform  t = FindDeepChild (this.transform, "onOffButton");
		Image  i = t.GetComponent<Image>();
		AndroidJavaClass jc = new AndroidJavaClass("com.example.UnityPlayerNativeActivity");
		AndroidJavaObject androidObject = jc.GetStatic<AndroidJavaObject>("instance");
		// Red means off, so the command is "on"; any other color, such as the startup tint, also
		// leaves "on".
		if(i.color == Color.red){
			toTurnOn = "on";
			Debug.Log ("turnLightBulbLightOn");
		} else if(i.color == Color.green){
			toTurnOn = "off";
			Debug.Log ("turnLightBulbLightOff");
		}
		string imageTarget = getImageTragetName ();
		string[] dataSet = parse (imageTarget);
		// A name like "A-B" gives "A" and "B"; a name without '-' yields one element and
		// dataSet[1] throws.
		androidObject.Call<string> ("sendMessageToMQTT",dataSet[0],dataSet[1],"switch",toTurnOn);
	}

	private string getImageTragetName(){
		Transform  parent = this.transform.root;
		// The root of this hierarchy must carry a TrackableBehaviour, or tb is null and the next
		// line throws.
		TrackableBehaviour tb = (TrackableBehaviour)  parent.GetComponent ("TrackableBehaviour");
		string imageTarget = tb.TrackableName;
		return imageTarget;
	}

	private string[] parse(string name){
		char[] delimiterChars = { '-' };
		string[] words = name.Split (delimiterChars);
		return words;
	}

	public void enableDisableMenu(string msg){
		Transform t = FindDeepChild (this.transform, "onOffButton");
		if(t != null){
			Image  i = t.GetComponent<Image>();
			// Strings other than "true" and "false" leave the color unchanged.
			if(msg == "true"){
				i.color = Color.green;
			}
			else if(msg == "false"){
				i.color = Color.red;
			}
		}
	}


	private void disableMenuColor(Transform mgo){

		Image f = mgo.gameObject.GetComponent<Image>();
		if(f != null){
			// An alpha of 100 out of 255 is about 39% opacity.
			Color x = new Color32(26, 18, 18, 100);
			f.color = x;
		}

		foreach(Transform childMgo in mgo){//for each child, continue
			disableMenuColor(childMgo);
		}
	}
}
