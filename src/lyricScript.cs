/*
 * Updates TextMesh labels from a status message of devices separated by '#', each with
 * comma-separated "key:value" fields.
 */
using UnityEngine;

public class lyricScript : MonoBehaviour {

	public lyricScript(){

	}

	public void updateDeviceStatus(string msg){
		// Spaces are stripped from the whole message, so displayed values lose their spaces too.
		msg = msg.Replace (" ", string.Empty);
		string[] allDevices = parse (msg, '#');

		foreach (string device in allDevices) {
			string[] words = parse (device, ',');
			// "name:lamp,value:on" gives name "lamp" and value "on", so the child "lampText" shows
			// "lamp: on".
			string name = parse (words [0], ':') [1];
			string value = parse (words [1], ':') [1];
			// If no such child exists, obj is null and the next line throws.
			UnityEngine.Transform obj = FindDeepChild(this.transform, name + "Text");
			obj.GetComponent<TextMesh> ().text = name+": "+value;
		}
	}

	// Use this for initialization
	public void Start () {
	}


	private Transform FindDeepChild(Transform aParent, string aName){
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

	private string[] parse(string msg, char delimiterChar){
		char[] delimiterChars = { delimiterChar };
		string[] words = msg.Split (delimiterChars);
		return words;
	}
}
