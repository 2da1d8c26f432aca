/*
 * Drives an AR lamp model by swapping materials on the "lampshade" child and on "Button"-tagged
 * children. It also turns a touch into a switch request for the Android side. FindDeepChild finds
 * the lampshade anywhere under this object. onOffButtonAction reads that lampshade's material name
 * to choose the opposite state, then passes it to a Java method along with the '-'-separated parts
 * of the root trackable's name. In every material array, index 0 is used for "false" and index 1
 * for "true".
 */
using UnityEngine;
using Vuforia;

public class ImageTarget : MonoBehaviour
{
	public Material[] LightBtnMetrials;
	public Material[] lampMetrials;
	public Material[] capsuleMaterils;

	/// <summary>
	/// Applies the "true" lamp material (index 1) as soon as the component starts.
	/// </summary>
	void Start(){
		turnLampLight ("true");
	}

	public void turnAllLights(string msg){

		Debug.Log ("in turnAllLights");

		// Iterating a Transform visits only its direct children, so tagged buttons deeper in the
		// hierarchy are not changed.
		foreach(Transform t in transform){
			if(t.tag == "Button"){

				Debug.Log ("in turnAllLights Button");
				MeshRenderer mrend = t.GetComponent<MeshRenderer>();
				Material[] materiels = new Material[1];

				// Only the exact string "true" picks index 1; every other value falls to index 0.
				if(msg == "true"){
					Debug.Log ("in turnAllLights Button true");
					materiels[0]= LightBtnMetrials[1];
				}else {
					Debug.Log ("in turnAllLights Button false");
					materiels[0]= LightBtnMetrials[0];
				}

				mrend.materials = materiels;
			}
		}
	}

	/// <summary>
	/// Checks the direct children first via Find, then recurses depth-first into each child;
	/// returns the first match, or null when no descendant has that name.
	/// </summary>
	public Transform FindDeepChild(Transform aParent, string aName)
	{
		Transform result = aParent.Find(aName);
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


	public void turnLampLight(string toTurnOn){
		Transform childTransform = FindDeepChild (transform, "lampshade");
		if (childTransform != null) {
			MeshRenderer mrend = childTransform.GetComponent<MeshRenderer>();
			Material[] materiels = new Material[1];
			// For any string other than "true" or "false", the single array slot stays null when
			// it is assigned to the renderer.
			if(toTurnOn == "true"){
				materiels[0]= lampMetrials[1];
			}else if(toTurnOn == "false") {
				materiels[0]= lampMetrials[0];
			}
			mrend.materials = materiels;		

		}
	}

	
	public void onOffButtonAction()
	{
		
		Debug.Log("onTouchBegin");
		
		string state = "";

		Transform childTransform = FindDeepChild (transform, "lampshade");
		MeshRenderer mrend = childTransform.GetComponent<MeshRenderer>();
		Debug.Log (mrend.material.GetPassName (0));
		
		AndroidJavaClass jc = new AndroidJavaClass("com.example.UnityPlayerNativeActivity");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("instance");
		
		// The requested state comes from the current material name: a name containing "OFF"
		// requests "on", any other requests "off". The material itself is not changed here.
		if(mrend.materials[0].name.Contains("OFF")){
			state = "on";
			Debug.Log("turnLightBulbLightOn");
		}else{
			state = "off";
			Debug.Log("turnLightBulbLightOff");
		}		
		
		
		
		string imaggeTarget = getImageTragetName();
		// A trackable named "Room-Gateway" splits into {"Room","Gateway"}, so the name needs at
		// least one '-' for index 1 to exist.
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
