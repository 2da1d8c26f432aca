/*
 * Applies string commands to scene objects looked up by name. Visibility commands set an object's
 * uniform scale to 1 or 0, and device commands pass 1 or 0 to a TextureChanger on a fixed object.
 */
using UnityEngine;
using Vuforia;

[AddComponentMenu("System/ManagerScript")]
public class ManagerScript : MonoBehaviour {

	/// <summary>
	/// Overwritten by every visibility call; VuforiaScanner assigns its own TextMesh here before it
	/// calls in.
	/// </summary>
	public TextMesh theText;
	 // Use this for initialization
	void Start() {

	}
	/// <summary>
	/// Matching ignores case, so "true" or "TRUE" gives scale 1; anything else gives 0 and shrinks
	/// the object to nothing.
	/// </summary>
	public void SetObjectVisibilty(string obj,string visible){
		float scale = 0;
		if(visible.ToUpper().Equals("TRUE"))
			scale = 1;
		theText.text = "Visibility called with "+obj+" and "+scale;
		GameObject go = GameObject.Find (obj);
		go.transform.localScale = new Vector3(scale,scale,scale);
	}
	public void SetObjectVisibiltyNew(string objAndVisStr){
		// Both arguments arrive as "name/flag": "Lamp/true" gives scale 1 for Lamp. With no slash,
		// the whole string is used as both parts, so "Lamp" gives scale 0.
		string [] objAndVis = objAndVisStr.Split('/');
		string obj = objAndVis [0];
		string visible = objAndVis.Length > 1 ? objAndVis [1] : objAndVis [0];
		float scale = 0;
		if(visible.ToUpper().Equals("TRUE"))
			scale = 1;
		theText.text = "Visibility called with "+obj+" and "+scale;
		GameObject go = GameObject.Find (obj);
		go.transform.localScale = new Vector3(scale,scale,scale);
	}

	void MakeVisibile(GameObject go, bool vis){
		Debug.Log ("SD");
		foreach (Transform child in go.GetComponents<Transform> ()) {
			child.GetComponent<MeshRenderer> ().enabled = vis;
		}

		foreach (GameObject child in go.GetComponents<GameObject> ()) {
			MakeVisibile(child,vis);
		}

	}
	
	/// <summary>
	/// "on" or "off" in any case becomes 1 or 0. Any other state returns early, and any other
	/// device name changes nothing.
	/// </summary>
	public void SetDeviceState(string device,string state){
		int deviceState = -1;
		
		if(state.ToUpper().Equals("ON"))
			deviceState = 1;
		if(state.ToUpper().Equals("OFF"))
			deviceState = 0;
		if (deviceState < 0)
			return;
		switch(device){

		case "lampWall":
			GameObject spotlightHolder = GameObject.Find ("pCylinder16");
			TextureChanger lampTextureChanger =  (TextureChanger)spotlightHolder.GetComponent(typeof(TextureChanger));
			lampTextureChanger.changeTexture(deviceState);
			
			break;
		case "SmokeD":
			GameObject go = GameObject.Find ("SmokeLight");
			TextureChanger smokeTextureChanger =  (TextureChanger)go.GetComponent(typeof(TextureChanger));
			smokeTextureChanger.changeTexture(deviceState);
			
			break;
		}
	}
	
	// Update is called once per frame
	void Update() {
	
	}
}
