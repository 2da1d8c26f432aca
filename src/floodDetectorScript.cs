/*
 * Updates labelled text meshes under this object from a device status string. Records are
 * separated by '#', fields by ',', and each field is a key:value pair.
 */
using UnityEngine;

public class floodDetectorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void updateDeviceStatus(string msg){

		msg = msg.Replace (" ", string.Empty);
		string[] splittedJson = parse(msg,'#'); 

		foreach (string s in splittedJson) {
			string[] parsedJson = parse (s, ',');

			// Only the second ':'-separated part of the first two fields is used:
			// "name:fd1,value:0" sets the child "fd1Text" to "fd1: 0". Spaces were already removed
			// from the message, so they never appear in the label.
			string deviceName = parse (parsedJson [0], ':') [1];
			string fDetectorValue = parse (parsedJson [1], ':') [1];
		
			// Finds the label at any depth by the device name with "Text" appended.
			Transform childTransform = FindDeepChild (transform, deviceName+"Text");

			TextMesh tm = childTransform.GetComponent<TextMesh>();
			tm.text = deviceName +": "+ fDetectorValue;
		}

	}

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

	private string[] parse(string msg, char delimiterChar){
		char[] delimiters = {delimiterChar};
		string[] names = msg.Split (delimiters);
		return names;
	}
}
